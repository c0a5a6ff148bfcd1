/*
 * Manages board skins in an XML file chosen by language code from CO_SO_DU_LIEU.xml. Each skin is
 * a SKIN element under DS_SKIN with MaSkin, Ten and Thumbnail attributes. It has an OCO child
 * holding Trang and Den, and a DS_HA_QUANCO child whose first HA_QUANCO holds MaQuanCo and
 * HinhAnh. The constructor sets fileName, and each method then reloads the file. Insert, update
 * and delete save the file whole and return 1, or 0 after a caught exception, and skins are
 * located by MaSkin through the private GetNode, which takes the first match.
 */
using System;
using System.Xml;
using System.Data;
using DTO;
using EncryptAndDecrypt;
namespace DAO
{
    public class GIAO_DIEN_BAN_CO_DAO
    {

        /// <summary>
        /// Value the constructor compares with the Ten attribute of each DU_LIEU entry.
        /// </summary>
        string field = "GIAODIENBANCO";
        /// <summary>
        /// Path of the skin file. It keeps its initial value when no config entry matches
        /// maNgonNgu, so later loads fail.
        /// </summary>
        string fileName = string.Empty;
        /// <summary>
        /// The last DU_LIEU child whose NgonNgu equals maNgonNgu decides the path, because the loop
        /// runs to the end.
        /// </summary>
        public GIAO_DIEN_BAN_CO_DAO(String maNgonNgu)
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
        /// Builds a detached SKIN holding exactly one HA_QUANCO, so a skin created here stores a
        /// single piece image. getAll and update read its children by position 0 and 1 in this
        /// order.
        /// </summary>
        XmlElement InsertNewNode(XmlDocument xmlDocument, GIAO_DIEN_BAN_CO_DTO Object)
        {
            XmlElement xmlElement = xmlDocument.CreateElement("SKIN");
            xmlElement.SetAttribute("MaSkin", Object.Maskin);
            xmlElement.SetAttribute("Ten", Object.Ten);
            xmlElement.SetAttribute("Thumbnail", Object.Thumbnail);
            XmlElement xmlElement_OCo = xmlDocument.CreateElement("OCO");
            xmlElement_OCo.SetAttribute("Trang", Object.Trang);
            xmlElement_OCo.SetAttribute("Den", Object.Den);
            xmlElement.AppendChild(xmlElement_OCo);
            XmlElement xmlElement_DsHaQuanCo = xmlDocument.CreateElement("DS_HA_QUANCO");
            XmlElement xmlElement_HaQuanCo = xmlDocument.CreateElement("HA_QUANCO");
            xmlElement_HaQuanCo.SetAttribute("MaQuanCo", Object.Maquanco);
            xmlElement_HaQuanCo.SetAttribute("HinhAnh", Object.Hinhanh);
            xmlElement_DsHaQuanCo.AppendChild(xmlElement_HaQuanCo);
            xmlElement.AppendChild(xmlElement_DsHaQuanCo);
            return xmlElement;
        }
        /// <summary>
        /// Appends the new skin after the last child of the first DS_SKIN element. If the file has
        /// none, Item(0) is null, the call throws and 0 is returned. MaSkin is not checked for
        /// duplicates, and later lookups by MaSkin reach only the first such skin.
        /// </summary>
        public int insert_DAO(GIAO_DIEN_BAN_CO_DTO Object)
        {

            try
            {
                
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(fileName);
                    XmlElement xmlElement = InsertNewNode(xmlDocument, Object);
                    XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("DS_SKIN");
                    XmlNode xmlNode = elementsByTagName.Item(0);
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
        /// Load sits outside the try, so file errors reach the caller. Each skin gives one row,
        /// reading only its first HA_QUANCO, and one malformed skin makes the whole method return
        /// null.
        /// </summary>
        public DataTable getAllGIAODIEN_DAO()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(fileName);
            DataTable dataTable = new DataTable();
            try
            {
                dataTable.Columns.Add("MaSkin", typeof(string));
                dataTable.Columns.Add("Ten", typeof(string));
                dataTable.Columns.Add("Thumbnail", typeof(string));
                dataTable.Columns.Add("Trang", typeof(string));
                dataTable.Columns.Add("Den", typeof(string));
                dataTable.Columns.Add("MaQuanCo", typeof(string));
                dataTable.Columns.Add("HinhAnh", typeof(string));
                XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("SKIN");
                foreach (XmlNode skinNode in elementsByTagName)
                {
                    dataTable.Rows.Add(
                        skinNode.Attributes["MaSkin"].Value,
                        skinNode.Attributes["Ten"].Value,
                        skinNode.Attributes["Thumbnail"].Value,
                        skinNode.ChildNodes.Item(0).Attributes["Trang"].Value,
                        skinNode.ChildNodes.Item(0).Attributes["Den"].Value,
                        skinNode.ChildNodes.Item(1).ChildNodes[0].Attributes["MaQuanCo"].Value,
                        skinNode.ChildNodes.Item(1).ChildNodes[0].Attributes["HinhAnh"].Value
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
        /// Finds the skin by MaSkin and writes the values as given, in the places that
        /// InsertNewNode puts them: Trang and Den on OCO, MaQuanCo and HinhAnh on the first
        /// HA_QUANCO.
        /// </summary>
        public int update_DAO(GIAO_DIEN_BAN_CO_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                XmlNodeList skinNodes = xmlDocument.GetElementsByTagName("SKIN");
                // An unknown MaSkin leaves skinNode null, so the following access throws and 0 is
                // returned without saving.
                XmlNode skinNode = GetNode(skinNodes, "MaSkin", Object.Maskin);
                skinNode.Attributes["Ten"].Value = Object.Ten;
                skinNode.Attributes["Thumbnail"].Value = Object.Thumbnail;
                skinNode.ChildNodes.Item(0).Attributes["Trang"].Value = Object.Trang;
                skinNode.ChildNodes.Item(0).Attributes["Den"].Value = Object.Den;
                skinNode.ChildNodes.Item(1).ChildNodes[0].Attributes["MaQuanCo"].Value = Object.Maquanco;
                skinNode.ChildNodes.Item(1).ChildNodes[0].Attributes["HinhAnh"].Value = Object.Hinhanh;
                xmlDocument.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Removes the first SKIN with the given MaSkin from its parent and saves. An unknown
        /// MaSkin makes skinNode null and yields 0.
        /// </summary>
        public int delete_DAO(GIAO_DIEN_BAN_CO_DTO Object)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                XmlNodeList skinNodes = xmlDocument.GetElementsByTagName("SKIN");
                XmlNode skinNode = GetNode(skinNodes, "MaSkin", Object.Maskin);
                XmlNode parentNode = skinNode.ParentNode;
                if (parentNode.ParentNode.Name == "DS_SKIN")
                    parentNode.RemoveChild(skinNode);
                else
                    parentNode.RemoveChild(skinNode);
                xmlDocument.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the first node whose named attribute equals the value exactly, or null. A node
        /// without that attribute throws on Value, which the callers turn into 0.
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
