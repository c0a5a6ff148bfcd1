/*
 * Keeps the user-account XML file. The constructor looks up the file path for a language code in a
 * shared index file. Each public method then loads that file fresh, reads or changes it and saves
 * it back, so no document is held between calls. Inserts build a NGUOI_DUNG element with encrypted
 * attributes and a KET_QUA child that holds a LUU_TRU child, then append it under the first
 * THIET_LAP element. Reads flatten every NGUOI_DUNG element into a DataTable, while update and
 * delete find one element by MaSo through GLOBAL_METHOD.GetNode; the write methods report 1 on
 * success and 0 when an exception is caught.
 */
using DTO;
using EncryptAndDecrypt;
using System;
using System.Data;
using System.Xml;

namespace DAO
{
    /// <summary>
    /// Data access for user accounts; every attribute of a user and its result is stored encrypted,
    /// so a lookup compares the decrypted value.
    /// </summary>
    public class DANH_SACH_NGUOI_DUNG_DAO
    {   //Khai bao bien
        /// <summary>
        /// Compared with the Ten attribute of each DU_LIEU entry in the index file to pick this
        /// class's data set.
        /// </summary>
        string field = "DANHSACHNGUOIDUNG";
        /// <summary>
        /// Stays empty when no index entry matches the language code; every later Load then throws,
        /// so insert, update and delete return 0 and the read method lets the exception escape.
        /// </summary>
        string fileName = string.Empty;

        //Phuong thuc khoi tao
        public DANH_SACH_NGUOI_DUNG_DAO(string maNgonNgu)
        {
            string appPath;
            appPath = AppDomain.CurrentDomain.BaseDirectory;

            XmlDocument xmlDocument = new XmlDocument();
            // The index path is base directory + pathDatabase + "//CO_SO_DU_LIEU.xml", for example
            // <base>DATA//CO_SO_DU_LIEU.xml when the base directory ends in a separator.
            string temp = appPath + THONG_TIN_TOAN_CUC.pathDatabase + @"//CO_SO_DU_LIEU.xml";
            xmlDocument.Load(temp);
            XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("DU_LIEU");

            //Duyệt để lấy đường dẫn tt danh sách người dùng theo tbchon
            foreach (XmlNode itemNodeDuLieu in xmlNodeList)
            {
                // Each DU_LIEU element must carry a Ten attribute; without one, Attributes["Ten"]
                // is null and the constructor throws, since nothing here catches.
                if (this.field == itemNodeDuLieu.Attributes["Ten"].Value)
                {
                    // The loop casts every child to XmlElement, so a matching DU_LIEU must hold
                    // only element children, each with a NgonNgu attribute.
                    foreach (XmlElement itemNode in itemNodeDuLieu.ChildNodes)
                    {
                        if (itemNode.Attributes["NgonNgu"].Value == maNgonNgu)
                        {
                            // No break follows, so if several children share the language code,
                            // the last one in document order sets the path.
                            fileName = appPath + THONG_TIN_TOAN_CUC.pathDatabase + "//" + itemNode.Attributes["DuongDan"].Value;
                        }
                    }
                }
            }
        }

        //Phuong thuc có nhiệm vụ tạo node mới
        private XmlElement InsertNewNode(XmlDocument xmlDocument, DANH_SACH_NGUOI_DUNG_DTO Object)
        {
            // Every attribute is encrypted before it is set, and numbers are turned into text
            // first. The element is only created against the document here; insert_DAO attaches
            // it.
            XmlElement NodeP1 = xmlDocument.CreateElement("NGUOI_DUNG");
            NodeP1.SetAttribute("MaSo", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Maso));
            NodeP1.SetAttribute("NickName", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Nickname));
            NodeP1.SetAttribute("MatKhau", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Matkhau));
            NodeP1.SetAttribute("HoTen", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Hoten));
            NodeP1.SetAttribute("DiaChi", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Diachi));
            NodeP1.SetAttribute("Email", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Email));
            NodeP1.SetAttribute("DienThoai", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Dienthoai));
            NodeP1.SetAttribute("Lop", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Lop));
            NodeP1.SetAttribute("TongSoDiem", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Tongdiem.ToString()));
            NodeP1.SetAttribute("HinhDaiDien", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Hinhdaidien));

            // KET_QUA carries six more encrypted values and is nested with LUU_TRU to give the
            // shape NGUOI_DUNG > KET_QUA > LUU_TRU.
            XmlElement NodeP2 = xmlDocument.CreateElement("KET_QUA");
            NodeP2.SetAttribute("MaSoBaiTap", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Masobaitap));
            NodeP2.SetAttribute("DaHoanThanh", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Dahoanthanh));
            NodeP2.SetAttribute("DiemSo", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Diemso.ToString()));
            NodeP2.SetAttribute("SoNuocDi", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Sonuocdi.ToString()));
            NodeP2.SetAttribute("SoGoiYSuDung", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Sogoiysudung.ToString()));
            NodeP2.SetAttribute("ThoiGianGiai", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Thoigiangiai.ToString()));
            XmlElement NodeP3 = xmlDocument.CreateElement("LUU_TRU");
            NodeP3.SetAttribute("NuocDiLanTruoc", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Nuocdilantruoc));
            NodeP3.SetAttribute("Bien", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Bien));

            // On a fresh element LastChild is null, and InsertAfter with a null reference node
            // inserts at the start, so each of these calls makes the only child.
            NodeP2.InsertAfter(NodeP3, NodeP2.LastChild);
            NodeP1.InsertAfter(NodeP2, NodeP1.LastChild);

            return NodeP1;
        }

        //Thêm mới 1 ng dung
        public int insert_DAO(DANH_SACH_NGUOI_DUNG_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // The file is read again on every call; a missing file or an empty fileName fails
                // here and ends in the catch.
                xmlDocument.Load(fileName);
                XmlElement Node = InsertNewNode(xmlDocument, Object);
                // Only the first THIET_LAP element in document order receives the new user; if
                // there is none, Item(0) is null and the next line throws, giving 0.
                XmlNodeList xmlNodeLists = xmlDocument.GetElementsByTagName("THIET_LAP");
                XmlNode xmlNode = xmlNodeLists.Item(0);
                // Appending after LastChild keeps users in insertion order; a THIET_LAP with no
                // children gets the new node as its first child.
                xmlNode.InsertAfter(Node, xmlNode.LastChild);
                // Save rewrites the whole file from the loaded document; no check is made for an
                // existing MaSo, so a repeated key becomes another element.
                xmlDocument.Save(fileName);
                return 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }

        //Get all ng dùng
        public DataTable getAllNguoiDung_DAO()
        {

            XmlDocument xmlDocument = new XmlDocument();
            // Load sits outside the try, so a missing or malformed file raises an exception to the
            // caller instead of returning null.
            xmlDocument.Load(fileName);

            DataTable dt = new DataTable();
            try
            {
                // All ten columns are strings in the same order as the attributes, so Rows.Add
                // below fills them by position.
                dt.Columns.Add("MaSo", typeof(string));
                dt.Columns.Add("NickName", typeof(string));
                dt.Columns.Add("MatKhau", typeof(string));
                dt.Columns.Add("HoTen", typeof(string));
                dt.Columns.Add("DiaChi", typeof(string));
                dt.Columns.Add("Email", typeof(string));
                dt.Columns.Add("DienThoai", typeof(string));
                dt.Columns.Add("Lop", typeof(string));
                dt.Columns.Add("TongSoDiem", typeof(string));
                dt.Columns.Add("HinhDaiDien", typeof(string));

                // GetElementsByTagName finds NGUOI_DUNG elements at any depth, in document order.
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("NGUOI_DUNG");
                foreach (XmlNode itemNodeDuLieu in xmlNodeList)
                {
                    // Values are copied exactly as stored, with no decryption call here. An
                    // element missing any of the ten attributes makes the indexer return null, the
                    // dereference throws, and the method returns null instead of a partial table.
                    dt.Rows.Add(itemNodeDuLieu.Attributes["MaSo"].Value, itemNodeDuLieu.Attributes["NickName"].Value, itemNodeDuLieu.Attributes["MatKhau"].Value, itemNodeDuLieu.Attributes["HoTen"].Value,
                                itemNodeDuLieu.Attributes["DiaChi"].Value, itemNodeDuLieu.Attributes["Email"].Value, itemNodeDuLieu.Attributes["DienThoai"].Value,
                                itemNodeDuLieu.Attributes["Lop"].Value, itemNodeDuLieu.Attributes["TongSoDiem"].Value, itemNodeDuLieu.Attributes["HinhDaiDien"].Value);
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
        public int update_DAO(DANH_SACH_NGUOI_DUNG_DTO Object)
        {
            try
            {

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);

                //Lấy danh sách node maxác định
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("NGUOI_DUNG");

                //Lấy đối tượng XMLNode maxcđ
                XmlNode xmlNode = GLOBAL_METHOD.GetNode(xmlNodeList, "MaSo", Object.Maso);
                // If the lookup yields null, this line throws and update_DAO returns 0 without
                // saving. MaSo itself and the KET_QUA subtree are left as they were.
                xmlNode.Attributes["NickName"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Nickname);
                xmlNode.Attributes["MatKhau"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Matkhau);
                xmlNode.Attributes["HoTen"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Hoten);
                xmlNode.Attributes["DiaChi"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Diachi);
                xmlNode.Attributes["Email"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Email);
                xmlNode.Attributes["DienThoai"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Dienthoai);
                xmlNode.Attributes["Lop"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Lop);
                // Tongdiem is turned into text before encryption, the same way InsertNewNode
                // writes it.
                xmlNode.Attributes["TongSoDiem"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Tongdiem.ToString());
                xmlNode.Attributes["HinhDaiDien"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Hinhdaidien);

                xmlDocument.Save(fileName);

                return 1;
            }
            catch (Exception)
            {
                // The exception is dropped without logging, so the caller sees only 0.
                return 0;
            }
        }

        /// <summary>
        /// Phương thức Delete
        /// </summary>
        public int delete_DAO(DANH_SACH_NGUOI_DUNG_DTO Object)
        {
            try
            {

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);

                //Lấy danh sách node maxác định
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("NGUOI_DUNG");

                //Lấy đối tượng XMLNode maxcđ
                XmlNode xmlNode = GLOBAL_METHOD.GetNode(xmlNodeList, "MaSo", Object.Maso);
                // Removal works on the direct parent of the matched element, and the KET_QUA and
                // LUU_TRU descendants go with it.
                XmlNode xmlNodeParent = xmlNode.ParentNode;
                if (xmlNodeParent.ParentNode.Name == "DS_NGUOI_DUNG")
                    xmlNodeParent.RemoveChild(xmlNode);
                else
                    xmlNodeParent.RemoveChild(xmlNode);
                // The removal reaches disk only here; an exception before this point leaves the
                // file as it was and returns 0.
                xmlDocument.Save(fileName);

                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
