/*
 * Handles the step records of a second XML data file, located through the DAYHOCCHIEUBI entry of
 * the shared configuration file for the given language. Each call reloads the file, finds steps by
 * the string form of their Stt, reads or writes the three children of each step by position, and
 * saves the whole document after a change. Reads return a table or null, and writes return 1 or 0.
 */
using System;
using System.Data;
using System.Xml;
using DTO;

namespace DAO
{
    public class DAY_HOC_CHIEU_BI_DAO
    {
        private string table_Name = "DAYHOCCHIEUBI";
        /// <summary>
        /// Empty until a configuration entry matches both the table name and the language code, and
        /// any Load on an empty path fails.
        /// </summary>
        private string fileName = string.Empty;

        public DAY_HOC_CHIEU_BI_DAO(string maNgonNgu)
        {
            string appPath = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument xmlDocument = new XmlDocument();
            string configFilePath = appPath + THONG_TIN_TOAN_CUC.pathDatabase + "//CO_SO_DU_LIEU.xml";
            xmlDocument.Load(configFilePath);
            XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("DU_LIEU");
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                if (table_Name == xmlNode.Attributes["Ten"].Value)
                {
                    foreach (XmlElement e in xmlNode.ChildNodes)
                    {
                        // Every match overwrites fileName, so a later entry with the same language
                        // replaces an earlier one.
                        if (e.Attributes["NgonNgu"].Value == maNgonNgu)
                        {
                            fileName = appPath + THONG_TIN_TOAN_CUC.pathDatabase + "//" + e.Attributes["DuongDan"].Value;
                        }
                    }
                }
            }
        }

        public DataTable getAllDAYHOCCHIEUBI_DAO()
        {
            XmlDocument xmlDocument = new XmlDocument();
            // This Load is outside the try, so its failure goes to the caller instead of producing
            // null.
            xmlDocument.Load(fileName);
            DataTable dt = new DataTable();
            try
            {
                // Attribute strings are converted to int as each row is added; a value that is not
                // a number throws and the method returns null.
                dt.Columns.Add("Stt", typeof(int));
                dt.Columns.Add("TuaDe", typeof(string));
                dt.Columns.Add("NoiDung", typeof(string));
                dt.Columns.Add("DuongDan", typeof(string));
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("BUOC");
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    // Children 0, 1 and 2 must be the title, content and image elements in that
                    // order, the order InsertNewNode creates them in.
                    dt.Rows.Add(
                        xmlNode.Attributes["Stt"].Value,
                        xmlNode.ChildNodes.Item(0).Attributes["TuaDe"].Value,
                        xmlNode.ChildNodes.Item(1).Attributes["Nd"].Value,
                        xmlNode.ChildNodes.Item(2).Attributes["DuongDan"].Value
                    );
                }
                return dt;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        private XmlElement InsertNewNode(XmlDocument xmlDocument, DAY_HOC_CHIEU_BI_DTO Object)
        {
            XmlElement BuocChiTiet = xmlDocument.CreateElement("BUOC");
            // Written with int.ToString, the same form the lookups compare, so a step added as 7
            // is later matched by "7".
            BuocChiTiet.SetAttribute("Stt", Object.Stt.ToString());
            XmlElement TuaDe = xmlDocument.CreateElement("TUA_DE");
            TuaDe.SetAttribute("TuaDe", Object.Tuade);
            BuocChiTiet.AppendChild(TuaDe);
            XmlElement NoiDung = xmlDocument.CreateElement("NOI_DUNG");
            NoiDung.SetAttribute("Nd", Object.Noidung);
            BuocChiTiet.AppendChild(NoiDung);
            XmlElement HinhAnh = xmlDocument.CreateElement("HINH_ANH");
            HinhAnh.SetAttribute("DuongDan", Object.Duongdan);
            BuocChiTiet.AppendChild(HinhAnh);
            return BuocChiTiet;
        }

        public int insert_DAO(DAY_HOC_CHIEU_BI_DTO Object)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlElement element = InsertNewNode(doc, Object);
                // The step goes under the first DAY_HOC_CHIEU_BI element; a file without one makes
                // the call return 0.
                XmlNodeList xmlNodeList = doc.GetElementsByTagName("DAY_HOC_CHIEU_BI");
                XmlNode node = xmlNodeList.Item(0);
                // Appends without checking Stt, so adding an existing number creates a duplicate
                // that update and delete cannot reach.
                node.InsertAfter(element, node.LastChild);
                doc.Save(fileName);
                return 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }

        public int update_DAO(DAY_HOC_CHIEU_BI_DTO Object)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNodeList xmlNodeList = doc.GetElementsByTagName("BUOC");
                // A missing Stt gives null here, and the access that follows throws, so the call
                // returns 0 without saving.
                XmlNode xmlNode = GetNode(xmlNodeList, "Stt", Object.Stt.ToString());
                xmlNode.ChildNodes.Item(0).Attributes["TuaDe"].Value = Object.Tuade;
                xmlNode.ChildNodes.Item(1).Attributes["Nd"].Value = Object.Noidung;
                xmlNode.ChildNodes.Item(2).Attributes["DuongDan"].Value = Object.Duongdan;
                doc.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int delete_DAO(DAY_HOC_CHIEU_BI_DTO Object)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNodeList xmlNodeList = doc.GetElementsByTagName("BUOC");
                // Only the first step with the matching Stt is removed.
                XmlNode xmlNode = GetNode(xmlNodeList, "Stt", Object.Stt.ToString());
                XmlNode node = xmlNode.ParentNode;
                if (node.ParentNode.Name == "DAY_HOC_CHIEU_BI")
                    node.RemoveChild(xmlNode);
                else
                    node.RemoveChild(xmlNode);
                // Saving rewrites the whole file from the loaded document.
                doc.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the first node in list order whose attribute string equals the value exactly, or
        /// null. A node lacking the attribute throws here, and the calling write returns 0.
        /// </summary>
        private XmlNode GetNode(XmlNodeList xmlNodeList, string xmlAttributeName, string xmlAttributeValue)
        {
            XmlNode xmlSubNode = null;
            foreach (XmlNode pNode in xmlNodeList)
            {
                if (pNode.Attributes[xmlAttributeName].Value == xmlAttributeValue)
                {
                    xmlSubNode = pNode;
                    break;
                }
            }
            return xmlSubNode;
        }
    }
}
