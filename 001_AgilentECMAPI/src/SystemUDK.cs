/*
 * Models one system user-defined key as a set of plain settable fields and round-trips it through
 * XML. SaveToXML builds a new document and hands it to SaveToDOM, which writes a "SystemUDK"
 * element holding a CLASSVERSION child followed by one child per field. LoadFromXML parses a
 * string, finds the top-level "SystemUDK" element and passes it to LoadFromDOM. LoadFromDOM checks
 * the version and then copies each recognised child back into the matching property. Loading only
 * overwrites fields whose elements are present, so loading into an existing object leaves the
 * other fields unchanged.
 */
using System;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Provides information about a system user defined key.
    /// </summary>
    [GuidAttribute("3ACCEDAC-1AB1-4773-BF4E-580015EB0796"), ProgIdAttribute("Agilent.ECMAPI.SystemUDK"), ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class SystemUDK : ISystemUDK, ISystemUDK_api
    {
        /// <summary>
        /// Format version written into every saved element. LoadFromDOM rejects any element whose
        /// CLASSVERSION is greater than this, so data marked version 2 fails while 0 or 1 loads.
        /// </summary>
        internal static readonly UInt32 CLASSVERSION = 1;

        private ECM m_ecm = null;
        private int m_attributeID = 0;
        private string m_attributeName = "";
        /// <summary>
        /// Default data type, which both constructors set again. It is serialised as its integer
        /// value rather than its name.
        /// </summary>
        private enumSystemUDKDataType m_datatype = enumSystemUDKDataType.String;
        private string m_keyFormat = "";
        private bool m_required = false;
        private bool m_isActive = false;
        private string m_customData = "";
        private bool m_isCustom = false;

        /// <summary>
        /// Gets or sets the ECM instance
        /// </summary>
        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }

        /// <summary>
        /// Gets or sets the attribute ID.
        /// </summary>
        public int AttributeID
        {
            get { return m_attributeID; }
            set { m_attributeID = value; }
        }
        
        /// <summary>
        /// Gets or sets the attribute name.
        /// </summary>
        public string AttributeName
        {
            get { return m_attributeName; }
            set { m_attributeName = value; }
        }

        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        public enumSystemUDKDataType DataType
        {
            get { return m_datatype; }
            set { m_datatype = value; }
        }

        /// <summary>
        /// Gets or sets the key format.
        /// </summary>
        public string KeyFormat
        {
            get { return m_keyFormat; }
            set { m_keyFormat = value; }
        }

        /// <summary>
        /// Gets or sets the required setting.
        /// </summary>
        public bool Required
        {
            get { return m_required; }
            set { m_required = value; }
        }

        /// <summary>
        /// Gets or sets the IsActive setting.
        /// </summary>
        public bool IsActive
        {
            get { return m_isActive; }
            set { m_isActive = value; }
        }

        /// <summary>
        /// Gets or sets the CustomData.
        /// </summary>
        public string CustomData
        {
            get { return m_customData; }
            set { m_customData = value; }
        }

        /// <summary>
        /// Gets or sets the IsCustom setting.
        /// </summary>
        public bool IsCustom
        {
            get { return m_isCustom; }
            set { m_isCustom = value; }
        }

        // interface wrappers
        public IECM ixECMInstance { get { return ECMInstance; } set { ECMInstance = (ECM)value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public SystemUDK()
        {
            ECMAPILog.LogEntry();
            m_ecm = null;
            m_datatype = enumSystemUDKDataType.String;
            m_attributeID = 0;
            m_required = false;
            m_isActive = false;
            m_isCustom = false;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ecm"></param>
        public SystemUDK(ECM ecm)
        {
            // Stores the ECM context; m_ecm is the only field that differs from the parameterless
            // constructor.
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            m_datatype = enumSystemUDKDataType.String;
            m_attributeID = 0;
            m_required = false;
            m_isActive = false;
            m_isCustom = false;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Gets the DataType property as a string value.
        /// </summary>
        /// <returns>The DataType as a string.</returns>
        public string DataTypeAsString()
        {
            ECMAPILog.LogEntry();
            string s = "";
            // Maps each known data type to its name. LoadFromDOM can cast any parsed number to the
            // enum, and a value with no matching member reaches default and returns "Unknown".
            switch (m_datatype)
            {
                case enumSystemUDKDataType.String:
                    s = "String";
                    break;
                case enumSystemUDKDataType.Number:
                    s = "Number";
                    break;
                case enumSystemUDKDataType.Datetime:
                    s = "Datetime";
                    break;
                case enumSystemUDKDataType.Boolean:
                    s = "Boolean";
                    break;
                case enumSystemUDKDataType.Comment:
                    s = "Comment";
                    break;
                case enumSystemUDKDataType.Custom:
                    s = "Custom";
                    break;
                default:
                    s = "Unknown";
                    break;
            }

            ECMAPILog.LogExit();
            return s;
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
            // Clearing the resolver keeps the document from fetching external resources such as
            // DTDs while parsing. Malformed XML still throws from LoadXml.
            doc.XmlResolver = null;
            doc.LoadXml(data);
            System.Xml.XmlNode node = doc.SelectSingleNode("SystemUDK");
            // If the top-level element is not named "SystemUDK", nothing is loaded and no error is
            // raised, so the object keeps its previous values.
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
            System.Xml.XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "SystemUDK", "");
            // With no parent the element becomes the document root. An XmlDocument holds only one
            // root element, so a second call with a null parent on the same document throws.
            if (parentNode == null)
            {
                doc.AppendChild(rootNode);
            }
            else
            {
                parentNode.AppendChild(rootNode);
            }
            CMiscUtil.AddChildElement(doc, rootNode, "CLASSVERSION", SystemUDK.CLASSVERSION.ToString());
            CMiscUtil.AddChildElement(doc, rootNode, "AttributeID", AttributeID.ToString());
            CMiscUtil.AddChildElement(doc, rootNode, "AttributeName", AttributeName);
            // Stored as the enum's integer so that LoadFromDOM can read it back with
            // Convert.ToInt32 and a cast.
            CMiscUtil.AddChildElement(doc, rootNode, "DataType", ((int)DataType).ToString());
            CMiscUtil.AddChildElement(doc, rootNode, "KeyFormat", KeyFormat);
            // bool.ToString yields "True" or "False". LoadFromDOM lowercases before comparing, so
            // these values round-trip.
            CMiscUtil.AddChildElement(doc, rootNode, "Required", Required.ToString());
            CMiscUtil.AddChildElement(doc, rootNode, "IsActive", IsActive.ToString());
            CMiscUtil.AddChildElement(doc, rootNode, "CustomData", CustomData);
            CMiscUtil.AddChildElement(doc, rootNode, "IsCustom", IsCustom.ToString());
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
            // The version child is required and is read before the loop: a missing element throws,
            // and non-numeric or negative text makes Convert.ToUInt32 throw.
            if (verNode == null) { throw new System.Exception("Expected CLASSVERSION missing"); }
            s = verNode.InnerText;
            classVersion = System.Convert.ToUInt32(s);
            if (classVersion > SystemUDK.CLASSVERSION) { throw new System.Exception("Attempted to load unsupported version"); }
            if (node.HasChildNodes)
            {
                System.Xml.XmlNodeList cnodes = node.ChildNodes;
                for (int j = 0; j < cnodes.Count; j++)
                {
                    System.Xml.XmlNode cnode = cnodes[j];
                    // String.IsInterned returns the pooled instance or null. The case labels are
                    // literals and so are pooled, which means names matching a label compare
                    // equal. Elements with no case, such as CLASSVERSION, are ignored.
                    switch (String.IsInterned(cnode.Name))
                    {
                        case "AttributeID":
                            s = cnode.InnerText;
                            // Empty text leaves the current ID unchanged. Non-numeric text makes
                            // Convert.ToInt32 throw, which aborts the rest of the load with
                            // earlier fields already overwritten.
                            if (s.Length > 0)
                            {
                                AttributeID = System.Convert.ToInt32(s);
                            }
                            break;
                        case "AttributeName":
                            s = cnode.InnerText;
                            AttributeName = s;
                            break;
                        case "DataType":
                            s = cnode.InnerText;
                            if (s.Length > 0)
                            {
                                // The cast accepts any integer without checking it against the
                                // enum. An unknown value such as 99 is stored as is and later
                                // shows as "Unknown" in DataTypeAsString.
                                DataType = (enumSystemUDKDataType)System.Convert.ToInt32(s);
                            }
                            break;
                        case "KeyFormat":
                            s = cnode.InnerText;
                            KeyFormat = s;
                            break;
                        case "Required":
                            // Only the text "true", in any casing, sets the flag. Anything else,
                            // including "1" or empty text, yields false.
                            s = cnode.InnerText.ToLower();
                            Required = s == "true" ? true : false;
                            break;
                        case "IsActive":
                            s = cnode.InnerText.ToLower();
                            IsActive = s == "true" ? true : false;
                            break;
                        case "CustomData":
                            s = cnode.InnerText;
                            CustomData = s;
                            break;
                        case "IsCustom":
                            s = cnode.InnerText.ToLower();
                            IsCustom = s == "true" ? true : false;
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }
    }
}
