/*
 * Reads, appends, edits and removes the numbered steps of one XML data file, whose path the
 * constructor finds in a shared configuration file by table name and language code. Each public
 * method loads that file into a fresh XmlDocument and works on its BUOC elements, and each write
 * saves the whole document back, so no XML state is kept between calls. Steps are found by their
 * Stt attribute through GetNode, and each step's three fields are read and written by child
 * position: title, then content, then image path. Writes return 1 on success and 0 when any step
 * throws.
 */
using System;
using System.Data;
using System.Xml;
using DTO;

namespace DAO
{
    public class DAY_HOC_BAN_CO_DAO
    {
        /// <summary>
        /// Compared with the Ten attribute of each DU_LIEU entry in the configuration file to
        /// choose this class's data file.
        /// </summary>
        private string table_Name = "DAYHOCBANCO";
        /// <summary>
        /// Stays empty if no configuration entry matches both the table name and the language, and
        /// then every later Load call fails.
        /// </summary>
        private string fileName = string.Empty;

        public DAY_HOC_BAN_CO_DAO(string maNgonNgu)
        {
            string appPath = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument xmlDocument = new XmlDocument();
            // The configuration file sits in the database folder under the application's base
            // directory, and the path is built by plain string concatenation.
            string configFilePath = appPath + THONG_TIN_TOAN_CUC.pathDatabase + "//CO_SO_DU_LIEU.xml";
            xmlDocument.Load(configFilePath);
            XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("DU_LIEU");
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                if (table_Name == xmlNode.Attributes["Ten"].Value)
                {
                    foreach (XmlElement e in xmlNode.ChildNodes)
                    {
                        // The loop keeps going after a match, so when several entries carry the
                        // same language code the last one wins.
                        if (e.Attributes["NgonNgu"].Value == maNgonNgu)
                        {
                            fileName = appPath + THONG_TIN_TOAN_CUC.pathDatabase + "//" + e.Attributes["DuongDan"].Value;
                        }
                    }
                }
            }
        }

        public DataTable getAllDAYHOCBANCO_DAO()
        {
            XmlDocument xmlDocument = new XmlDocument();
            // Load runs before the try, so a missing or unparsable file throws to the caller
            // instead of returning null.
            xmlDocument.Load(fileName);
            DataTable dt = new DataTable();
            try
            {
                // The Stt column is typed int, so each Stt attribute string is converted as the
                // row is added: "3" becomes 3, while a non-numeric value throws and the method
                // returns null.
                dt.Columns.Add("Stt", typeof(int));
                dt.Columns.Add("TuaDe", typeof(string));
                dt.Columns.Add("NoiDung", typeof(string));
                dt.Columns.Add("DuongDan", typeof(string));
                // Collects every BUOC element in document order, at any nesting depth.
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("BUOC");
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    // Fields are read by child position, so a step with fewer than three children,
                    // or with a missing attribute, throws and the whole call returns null.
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

        /// <summary>
        /// Builds a step with the child order TUA_DE, NOI_DUNG, HINH_ANH, which the positional
        /// reads rely on. Values are written as given, as update_DAO writes them.
        /// </summary>
        private XmlElement InsertNewNode(XmlDocument xmlDocument, DAY_HOC_BAN_CO_DTO Object)
        {
            XmlElement BuocChiTiet = xmlDocument.CreateElement("BUOC");
            // Stt is stored as the number's default string form, which is the exact form GetNode
            // later compares against.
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

        public int insert_DAO(DAY_HOC_BAN_CO_DTO Object)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlElement element = InsertNewNode(doc, Object);
                // Only the first DAY_HOC_BAN_CO element gets the step; if there is none, node is
                // null and the call returns 0.
                XmlNodeList xmlNodeList = doc.GetElementsByTagName("DAY_HOC_BAN_CO");
                XmlNode node = xmlNodeList.Item(0);
                // Adding after the last child puts the step at the end. Nothing checks for an
                // existing step with the same Stt, so a repeated number leaves two matches, and
                // GetNode only ever finds the first.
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

        public int update_DAO(DAY_HOC_BAN_CO_DTO Object)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNodeList xmlNodeList = doc.GetElementsByTagName("BUOC");
                // If no step has this Stt, GetNode returns null and the next line throws, so the
                // call returns 0 and nothing is saved.
                XmlNode xmlNode = GetNode(xmlNodeList, "Stt", Object.Stt.ToString());
                // The step's own Stt is never changed here; only its three child values are
                // overwritten.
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

        public int delete_DAO(DAY_HOC_BAN_CO_DTO Object)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNodeList xmlNodeList = doc.GetElementsByTagName("BUOC");
                XmlNode xmlNode = GetNode(xmlNodeList, "Stt", Object.Stt.ToString());
                XmlNode node = xmlNode.ParentNode;
                if (node.ParentNode.Name == "DAY_HOC_BAN_CO")
                    node.RemoveChild(xmlNode);
                else
                    node.RemoveChild(xmlNode);
                // The whole document is rewritten, so the file changes only when every earlier
                // step has succeeded.
                doc.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Scans in order and returns the first node whose named attribute equals the value as an
        /// exact string, or null when none does; for Stt 5 it matches "5" but not "05". A node
        /// without that attribute makes the lookup throw, which callers turn into 0.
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
