/*
 * Stores chess-movement lessons in an XML file whose path is looked up by language code in
 * CO_SO_DU_LIEU.xml. Every stored value is encrypted through EncryptAndDecrypt. Lessons are BUOC
 * elements grouped under QUAN_CO elements, one per piece name, and each BUOC carries an STT
 * attribute plus TUA_DE, NOI_DUNG and HINH_ANH children in that order. The constructor must
 * resolve fileName before any other method runs. Insert, update and delete each load the whole
 * file, edit the DOM and save it back, returning 1 on success or 0 when an exception was caught,
 * while getAllBaiViet_DAO decrypts every lesson into a flat DataTable.
 */
using System;
using System.Linq;
using System.Xml; 
using System.Data;
using DTO;
using EncryptAndDecrypt;
namespace DAO
{
    public class DAY_HOC_DI_QUAN_DAO
    {
        /// <summary>
        /// Value the constructor compares with the Ten attribute of each DU_LIEU entry in the
        /// config file.
        /// </summary>
        string field = "DAY_HOC_DI_QUAN";
        /// <summary>
        /// Full path of the lesson file, set by the constructor. If no config entry matches
        /// maNgonNgu it keeps its initial value, and the later Load calls then fail.
        /// </summary>
        string fileName = string.Empty;
        /// <summary>
        /// Walks every DU_LIEU entry whose Ten equals field and every child of that entry. A child
        /// whose NgonNgu equals maNgonNgu supplies DuongDan, which is joined to the program folder
        /// and pathDatabase. The loop never stops early, so the last match wins: if two children
        /// share the same code, the second one's path is kept.
        /// </summary>
        public DAY_HOC_DI_QUAN_DAO(String maNgonNgu)
        {
           string fProgramRoot  = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument xmlDocument = new XmlDocument();
            string configFilePath = fProgramRoot + THONG_TIN_TOAN_CUC.pathDatabase + "//CO_SO_DU_LIEU.xml";
            xmlDocument.Load(configFilePath);
            XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("DU_LIEU");
            foreach (XmlNode itemNodeDuLieu in elementsByTagName)
            {
                // An entry without a Ten attribute makes the indexer return null and the Value
                // access throw, and nothing in the constructor catches it.
                if (field == itemNodeDuLieu.Attributes["Ten"].Value)
                {
                    foreach (XmlElement itemNode in itemNodeDuLieu.ChildNodes)
                    {
                        if (itemNode.Attributes["NgonNgu"].Value == maNgonNgu)
                        {
                            fileName = string.Format("{0}{1}//{2}", fProgramRoot, THONG_TIN_TOAN_CUC.pathDatabase, itemNode.Attributes["DuongDan"].Value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds a detached BUOC element for the lesson. getAllBaiViet_DAO and update_DAO read the
        /// children by index 0, 1 and 2, so they rely on the child order TUA_DE, NOI_DUNG,
        /// HINH_ANH.
        /// </summary>
        XmlElement InsertNewNode(XmlDocument xmlDocument, DAY_HOC_DI_QUAN_DTO Object)
        {
            XmlElement xmlElement_BaiViet = xmlDocument.CreateElement("BUOC");
            // STT holds the encrypted step, so every lookup elsewhere decrypts it before
            // comparing.
            xmlElement_BaiViet.SetAttribute("STT", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Buoc));

            XmlElement xmlElement_TuaDe = xmlDocument.CreateElement("TUA_DE");
            xmlElement_TuaDe.InnerXml = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.TuaDe);
            xmlElement_BaiViet.AppendChild(xmlElement_TuaDe);

            XmlElement xmlElement_NoiDung = xmlDocument.CreateElement("NOI_DUNG");
            xmlElement_NoiDung.InnerXml = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.NoiDung);
            xmlElement_BaiViet.AppendChild(xmlElement_NoiDung);

            XmlElement xmlElement_HinhAnh = xmlDocument.CreateElement("HINH_ANH");
            xmlElement_HinhAnh.InnerXml = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.LinkHinhAnh);
            xmlElement_BaiViet.AppendChild(xmlElement_HinhAnh);
            return xmlElement_BaiViet;
        }
        /// <summary>
        /// Decrypts each QUAN_CO Ten and compares it after ToLower on both sides, returning the
        /// first match or null. For example, a stored "ABC" matches a request for "abc".
        /// </summary>
        public XmlNode ExistNodeQuanCo(XmlDocument xmlDocument, string m_ten)
        {
            XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("QUAN_CO");
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                if (EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(xmlNode.Attributes["Ten"].Value).ToLower() == m_ten.ToLower())
                {
                    return xmlNode;
                }
            }
            return null;
        }
        /// <summary>
        /// Adds the lesson under the piece named TenQuanCo, creating that QUAN_CO first when
        /// ExistNodeQuanCo finds none. This way repeated inserts for one piece share a single
        /// element.
        /// </summary>
        public int insert_DAO(DAY_HOC_DI_QUAN_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                XmlElement xmlNode = this.InsertNewNode(xmlDocument, Object);
                string tenQC = Object.TenQuanCo;
                XmlNode existed_qc = ExistNodeQuanCo(xmlDocument, tenQC);
                if (existed_qc == null)
                {
                    XmlElement xmlElement = xmlDocument.CreateElement("QUAN_CO");
                    xmlElement.SetAttribute("Ten", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(tenQC));
                    xmlElement.AppendChild(xmlNode);
                    // A new piece is appended to the document's last child, which this code
                    // expects to be the root element.
                    xmlDocument.LastChild.AppendChild(xmlElement);
                }
                else
                {
                    existed_qc.AppendChild(xmlNode);
                }
                xmlDocument.Save(fileName);
                return 1;

            }
            catch (Exception exception)
            {   
                 // Any failure, such as a missing file or an unexpected structure, is written to
                 // the console and reported as 0, and the file is left unsaved.
                 Console.WriteLine(exception.Message);
                return 0;
            }
        }
        /// <summary>
        /// Load happens before the try, so a missing or malformed file throws to the caller instead
        /// of returning null. Inside the try, a failure on any single lesson discards the whole
        /// table and returns null.
        /// </summary>
        public DataTable getAllBaiViet_DAO()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(fileName);
            
            DataTable dataTable = new DataTable();
            try
            {
                dataTable.Columns.Add("TenQuan", typeof(string));
                dataTable.Columns.Add("Buoc", typeof(string));
                dataTable.Columns.Add("TuaDe", typeof(string));
                dataTable.Columns.Add("NoiDung", typeof(string));
                dataTable.Columns.Add("HinhAnh", typeof(string));
                // GetElementsByTagName searches the whole document, so lessons of all pieces come
                // out in document order. Each row names its piece through the decrypted Ten of the
                // BUOC's parent.
                XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("BUOC");
                foreach (XmlNode bvNode in elementsByTagName)
                {
                    // Children are read by position, in the order InsertNewNode writes them.
                    dataTable.Rows.Add(
                        EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(bvNode.ParentNode.Attributes["Ten"].Value), 
                        EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(bvNode.Attributes["STT"].Value),
                        EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(bvNode.ChildNodes[0].InnerXml),
                        EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(bvNode.ChildNodes[1].InnerXml),
                        EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(bvNode.ChildNodes[2].InnerXml)
                    );
                
                }
                return dataTable;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Finds the piece by its old name and renames it, then rewrites every step under it whose
        /// decrypted STT equals the old Buoc, not just the first. It still saves and returns 1 when
        /// no step matched, with only the rename applied.
        /// </summary>
        public int update_DAO(DAY_HOC_DI_QUAN_DTO ObjectNew, DAY_HOC_DI_QUAN_DTO ObjectOld)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                XmlNodeList qcNodeList = xmlDocument.GetElementsByTagName("QUAN_CO");
            
                // update ten quan co
                XmlNode qcNode = GLOBAL_METHOD.GetNode(qcNodeList, "Ten", ObjectOld.TenQuanCo);
                qcNode.Attributes["Ten"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(ObjectNew.TenQuanCo);
                XmlNodeList xmlNodeList = qcNode.ChildNodes;
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    if (EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(xmlNode.Attributes["STT"].Value) == ObjectOld.Buoc)
                    {
                        xmlNode.Attributes["STT"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(ObjectNew.Buoc);
                        xmlNode.ChildNodes[0].InnerXml = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(ObjectNew.TuaDe);
                        xmlNode.ChildNodes[1].InnerXml = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(ObjectNew.NoiDung);
                        xmlNode.ChildNodes[2].InnerXml = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(ObjectNew.LinkHinhAnh);
                    }
                
                }
                xmlDocument.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                // A piece that cannot be found leaves qcNode null, so the next access throws and
                // the method returns 0 without saving.
                return 0;
            }
        }
        /// <summary>
        /// If the piece holds at most one lesson, the whole piece is removed regardless of Buoc.
        /// Otherwise every lesson whose decrypted STT equals Buoc is removed.
        /// </summary>
        public int delete_DAO(DAY_HOC_DI_QUAN_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                XmlNodeList qcNodeList = xmlDocument.GetElementsByTagName("QUAN_CO");
                XmlNode qcNode = GLOBAL_METHOD.GetNode(qcNodeList, "Ten", Object.TenQuanCo);
                // The parent is kept so the whole piece can be removed from it in the
                // single-lesson case.
                XmlNode parentQCNode = qcNode.ParentNode;
                //quân cờ có nhiều bày viết
                if (qcNode.ChildNodes.Count <= 1)
                {
                    parentQCNode.RemoveChild(qcNode);
                }
                else
                {
                    XmlNodeList bvNodeList = qcNode.ChildNodes;
                    // The live ChildNodes list is copied with ToList first, so removing nodes does
                    // not disturb the enumeration.
                    foreach (XmlNode bvNode in bvNodeList.Cast<XmlNode>().ToList())
                    {
                        if (EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(bvNode.Attributes["STT"].Value) == Object.Buoc)
                        {
                            qcNode.RemoveChild(bvNode);
                        }
                    }
                }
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
