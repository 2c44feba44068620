/*
 * Keeps one SaveType instance and writes it to or reads it from an XML file through GameUtils. It
 * can also fill that instance from an already parsed XmlElement tree: LoadType adds one InnerType
 * per child element to typeList, and LoadOrder adds one integer per child to orderList. Neither
 * method clears the lists first, so calling one twice duplicates the entries.
 */
using System.Xml;
using UnityEngine;

namespace TORVILOR
{
    public class RoleXML : MonoBehaviour
    {
        public SaveType saveType = new SaveType ();

        private void Start()
        {
        }

        public void SaveXML(string filePath)
        {
            GameUtils.SaveToXml(filePath, saveType);
        }

        public SaveType LoadXML(string filePath)
        {
            // The 'as' cast gives null instead of throwing when the loaded object is not a
            // SaveType.
            return  GameUtils.LoadFromXml(filePath, typeof(SaveType)) as SaveType;
        }

        public void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, string name, string value)
        {
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, name, null);  
            node.InnerText = value;  
            parentNode.AppendChild(node); 
        }

        public void LoadType(XmlElement node1)
        {
            for (int i = 0; i < node1.ChildNodes.Count; ++i)
            {
                // Every child must be an element, because this cast throws on comment or text
                // nodes.
                XmlElement node = (XmlElement)node1.ChildNodes[i];

                SaveType.InnerType inner = new SaveType.InnerType();

                foreach (XmlNode node2 in node.ChildNodes)
                {
                    if (node2.Name == "time")
                    {
                        // float.Parse uses the current culture, so a value such as 1.5 must use
                        // that culture's decimal separator. The danced flag is never set here and
                        // stays false.
                        inner.time = float.Parse(node2.InnerText);
                    }
                    else if (node2.Name == "location")
                    {
                        inner.location = node2.InnerText;
                    }
                }
                saveType.typeList.Add(inner);
            }
        }

        private void LoadOrder(XmlElement node1)
        {
            int san = 0;
            foreach (XmlNode node in node1.ChildNodes)
            {
                saveType.orderList.Add(int.Parse(node.InnerText));
                san++;
            }
        }
    }
}
