using System;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Provides configuration information for custom extensions.  See the API documenation for details on how to use this object.
    /// ECM
    /// </summary>
    [GuidAttribute("46537616-5EA5-4f5c-9237-91D41620FB5C"), ProgIdAttribute("Agilent.ECMAPI.UserConfiguration"), ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class UserConfiguration: IUserConfiguration, IUserConfiguration_api
    {
        /// <summary>
        /// Version stamped into each saved UserConfiguration element; loading refuses any higher
        /// number.
        /// </summary>
        internal static readonly UInt32 CLASSVERSION = 1;

        /// <summary>
        /// All four fields start null, since the constructor sets none of them.
        /// </summary>
        private string m_name;
        private string m_value;
        /// <summary>
        /// Both dates are kept as plain strings; no parsing or format check is done here, so they
        /// round-trip exactly as given.
        /// </summary>
        private string m_createDate;
        private string m_modifiedDate;

        /// <summary>
        /// Gets or sets the name of the configuration item.  Names are case-insensitive.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Gets or sets the value of the configuration item.
        /// </summary>
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Gets or sets the date the configuration item was created.
        /// </summary>
        public string CreateDate
        {
            get { return m_createDate; }
            set { m_createDate = value; }
        }

        /// <summary>
        /// Gets or sets the date the configuration item was last modified.
        /// </summary>
        public string ModifiedDate
        {
            get { return m_modifiedDate; }
            set { m_modifiedDate = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public UserConfiguration()
        {
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Allows you to write contents of the object to an XML string.
        /// </summary>
        /// <returns>A string containing the XML.</returns>
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new XmlDocument();
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();

            return doc.InnerXml;
        }

        /// <summary>
        /// Populates the contents of the object from the input xml string.
        /// </summary>
        /// <param name="data">A string containing XML.</param>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // Only a document whose root element is UserConfiguration is loaded; any other root
            // leaves the fields unchanged.
            System.Xml.XmlNode node = doc.SelectSingleNode("UserConfiguration");
            if (node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Internal API use.
        /// </summary>
        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "UserConfiguration", "");
            if (parentNode == null)
            {
                doc.AppendChild(rootNode);
            }
            else
            {
                parentNode.AppendChild(rootNode);
            }
            CMiscUtil.AddChildElement(doc, rootNode, "CLASSVERSION", UserConfiguration.CLASSVERSION.ToString());
            // These values may be null on a freshly constructed object; how a null is written
            // depends on CMiscUtil.AddChildElement.
            CMiscUtil.AddChildElement(doc, rootNode, "Name", Name);
            CMiscUtil.AddChildElement(doc, rootNode, "Value", Value);
            CMiscUtil.AddChildElement(doc, rootNode, "CreateDate", CreateDate);
            CMiscUtil.AddChildElement(doc, rootNode, "ModifiedDate", ModifiedDate);
            ECMAPILog.LogExit();

            return true;
        }

        /// <summary>
        /// Internal API use.
        /// </summary>
        internal bool LoadFromDOM(System.Xml.XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32 classVersion = 0;
            string s;
            System.Xml.XmlNode verNode = node.SelectSingleNode("CLASSVERSION");
            // A missing version element is an error, and non-numeric version text makes
            // Convert.ToUInt32 throw.
            if (verNode == null) { throw new System.Exception("Expected CLASSVERSION missing"); }
            s = verNode.InnerText;
            classVersion = System.Convert.ToUInt32(s);
            if (classVersion > UserConfiguration.CLASSVERSION) { throw new System.Exception("Attempted to load unsupported version"); }
            if (node.HasChildNodes)
            {
                System.Xml.XmlNodeList cnodes = node.ChildNodes;
                for (int j = 0; j < cnodes.Count; j++)
                {
                    System.Xml.XmlNode cnode = cnodes[j];
                    // Element names must match exactly and are case-sensitive; a missing element
                    // leaves the matching field at its previous value, and a repeated one
                    // overwrites the earlier value.
                    switch (String.IsInterned(cnode.Name))
                    {
                        case "Name":
                            s = cnode.InnerText;
                            Name = s;
                            break;
                        case "Value":
                            s = cnode.InnerText;
                            Value = s;
                            break;
                        case "CreateDate":
                            s = cnode.InnerText;
                            CreateDate = s;
                            break;
                        case "ModifiedDate":
                            s = cnode.InnerText;
                            ModifiedDate = s;
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }
    }
}
