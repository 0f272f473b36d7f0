using System;
using System.Xml;

namespace Agilent.ECMAPI
{
    //=================================================================
    //! Class corresponding to Enterprise ContentManager (ECM) data
    //! structure ECM_GLOBAL_CONFIG.
    /** An instance of this class wraps an instance of the ECM_GLOBAL_CONFIG
      * structure. Operations such as setting names, values,
      * and retrieving their values are all encapsulated in their respective
      * methods.
      * @see ECM
      * @see IECM
     */
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.GlobalConfiguration")]
    [System.Runtime.InteropServices.Guid("8FB32FB3-63CF-42af-9A6A-6C729F34A324")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GlobalConfiguration : IGlobalConfiguration,
                                       IGlobalConfiguration_api
    {
        // Class version
        internal const uint CLASSVERSION = 1;

        // Protected members
        private ECM m_ecm = null;
        /// <summary>
        /// Name, Value and SourceType are all null or default until set directly, through a
        /// CustomSet_ call, or by LoadFromDOM. A missing element in the XML leaves the earlier
        /// value in place.
        /// </summary>
        private string m_name = null;
        private string m_value = null;
        /// <summary>
        /// Defaults to String. LoadFromDOM keeps this default when the SourceType text is not a
        /// valid integer.
        /// </summary>
        private enumGlobalConfigurationType m_type = enumGlobalConfigurationType.String;
        //
        //! Constructs an instance of GlobalConfiguration. (internal)
        public GlobalConfiguration()
        {
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
        }

        //! Initializes an instance of GlobalConfiguration. (internal)
        public GlobalConfiguration(ECM oECM)
        {
            ECMAPILog.LogEntry();
            // Only the ECM reference is stored here. The other fields stay unset until they are
            // assigned or loaded.
            m_ecm = oECM;
            ECMAPILog.LogExit();
        }

        /*====[ IGlobalConfiguration API ]====================================*/

        //! Instantiates an XML document and serializes the GlobalConfiguration into it.
        /** \returns A string containing the XML text for the serialized
          *          GlobalConfiguration. This string is suitable for
          *          serialization (as opposed to SaveToDOM which does not
          *          create an XML document).
          *  @see LoadFromXML
          * \throws \DOMException
          */
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            // Passing a null parent makes SaveToDOM attach the GlobalConfiguration element as the
            // document root. This is the element that LoadFromXML later looks for.
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        //! Loads a GlobalConfiguration from an XML document.
        /** The data string given is parsed as an XML document.
          * @see SaveToXML
          */
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            // LoadXml throws on malformed text. The exception reaches the caller before LogExit
            // runs.
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // This path only matches a root element named GlobalConfiguration. Any other root is
            // skipped silently and leaves the object unchanged.
            XmlNode node = doc.SelectSingleNode("GlobalConfiguration");
            if (node != null)
                LoadFromDOM(node);
            ECMAPILog.LogExit();
        }

        /*====[ internal methods ]============================================*/

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        internal string _Name
        {
            set { m_name = value; }
        }
        public bool CustomSet_Name(string token, string value)
        {//Internal Set
            // A token the ECM class does not accept leaves the field untouched and returns false;
            // no exception is thrown. Callers must check the return value.
            if (!ECM.IsFriend(token)) return false;
            _Name = value;
            return true;
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        internal string _Value
        {
            set { m_value = value; }
        }
        public bool CustomSet_Value(string token, string value)
        {//Internal Set
            // Same friend check as CustomSet_Name; on failure the value is not written and false
            // is returned.
            if (!ECM.IsFriend(token)) return false;
            _Value = value;
            return true;
        }

        public enumGlobalConfigurationType SourceType
        {
            get { return m_type; }
            set { m_type = value; }
        }
        internal enumGlobalConfigurationType _SourceType
        {
            set { m_type = value; }
        }
        public bool CustomSet_SourceType(string token, enumGlobalConfigurationType value)
        {//Internal Set
            // Same friend check as the other CustomSet_ methods; false means the source type was
            // not changed.
            if (!ECM.IsFriend(token)) return false;
            _SourceType = value;
            return true;
        }

        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }
        //Version of property for use from interfaces
        public IECM ixECMInstance //usually would be an explicit interface implementation
        {
            get { return this.ECMInstance; }
            // The cast requires the IECM to actually be an ECM instance. Any other implementation
            // throws InvalidCastException. A null value passes through as null.
            set { this.ECMInstance = (ECM)value; }
        }

        //! Make a copy of this GlobalConfiguration.
        public GlobalConfiguration Copy()
        {
            // The parameterless constructor is used, so the copy gets its ECM reference only from
            // CopyFrom.
            GlobalConfiguration itemCopy = new GlobalConfiguration();
            itemCopy.CopyFrom(this);
            return itemCopy;
        }
        public IGlobalConfiguration ixCopy()
        {       //Version of method for use via interfaces
            return Copy();
        }

        //! Copy fields from specified GlobalConfiguration.
        public void CopyFrom(GlobalConfiguration GlobalConfiguration)
        {
            // This is a shallow copy: the copy shares the same ECM instance as the source. The
            // strings are immutable, so sharing them is harmless. A null argument throws
            // NullReferenceException here.
            m_ecm = GlobalConfiguration.m_ecm;
            m_name = GlobalConfiguration.m_name;
            m_value = GlobalConfiguration.m_value;
            m_type = GlobalConfiguration.m_type;
        }
        public void ixCopyFrom(IGlobalConfiguration oGlobalConfiguration)
        {   //Version of method for use via interfaces
            // Only GlobalConfiguration objects are accepted; other IGlobalConfiguration
            // implementations throw InvalidCastException on this cast.
            CopyFrom((GlobalConfiguration)oGlobalConfiguration);
        }
        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            // Create an XmlNode for this classes elements
            XmlNode topNode = doc.CreateNode(XmlNodeType.Element, "GlobalConfiguration", "");
            // Add our node to the parent node (if specified), else to the document
            if (parentNode == null)
                doc.AppendChild(topNode);
            else
                parentNode.AppendChild(topNode);
            // Add our data to our node
            CMiscUtil.AddChildElement(doc, topNode, "CLASSVERSION", CLASSVERSION.ToString());
            // Child order is CLASSVERSION, Name, Value, SourceType. LoadFromDOM matches elements
            // by name, so the order is not significant on load.
            CMiscUtil.AddChildElement(doc, topNode, "Name", this.Name);
            CMiscUtil.AddChildElement(doc, topNode, "Value", this.Value);
            // SourceType is written as its underlying integer, not its name. For example, a member
            // with value 2 is written as "2". Renumbering the enum would change the meaning of XML
            // that was saved earlier.
            CMiscUtil.AddChildElement(doc, topNode, "SourceType", ((int)(this.SourceType)).ToString());
            ECMAPILog.LogExit();
            return true;
        }
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            uint version = 0;
            string tmp;
            // The version element is required. An absent element throws rather than loading with
            // defaults.
            XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
            if (versionNode == null)
                throw new Exception("Expected CLASSVERSION missing");
            tmp = versionNode.InnerText;
            // Convert.ToUInt32 throws FormatException on non-numeric text and OverflowException on
            // negative text. Both errors reach the caller.
            version = Convert.ToUInt32(tmp);
            // Data from a newer class version is refused. Older or equal versions (0 or 1) are
            // loaded with the current rules.
            if (version > CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");
            if (node.HasChildNodes)
            {
                XmlNodeList nList = node.ChildNodes;
                for (int i = 0; i < nList.Count; i++)
                {
                    XmlNode n = nList[i];
                    // Unknown element names are ignored, including CLASSVERSION itself. If an
                    // element is repeated, the last one wins.
                    switch (n.Name)
                    {
                        case "Name":
                            tmp = n.InnerText;
                            this.Name = tmp;
                            break;
                        case "Value":
                            tmp = n.InnerText;
                            this.Value = tmp;
                            break;
                        case "SourceType":
                            tmp = n.InnerText;
                            // A parse failure is swallowed and keeps the previous SourceType.
                            // Convert accepts any integer, so a number with no matching enum
                            // member is still stored as is.
                            try { this.SourceType = (enumGlobalConfigurationType)Convert.ToInt32(tmp); }
                            catch { }
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }
    }
}
