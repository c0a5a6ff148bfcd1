/*
 * Stores history articles as BAI_VIET elements in a per-language XML file, resolved from the index
 * file the same way as in DAY_HOC_LUAT_DAO. Articles sit under either a VN container or a TG
 * container, and each carries encrypted MaSo, TuaDe and LinkHTML attributes. Insert assigns MaSo
 * through GLOBAL_METHOD.getNewID, while update and delete find articles by exact decrypted MaSo.
 * Each method reloads and saves the whole file.
 */
using System;
using System.Xml;
using System.Data;
using DTO;
using EncryptAndDecrypt;

namespace DAO
{
    public class LICH_SU_DAO
    {
        #region Global
        /// <summary>
        /// Compared exactly with the Ten attribute of the DU_LIEU entries in the index file.
        /// </summary>
        private string tableName = "LICH SU";
        private string fileName = string.Empty;
        #endregion
        #region Constructor
        public LICH_SU_DAO(string maNgonNgu)
        {
            string mainPath = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument dataBaseInfo = new XmlDocument();
            dataBaseInfo.XmlResolver = null;
            string dataBaseInfoPath = mainPath + THONG_TIN_TOAN_CUC.pathDatabase + "//CO_SO_DU_LIEU.xml";
            dataBaseInfo.Load(dataBaseInfoPath);
            foreach (XmlNode item in dataBaseInfo.GetElementsByTagName("DU_LIEU"))
            {
                if (tableName == item.Attributes["Ten"].Value)
                {
                    foreach (XmlElement item2 in item.ChildNodes)
                    {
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
        /// Builds a detached BAI_VIET element. The DTO's Ten is stored under the TuaDe attribute,
        /// which getAllBaiViet_DAO and update_DAO read back under that name.
        /// </summary>
        private XmlElement InsertNewNode(XmlDocument xmlDocument, LICH_SU_DTO Object)
        {
            XmlElement xmlElement_BaiViet = xmlDocument.CreateElement("BAI_VIET");
            xmlElement_BaiViet.SetAttribute("MaSo", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.MaSo));
            xmlElement_BaiViet.SetAttribute("TuaDe", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Ten));
            xmlElement_BaiViet.SetAttribute("LinkHTML", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.LinkHTML));
            return xmlElement_BaiViet;
        }
        #endregion
        #region Public
        /// <summary>
        /// Adds an article and returns 1, or 0 after logging any exception.
        /// </summary>
        public int insert_DAO(LICH_SU_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                // The ID is computed from the saved file, which matches the document just loaded.
                // It is written back into the caller's object, so the caller sees the assigned
                // MaSo after the call. For example, saved IDs 000001 and 000003 give 000002.
                Object.MaSo = GLOBAL_METHOD.getNewID(fileName, "MaSo", "BAI_VIET");
                XmlElement xmlElement_BaiViet = InsertNewNode(xmlDocument, Object);
                
                XmlNodeList xmlNodeList=null;
                XmlNode xmlNode =null;
                string m_NgonNgu = Object.NgonNgu;
                // Code "VN" targets the first VN element and "GL" the first TG element. Any other
                // code leaves xmlNode null, so the insert throws and returns 0.
                switch (m_NgonNgu)
                {
                    case "VN":
                        xmlNodeList= xmlDocument.GetElementsByTagName("VN");
                        xmlNode = xmlNodeList.Item(0);
                        break;
                    case "GL":
                        xmlNodeList = xmlDocument.GetElementsByTagName("TG");
                        xmlNode = xmlNodeList.Item(0);
                        break;
                }
                
                
                // Inserting after LastChild appends at the end. With an empty container, LastChild
                // is null and InsertAfter places the node at the start, which is the same
                // position.
                xmlNode.InsertAfter(xmlElement_BaiViet, xmlNode.LastChild);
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
        /// Returns one row per BAI_VIET in document order. Loai is "Việt Nam" for articles under VN
        /// and "Thế Giới" for articles under any other parent. Load is outside the try, so file
        /// errors propagate, while read errors return null.
        /// </summary>
        public DataTable getAllBaiViet_DAO()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(fileName);
            DataTable dtTable = new DataTable();
            try
            {
                dtTable.Columns.Add("MaSo", typeof(string));
                dtTable.Columns.Add("TuaDe", typeof(string));
                dtTable.Columns.Add("DuongDan", typeof(string));
                dtTable.Columns.Add("Loai", typeof(string));
                foreach (XmlNode item in xmlDocument.GetElementsByTagName("BAI_VIET"))
                {
                    if (item.ParentNode.Name == "VN")
                    {
                        dtTable.Rows.Add(
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["MaSo"].Value),
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["TuaDe"].Value),
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["LinkHTML"].Value),
                            "Việt Nam");
                    }
                    else
                    {
                        dtTable.Rows.Add(
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["MaSo"].Value),
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["TuaDe"].Value),
                            EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes["LinkHTML"].Value),
                            "Thế Giới");
                    }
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
        /// Rewrites the title and link of the article whose decrypted MaSo matches exactly; MaSo
        /// itself and its container do not change. An unknown MaSo gives a null node, which throws
        /// and returns 0.
        /// </summary>
        public int update_DAO(LICH_SU_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("BAI_VIET");
                XmlNode xmlNode = GLOBAL_METHOD.GetNode(xmlNodeList, "MaSo", Object.MaSo);
                xmlNode.Attributes["TuaDe"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString( Object.Ten);
                xmlNode.Attributes["LinkHTML"].Value = EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.LinkHTML);
                xmlDocument.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Removes the matching article from whichever container holds it. An unknown MaSo gives a
        /// null node, which throws and returns 0.
        /// </summary>
        public int delete_DAO(LICH_SU_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("BAI_VIET");
                XmlNode xmlNode = GLOBAL_METHOD.GetNode(xmlNodeList, "MaSo", Object.MaSo);
                XmlNode xmlParentNode = xmlNode.ParentNode;
                if (xmlParentNode.ParentNode.Name == "VN")
                    xmlParentNode.RemoveChild(xmlNode);
                else
                    xmlParentNode.RemoveChild(xmlNode);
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
