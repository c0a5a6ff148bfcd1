/*
 * Keeps note-taking lessons in an XML file chosen by language code from CO_SO_DU_LIEU.xml, stored
 * as plain attributes without encryption. Each lesson is a BUOC element with an Stt attribute and
 * TUA_DE, NOI_DUNG and HINH_ANH children, which carry the TuaDe, Nd and DuongDan attributes. BUOC
 * elements live in a GHI_CHEP_BAN_CO or a GHI_CHEP_NUOC_DI section. The constructor sets fileName,
 * and every other method reloads the file. The writers save the whole file and return 1, or 0
 * after a caught exception, and update and delete locate a lesson by its Stt text through the
 * private GetNode.
 */
using System;
using System.Xml; 
using System.Data;
using DTO;
using EncryptAndDecrypt;
namespace DAO
{
    public class DAY_HOC_GHI_CHEP_DAO
    {

        /// <summary>
        /// Value the constructor compares with the Ten attribute of each DU_LIEU entry.
        /// </summary>
        string field = "DAYHOCGHICHEP";
        /// <summary>
        /// Path of the lesson file resolved by the constructor. It keeps its initial value when no
        /// entry matches, and every later Load then fails.
        /// </summary>
        string fileName = string.Empty;
        
        /// <summary>
        /// Performs the same lookup as the other DAO constructors: the last DU_LIEU child whose
        /// NgonNgu equals maNgonNgu sets the path.
        /// </summary>
        public DAY_HOC_GHI_CHEP_DAO(String maNgonNgu)
        {
           string fProgramRoot  = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument xmlDocument = new XmlDocument();

            string configFilePath = fProgramRoot + THONG_TIN_TOAN_CUC.pathDatabase + "//CO_SO_DU_LIEU.xml";
            xmlDocument.Load(configFilePath);
            XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("DU_LIEU");
            foreach (XmlNode itemNodeDuLieu in elementsByTagName)
            {
                if (field == itemNodeDuLieu.Attributes["Ten"].Value)
                {
                    foreach (XmlElement itemNode in itemNodeDuLieu.ChildNodes)
                    {
                        if (itemNode.Attributes["NgonNgu"].Value == maNgonNgu)
                        {
                            fileName = fProgramRoot + THONG_TIN_TOAN_CUC.pathDatabase + "//" + itemNode.Attributes["DuongDan"].Value;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The Stt column is typed int, so DataTable converts the attribute text when a row is
        /// added. For example, "3" becomes 3, while non-numeric text throws and the method returns
        /// null. Loading sits outside the try, so file errors reach the caller.
        /// </summary>
        public DataTable getAllDAYHOCGHICHEP_DAO()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(fileName);
            DataTable dataTable = new DataTable();
            try
            {
                dataTable.Columns.Add("Stt", typeof(int));
                dataTable.Columns.Add("TuaDe", typeof(string));
                dataTable.Columns.Add("NoiDung", typeof(string));
                dataTable.Columns.Add("DuongDan", typeof(string));
                // Lessons from both sections are listed together, in document order.
                XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("BUOC");
                foreach (XmlNode xmlNode in elementsByTagName)
                {
                    dataTable.Rows.Add(
                        xmlNode.Attributes["Stt"].Value,
                        xmlNode.ChildNodes.Item(0).Attributes["TuaDe"].Value,
                        xmlNode.ChildNodes.Item(1).Attributes["Nd"].Value,
                        xmlNode.ChildNodes.Item(2).Attributes["DuongDan"].Value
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
        /// Builds a detached BUOC. Its attribute and child names must match the ones that getAll
        /// and update read by position.
        /// </summary>
        XmlElement InsertNewNode(XmlDocument xmlDocument, DAY_HOC_GHI_CHEP_DTO Object)
        {
            XmlElement xmlElement_BaiViet = xmlDocument.CreateElement("BUOC");
            xmlElement_BaiViet.SetAttribute("Stt", Object.Stt.ToString());
            XmlElement xmlElement_TuaDe = xmlDocument.CreateElement("TUA_DE");
            xmlElement_TuaDe.SetAttribute("TuaDe", Object.Tuade);
            xmlElement_BaiViet.AppendChild(xmlElement_TuaDe);
            XmlElement xmlElement_NoiDung = xmlDocument.CreateElement("NOI_DUNG");
            xmlElement_NoiDung.SetAttribute("Nd", Object.Noidung);
            xmlElement_BaiViet.AppendChild(xmlElement_NoiDung);
            XmlElement xmlElement_HinhAnh = xmlDocument.CreateElement("HINH_ANH");
            xmlElement_HinhAnh.SetAttribute("DuongDan", Object.Duongdan);
            xmlElement_BaiViet.AppendChild(xmlElement_HinhAnh);
            return xmlElement_BaiViet;
        }
        /// <summary>
        /// Appends the lesson as the last child of the first section element named by Loaighichep.
        /// </summary>
        public int insert_DAO(DAY_HOC_GHI_CHEP_DTO Object)
        {
            try
            {

                
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(fileName);
                    XmlElement xmlElement = InsertNewNode(xmlDocument, Object);
                    XmlNodeList xmlNodeListGhiChepBanCo = null;
                    XmlNodeList xmlNodeListGhiChepNuocDi = null;
                    XmlNode xmlNode = null;
                    string loaighichep = Object.Loaighichep;
                    if (loaighichep!=null)
                    {
                        switch (loaighichep)
                        {
                            case "GHI_CHEP_BAN_CO":
                                xmlNodeListGhiChepBanCo = xmlDocument.GetElementsByTagName("GHI_CHEP_BAN_CO");
                                xmlNode = xmlNodeListGhiChepBanCo.Item(0);
                                break;
                            case "GHI_CHEP_NUOC_DI":
                                xmlNodeListGhiChepNuocDi = xmlDocument.GetElementsByTagName("GHI_CHEP_NUOC_DI");
                                xmlNode = xmlNodeListGhiChepNuocDi.Item(0);
                                break;
                        }
                        
                    }
                    // If Loaighichep is null or names neither section, xmlNode stays null and this
                    // call throws, so 0 is returned without saving. In an empty section LastChild
                    // is null, and InsertAfter with a null reference node inserts at the start,
                    // which is also the end.
                    xmlNode.InsertAfter(xmlElement, xmlNode.LastChild);
                    xmlDocument.Save(fileName);
                    return 1;
                
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                return 0;
            }
        }

        /// <summary>
        /// Matches the step by Stt text, and only the first one found, although both sections may
        /// reuse a number. The values are written on the TUA_DE, NOI_DUNG and HINH_ANH children.
        /// </summary>
        public int update_DAO(DAY_HOC_GHI_CHEP_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("BUOC");
                // Stt is compared as text, so a stored "03" does not match Stt 3.
                XmlNode node = GetNode(xmlNodeList, "Stt", Object.Stt.ToString());
                node.ChildNodes.Item(0).Attributes["TuaDe"].Value = Object.Tuade;
                node.ChildNodes.Item(1).Attributes["Nd"].Value = Object.Noidung;
                node.ChildNodes.Item(2).Attributes["DuongDan"].Value = Object.Duongdan;
                xmlDocument.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Removes the first BUOC whose Stt text equals Object.Stt from whichever section holds it.
        /// If none matches, node is null, the next access throws and 0 is returned.
        /// </summary>
        public int delete_DAO(DAY_HOC_GHI_CHEP_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("BUOC");
                XmlNode node = GetNode(xmlNodeList, "Stt", Object.Stt.ToString());
                XmlNode parentNode = node.ParentNode;

                if (parentNode.ParentNode.Name == "DAY_HOC_GHI_CHEP")
                    parentNode.RemoveChild(node);
                else
                    parentNode.RemoveChild(node);

                xmlDocument.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    
        /// <summary>
        /// Returns the first node whose named attribute equals the value exactly, or null when none
        /// does. A node lacking that attribute throws on Value, and the callers' catch blocks turn
        /// that into 0.
        /// </summary>
        private XmlNode GetNode(XmlNodeList xmlNodeList, string xmlAttributeName, string xmlAttributeValue)
        {
            XmlNode result = null;
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                if (xmlNode.Attributes[xmlAttributeName].Value == xmlAttributeValue)
                {
                    result = xmlNode;
                    break;
                }
            }
            return result;
        }
    }
}
