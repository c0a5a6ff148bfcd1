/*
 * Stores and edits lesson steps for rules in a per-language XML file. The constructor finds that
 * file's path in a database index file. Steps are BUOC elements grouped under LUAT elements that
 * carry an encrypted Ten attribute. Every stored value is encrypted on write and decrypted before
 * any comparison or read. Each public method loads the file fresh, changes the in-memory document
 * and saves it back, so no document state is kept between calls. Insert finds groups with
 * ExistNodeQuanCo, while update and delete use GLOBAL_METHOD.GetNode.
 */
using System;
using System.Linq;
using System.Xml;
using System.Data;
using DTO;
using EncryptAndDecrypt;

namespace DAO
{
    public class DAY_HOC_LUAT_DAO
    {
        #region Global
        /// <summary>
        /// Compared with == against the Ten attribute of each DU_LIEU entry in the index file.
        /// </summary>
        private string tableName = "DAY_HOC_LUAT";
        /// <summary>
        /// Stays empty when no index entry matches, and every later Load then throws.
        /// </summary>
        private string fileName = string.Empty;
        #endregion
        #region Constructor
        public DAY_HOC_LUAT_DAO(string maNgonNgu)
        {
            string mainPath = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument dataBaseInfo = new XmlDocument();
            // A null resolver keeps Load from fetching external DTDs or entities.
            dataBaseInfo.XmlResolver = null;
            string dataBaseInfoPath = mainPath + THONG_TIN_TOAN_CUC.pathDatabase + "//CO_SO_DU_LIEU.xml";
            dataBaseInfo.Load(dataBaseInfoPath);
            foreach (XmlNode item in dataBaseInfo.GetElementsByTagName("DU_LIEU"))
            {
                if (tableName == item.Attributes["Ten"].Value)
                {
                    foreach (XmlElement item2 in item.ChildNodes)
                    {
                        // There is no break, so if two children share the language code, the later
                        // one's DuongDan wins.
                        if (item2.Attributes["NgonNgu"].Value == maNgonNgu)
                        {
                            fileName = string.Format("{0}{1}//{2}", mainPath, THONG_TIN_TOAN_CUC.pathDatabase, item2.Attributes["DuongDan"].Value);
                        }
                    }
                }
            }
        }
        #endregion 

        #region Private methods
        /// <summary>
        /// Builds a detached BUOC element with an encrypted STT plus TUA_DE, NOI_DUNG and HINH_ANH
        /// children in that order. getAllBaiViet_DAO and update_DAO read these children by index 0,
        /// 1 and 2, so the order must not change.
        /// </summary>
        private XmlElement InsertNewNode(XmlDocument xmlDocument, DAY_HOC_LUAT_DTO Object)
        {
            XmlElement xmlElement_BaiViet = xmlDocument.CreateElement("BUOC");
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
        /// Returns the first LUAT whose decrypted Ten equals m_ten after ToLower on both, or null.
        /// Unlike GLOBAL_METHOD.GetNode, "Co" and "co" match here.
        /// </summary>
        public XmlNode ExistNodeQuanCo(XmlDocument xmlDocument, string m_ten)
        {
            XmlNodeList list = xmlDocument.GetElementsByTagName("LUAT");
            foreach (XmlNode item in list)
                {
                    if (EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["Ten"].Value).ToLower() == m_ten.ToLower())
                    {
                        return item;
                    }
                }
            return null;
            
        }
        #endregion
        #region Public
        /// <summary>
        /// Adds one step to its named group, creating the group when none matches, and returns 1,
        /// or 0 after logging any exception. Nothing checks for an existing step with the same
        /// Buoc.
        /// </summary>
        public int insert_DAO(DAY_HOC_LUAT_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                XmlElement xmlElement_BaiViet = InsertNewNode(xmlDocument, Object);
                
                string m_LuatCo = Object.TenLuat;
                XmlNode m_NodeLuat = ExistNodeQuanCo(xmlDocument, m_LuatCo);
                if (m_NodeLuat == null)
                {
                    XmlElement xmlElement_Luat = xmlDocument.CreateElement("LUAT");
                    xmlElement_Luat.SetAttribute("Ten", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(m_LuatCo));
                    xmlElement_Luat.AppendChild(xmlElement_BaiViet);
                    // The document's LastChild is its last top-level node, normally the root
                    // element, so the new group becomes the root's last child.
                    xmlDocument.LastChild.AppendChild(xmlElement_Luat);
                }
                else
                {
                    m_NodeLuat.AppendChild(xmlElement_BaiViet);
                }
                
                xmlDocument.Save(fileName);

                return 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
            
        }

        /// <summary>
        /// Returns one row per BUOC in document order, with TenQuan taken from the parent LUAT.
        /// Load is outside the try, so file errors reach the caller, while a failure reading any
        /// node returns null rather than a partial table.
        /// </summary>
        public DataTable getAllBaiViet_DAO()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(fileName);
            DataTable dtTable = new DataTable();
            try
            {
                dtTable.Columns.Add("TenQuan", typeof(string));
                dtTable.Columns.Add("Buoc", typeof(string));
                dtTable.Columns.Add("TuaDe", typeof(string));
                dtTable.Columns.Add("NoiDung", typeof(string));
                dtTable.Columns.Add("HinhAnh", typeof(string));
                foreach (XmlNode item in xmlDocument.GetElementsByTagName("BUOC"))
                {
                    dtTable.Rows.Add(
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.ParentNode.Attributes["Ten"].Value),
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["STT"].Value),
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.ChildNodes[0].InnerXml),
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.ChildNodes[1].InnerXml), 
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.ChildNodes[2].InnerXml));
                }
                return dtTable;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Finds the group by exact decrypted name, so a name differing only in case will not
        /// match. It then rewrites every step whose STT equals ObjectOld.Buoc. Returns 1 even when
        /// no step matched. An unknown group leaves xmlNode null, which throws on the next line and
        /// returns 0.
        /// </summary>
        public int update_DAO(DAY_HOC_LUAT_DTO ObjectNew, DAY_HOC_LUAT_DTO ObjectOld)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("LUAT");
                XmlNode xmlNode = GLOBAL_METHOD.GetNode(xmlNodeList, "Ten", ObjectOld.TenLuat);
                // The rename applies to the group, so all its steps move to the new name, not only
                // the edited one.
                xmlNode.Attributes["Ten"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString( ObjectNew.TenLuat);
                XmlNodeList xmlNodeChildList = xmlNode.ChildNodes;
                foreach (XmlNode item in xmlNodeChildList)
                {
                    if (EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["STT"].Value) == ObjectOld.Buoc)
                    {
                        item.Attributes["STT"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(ObjectNew.Buoc);
                        item.ChildNodes[0].InnerXml = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(ObjectNew.TuaDe);
                        item.ChildNodes[1].InnerXml = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(ObjectNew.NoiDung);
                        item.ChildNodes[2].InnerXml = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(ObjectNew.LinkHinhAnh);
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
        public int delete_DAO(DAY_HOC_LUAT_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("LUAT");
                XmlNode xmlNode = GLOBAL_METHOD.GetNode(xmlNodeList, "Ten", Object.TenLuat);
                XmlNode xmlParentNode = xmlNode.ParentNode;
                // A group with at most one step is removed whole, without comparing that step's
                // STT to Object.Buoc.
                if (xmlNode.ChildNodes.Count <= 1)
                {
                    xmlParentNode.RemoveChild(xmlNode);
                }
                else
                {
                    var xmlNodeChildList = xmlNode.ChildNodes;
                    // ToList copies the children first, so removing nodes does not disturb the
                    // enumeration. Every matching step is removed, and a group emptied this way is
                    // kept.
                    foreach (XmlNode item in xmlNodeChildList.Cast<XmlNode>().ToList())
                    {
                        if (EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["STT"].Value) == Object.Buoc)
                        {
                            xmlNode.RemoveChild(item);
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
        #endregion
    }
}
