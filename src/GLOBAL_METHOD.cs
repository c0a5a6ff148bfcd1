/*
 * Shared helpers for the DAO classes that work on encrypted XML attributes. One computes the next
 * free six-digit numeric ID in a file. The other two find nodes whose decrypted attribute equals a
 * given value, comparing exactly.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DAO
{
    class GLOBAL_METHOD
    {
        /// <summary>
        /// Reads each tagName element's decrypted IDName attribute as an int and sorts them. It
        /// returns the first gap after the smallest ID, or else the maximum plus one, formatted to
        /// six digits. For example, IDs 1, 2, 4 give "000003"; 1, 2, 3 give "000004"; and no IDs
        /// give "000001". Numbers below the smallest ID are not reused, so 3, 4 give "000005". Any
        /// load, decrypt or parse failure also returns "000001".
        /// </summary>
        public static string getNewID(string fileName, string IDName, string tagName)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                List<int> listID = new List<int>();
                XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName(tagName);
                foreach (XmlNode xmlNodeItem in xmlNodeList)
                {
                    listID.Add(int.Parse(EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(xmlNodeItem.Attributes[IDName].Value)));
                }
                listID.Sort();
                int m_result = 0;
                for (int i = 0; i < listID.Count - 1; i++)
                {
                    if (listID[i] + 1 != listID[i + 1])
                    {
                        m_result = listID[i] + 1;
                        break;
                    }
                }
                if (m_result == 0)
                {
                    if (listID.Count == 0)
                        m_result = 1;
                    else
                        m_result = listID[listID.Count - 1] + 1;
                }
                return string.Format("{0:D6}", m_result);
            }
            catch (Exception)
            {
                return "000001";
            }
        }
        /// <summary>
        /// Returns the first node whose decrypted attribute equals the value exactly, or null.
        /// Callers dereference the result inside their own try blocks.
        /// </summary>
        public static XmlNode GetNode(XmlNodeList xmlNodeList, string xmlAttributeName, string xmlAttributeValue)
        {
            XmlNode m_result = null;
            foreach (XmlNode item in xmlNodeList)
            {
                if (EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(item.Attributes[xmlAttributeName].Value) == xmlAttributeValue)
                {
                    m_result = item;
                    break;
                }
            }
            return m_result;
        }
        /// <summary>
        /// Only the first parent whose attribute matches is searched: the outer break stops there
        /// even if none of its children match. Among that parent's children the last match wins,
        /// since the inner loop has no break.
        /// </summary>
        public static XmlNode GetNode(XmlNodeList xmlNodeList, string xmlParentAttributeName, string xmlParentAttributeValue, string xmlChildAttributeName, string xmlChildAttributeValue)
        {
            XmlNode m_result = null;
            foreach (XmlNode xmlNodeItem in xmlNodeList)
            {
                if (EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(xmlNodeItem.Attributes[xmlParentAttributeName].Value) == xmlParentAttributeValue)
                {
                    XmlNodeList xmlChildList = xmlNodeItem.ChildNodes;
                    foreach (XmlNode xmlChildItem in xmlChildList)
                    {
                        if (EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(xmlChildItem.Attributes[xmlChildAttributeName].Value) == xmlChildAttributeValue)
                        {
                            m_result = xmlChildItem;
                        }
                    }
                    break;
                }
            }
            return m_result;
        }
    }
}
