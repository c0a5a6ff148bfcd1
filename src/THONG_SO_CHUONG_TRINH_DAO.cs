/*
 * Keeps the program-settings XML file, whose path the constructor finds per language code in the
 * same kind of index lookup as the user data. Per-user settings are NGUOI_DUNG elements with
 * NGON_NGU, SKIN and FULLSCR children in that fixed order. The readers and update_DAO address
 * those children by position, so the order written by InsertNewNodeNguoidung must be kept. System
 * settings are HE_THONG elements with a DIEM_TRU child; values in this file are written as plain
 * text, and each public method loads the file, works on it and saves it.
 */
using DTO;
using System;
using System.Data;
using System.Xml;

namespace DAO
{
    public class THONG_SO_CHUONG_TRINH_DAO
    {
        //Khai bao bien
        string field = "THONGSOCHUONGTRINH";
        /// <summary>
        /// Left empty when no index entry matches, so every later Load fails.
        /// </summary>
        string fileName = string.Empty;

        //Phuong thuc khoi tao
        public THONG_SO_CHUONG_TRINH_DAO(string maNgonNgu)
        {
            string appPath;
            appPath = AppDomain.CurrentDomain.BaseDirectory;

            XmlDocument xmlDocument = new XmlDocument();
            string temp = appPath + THONG_TIN_TOAN_CUC.pathDatabase + @"//CO_SO_DU_LIEU.xml";
            xmlDocument.Load(temp);
            XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("DU_LIEU");

            //Duyệt để lấy đường dẫn tt thông số chương trình theo tbchon
            foreach (XmlNode itemNodeDuLieu in xmlNodeList)
            {
                // Each DU_LIEU element needs a Ten attribute, or the null indexer result throws
                // out of the constructor.
                if (this.field == itemNodeDuLieu.Attributes["Ten"].Value)
                {
                    foreach (XmlElement itemNode in itemNodeDuLieu.ChildNodes)
                    {
                        // Every child of a matching DU_LIEU is cast to XmlElement and must carry
                        // NgonNgu.
                        if (itemNode.Attributes["NgonNgu"].Value == maNgonNgu)
                        {
                            // No break follows, so with several matches the last DuongDan in
                            // document order wins.
                            fileName = appPath + THONG_TIN_TOAN_CUC.pathDatabase + "//" + itemNode.Attributes["DuongDan"].Value;
                        }
                    }
                }
            }
        }

        //Phuong thuc có nhiệm vụ tạo node mới
        //Tạo node mới theo loại thiết lập
        private XmlElement InsertNewNodeNguoidung(XmlDocument xmlDocument, THONG_SO_CHUONG_TRINH_DTO Object)
        {
            // The element kind follows Loaithietlap: only the exact value "NGUOI_DUNG" builds a
            // user element, and any other value builds a HE_THONG element.
            XmlElement NodeP1;
            //KHI KIEU THIET LAP LA NGUOI DUNG
            if (Object.Loaithietlap == "NGUOI_DUNG")
            {
                NodeP1 = xmlDocument.CreateElement("NGUOI_DUNG");
                XmlElement NodeP2 = xmlDocument.CreateElement("NGON_NGU");
                XmlElement NodeP3 = xmlDocument.CreateElement("SKIN");
                XmlElement NodeP4 = xmlDocument.CreateElement("FULLSCR");

                // Attribute values are set as plain text here, with no encryption call.
                NodeP1.SetAttribute("MaNguoiDung", Object.Manguoidung);
                NodeP2.SetAttribute("MaNgonNgu", Object.Mangonngu);
                NodeP3.SetAttribute("MaSkin", Object.Maskin.ToString());
                NodeP4.SetAttribute("GiaTri", Object.Giatri.ToString());

                // Appending each child after LastChild fixes the order NGON_NGU, SKIN, FULLSCR,
                // which the readers use as positions 0, 1 and 2.
                NodeP1.InsertAfter(NodeP2, NodeP1.LastChild);
                NodeP1.InsertAfter(NodeP3, NodeP1.LastChild);
                NodeP1.InsertAfter(NodeP4, NodeP1.LastChild);
            }
            //Khi kiểu thiết lập là hệ thống
            else
            {
                NodeP1 = xmlDocument.CreateElement("HE_THONG");
                XmlElement NodeP2 = xmlDocument.CreateElement("DIEM_TRU");

                NodeP2.SetAttribute("DiSai", Object.Disai.ToString());
                NodeP2.SetAttribute("GoiY", Object.Goiy);

                NodeP1.InsertAfter(NodeP2, NodeP1.LastChild);

            }
            return NodeP1;
        }

        //Tạo node mới khi hệ thống có tt
        private XmlElement InsertNewNodeHethong(XmlDocument xmlDocument, THONG_SO_CHUONG_TRINH_DTO Object)
        {
            XmlElement NodeP1 = xmlDocument.CreateElement("HE_THONG");
            XmlElement NodeP2 = xmlDocument.CreateElement("DIEM_TRU ");

            NodeP2.SetAttribute("DiSai", Object.Disai.ToString());
            NodeP2.SetAttribute("GoiY", Object.Goiy);

            NodeP1.InsertAfter(NodeP2, NodeP1.LastChild);

            return NodeP1;
        }

        //Thêm mới 1 thiết lập
        public int insert_DAO(THONG_SO_CHUONG_TRINH_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                // The element is built before the switch below, and both take their choice from
                // the same Loaithietlap value.
                XmlElement Node = InsertNewNodeNguoidung(xmlDocument, Object);

                string where = Object.Loaithietlap;
                //Lấy danh sách node maxác định
                XmlNodeList xmlNodeLists = null;
                //Lấy đối tượng XMLNode maxcđ
                XmlNode xmlNode = null;
                // User settings go under the first THIET_LAP element and system settings under the
                // second. Any other value leaves xmlNode null, and a file with only one THIET_LAP
                // makes Item(1) null; either way InsertAfter throws and 0 is returned without
                // saving.
                switch (where)
                {
                    case "NGUOI_DUNG":
                        xmlNodeLists = xmlDocument.GetElementsByTagName("THIET_LAP");
                        xmlNode = xmlNodeLists.Item(0);
                        break;
                    case "HE_THONG":
                        xmlNodeLists = xmlDocument.GetElementsByTagName("THIET_LAP");
                        xmlNode = xmlNodeLists.Item(1);
                        break;
                    default:
                        break;
                }
                xmlNode.InsertAfter(Node, xmlNode.LastChild);
                xmlDocument.Save(fileName);
                return 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }

        //Get all thiết lập người dùng
        public DataTable getAllTHIETLAPNGUOIDUNG_DAO()
        {

            XmlDocument xmlDocument = new XmlDocument();
            // Load is outside the try, so a missing or malformed file throws to the caller rather
            // than giving null.
            xmlDocument.Load(fileName);

            DataTable dt = new DataTable();
            try
            {
                dt.Columns.Add("MaNguoiDung", typeof(string));
                dt.Columns.Add("MaNgonNgu", typeof(string));
                dt.Columns.Add("MaSkin", typeof(string));
                dt.Columns.Add("GiaTri", typeof(string));

                // NGUOI_DUNG elements are found at any depth; each must have at least three
                // children, or Item(n) is null, the access throws and the method returns null.
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("NGUOI_DUNG");
                foreach (XmlNode itemNodeDuLieu in xmlNodeList)
                {
                    // The first column comes from the element's own attribute, and the others come
                    // from its children at positions 0, 1 and 2.
                    dt.Rows.Add(itemNodeDuLieu.Attributes["MaNguoiDung"].Value, itemNodeDuLieu.ChildNodes.Item(0).Attributes["MaNgonNgu"].Value,
                                itemNodeDuLieu.ChildNodes.Item(1).Attributes["MaSkin"].Value, itemNodeDuLieu.ChildNodes.Item(2).Attributes["GiaTri"].Value);
                }
                return dt;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        //Get all thiết lập hệ thống
        public DataTable getAllTHIETLAPHETHONG_DAO()
        {

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(fileName);

            DataTable dt = new DataTable();
            try
            {
                dt.Columns.Add("DiSai", typeof(string));
                dt.Columns.Add("GoiY", typeof(string));

                // Each HE_THONG element gives one row, with both values read from its first child.
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("HE_THONG");
                foreach (XmlNode itemNodeDuLieu in xmlNodeList)
                {
                    dt.Rows.Add(itemNodeDuLieu.ChildNodes.Item(0).Attributes["DiSai"].Value, itemNodeDuLieu.ChildNodes.Item(0).Attributes["GoiY"].Value);
                }
                return dt;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Phương thức Update
        /// </summary>
        public int update_DAO(THONG_SO_CHUONG_TRINH_DTO Object)
        {
            try
            {

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);

                //Lấy danh sách node maxác định
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("NGUOI_DUNG");

                //Lấy đối tượng XMLNode maxcđ
                XmlNode xmlNode = GetNode(xmlNodeList, "MaNguoiDung", Object.Manguoidung);
                // If GetNode finds no matching MaNguoiDung it returns null, so this line throws
                // and update_DAO returns 0. Children are again addressed by position, and
                // MaNguoiDung itself is not changed.
                xmlNode.ChildNodes.Item(0).Attributes["MaNgonNgu"].Value = Object.Mangonngu;
                xmlNode.ChildNodes.Item(1).Attributes["MaSkin"].Value = Object.Maskin;
                xmlNode.ChildNodes.Item(2).Attributes["GiaTri"].Value = Object.Giatri;

                // The changes above stay in memory until this save rewrites the whole file.
                xmlDocument.Save(fileName);

                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Phương thức Delete
        /// </summary>
        public int delete_DAO(THONG_SO_CHUONG_TRINH_DTO Object)
        {
            try
            {

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);

                //Lấy danh sách node maxác định
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("NGUOI_DUNG");

                //Lấy đối tượng XMLNode maxcđ
                XmlNode xmlNode = GetNode(xmlNodeList, "MaNguoiDung", Object.Manguoidung);
                // The matched NGUOI_DUNG is detached from its direct parent, together with its
                // three setting children.
                XmlNode xmlNodeParent = xmlNode.ParentNode;
                if (xmlNodeParent.ParentNode.Name == "THIET_LAP")
                    xmlNodeParent.RemoveChild(xmlNode);
                else
                    xmlNodeParent.RemoveChild(xmlNode);
                // If the lookup failed, execution never reaches this save, and the file is
                // untouched.
                xmlDocument.Save(fileName);

                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Lấy XML node theo name và value
        /// </summary>
        private XmlNode GetNode(XmlNodeList xmlNodeList, string xmlAttributeName, string xmlAttributeValue)
        {
            // Starts as null, so a list with no match returns null to the caller.
            XmlNode xmlNode = null;
            //Hàm duyệt at thực hiện theo lần lượt để đảm báo nếu tìm thấy 
            //thì xml node hiện tại sẽ được đưa về thẳng bên ngoài hàm
            foreach (XmlNode item in xmlNodeList)
            {
                // An item lacking the attribute makes Attributes[name] null, so this comparison
                // throws and ends the whole search. Matching is exact, case-sensitive string
                // equality.
                if (item.Attributes[xmlAttributeName].Value == xmlAttributeValue)
                {
                    xmlNode = item;
                    // Breaking on the first hit means a repeated value later in the list is never
                    // returned.
                    break;
                }
            }
            return xmlNode;
        }
    }
}
