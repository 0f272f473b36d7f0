using System;
using System.Xml;

namespace Agilent.ECMAPI
{
    //=================================================================
    //! Class corresponding to ECM data structure ECM_GROUP_INFO.
    /** 
      * \see ECM
      */
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.GroupInfo")]
    [System.Runtime.InteropServices.Guid("43499D83-02AD-46bb-B857-6FE2A124E083")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GroupInfo : IGroupInfo,
                             IGroupInfo_api
    {
        // Class version
        internal const uint CLASSVERSION = 1;

        // Protected members
        private ECM m_ecm = null;
        /// <summary>
        /// ID, Name and Description stay null until they are set or loaded.
        /// </summary>
        private string m_id;
        private string m_name;
        private string m_description;
        //
        //! Constructs an instance of GroupInfo. (internal)
        public GroupInfo()
        {
            m_ecm = null;
        }

        //! Initializes an instance of GroupInfo. (internal)
        public GroupInfo(ECM ecm)
        {
            // The ECM reference goes through InitWithECM, which is the same path the ECMInstance
            // setter uses.
            this.InitWithECM(ecm);
        }

        /*====[ IGroupInfo API ]===================================*/

        //! Instantiates an XML document and serializes the GroupInfo into it.
        /** \returns A string containing the XML text for the serialized
          *          GroupInfo. This string is suitable for
          *          serialization (as opposed to SaveToDOM which does not
          *          create an XML document).
          *  @see LoadFromXML
          * \throws \DOMException
          */
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            // A null parent makes the GroupInfo element the document root, which is what
            // LoadFromXML selects.
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        //! Loads a GroupInfo from an XML document.
        /** The data string given is parsed as an XML document.
          * @see SaveToXML
          */
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // Only a root named GroupInfo is read; any other root leaves the fields unchanged.
            XmlNode node = doc.SelectSingleNode("GroupInfo");
            if (node != null)
                LoadFromDOM(node);
            ECMAPILog.LogExit();
        }

        //! Unique identifier for this group (can be used for quick lookups)
        public string ID
        {
            get { return m_id; }
            // The ID is an opaque string. GroupInfos.FindByID matches it with exact,
            // case-sensitive equality.
            set { m_id = value; }
        }
        internal string _ID
        {
            set { m_id = value; }
        }
        public bool CustomSet_ID(string token, string value)
        {//Internal Set
            // A rejected token leaves the ID unchanged and returns false.
            if (!ECM.IsFriend(token)) return false;
            _ID = value;
            return true;
        }

        //! Name for this group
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
            // A rejected token leaves the Name unchanged and returns false.
            if (!ECM.IsFriend(token)) return false;
            _Name = value;
            return true;
        }

        //! Description for this group
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        internal string _Description
        {
            set { m_description = value; }
        }
        public bool CustomSet_Description(string token, string value)
        {//Internal Set
            // A rejected token leaves the Description unchanged and returns false.
            if (!ECM.IsFriend(token)) return false;
            _Description = value;
            return true;
        }

        //! Instance of ECM
        public ECM ECMInstance
        {
            get { return this.m_ecm; }
            // Assignments are routed through InitWithECM, so any later setup added there also
            // applies to this setter.
            set { this.InitWithECM(value); }
        }
        //Version of property for use from interfaces
        public IECM ixECMInstance //usually would be an explicit interface implementation
        {
            get { return this.ECMInstance; }
            // The cast requires an actual ECM instance; other IECM implementations throw
            // InvalidCastException.
            set { this.ECMInstance = (ECM)value; }
        }

        /*====[ internal methods ]============================================*/

        //! Initializes the object with a handle to an ECM object.
        internal void InitWithECM(ECM oECM)
        {
            ECMAPILog.LogEntry();
            m_ecm = oECM;
            ECMAPILog.LogExit();
        }

        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            // Create an XmlNode for this classes elements
            XmlNode topNode = doc.CreateNode(XmlNodeType.Element, "GroupInfo", "");
            // Add our node to the parent node (if specified), else to the document
            if (parentNode == null)
                doc.AppendChild(topNode);
            else
                parentNode.AppendChild(topNode);
            // Add our data to our node
            CMiscUtil.AddChildElement(doc, topNode, "CLASSVERSION", CLASSVERSION.ToString());
            // Child order is CLASSVERSION, ID, Name, Description. Loading matches by name, so the
            // order does not matter on the way back in.
            CMiscUtil.AddChildElement(doc, topNode, "ID", this.ID);
            CMiscUtil.AddChildElement(doc, topNode, "Name", this.Name);
            CMiscUtil.AddChildElement(doc, topNode, "Description", this.Description);
            ECMAPILog.LogExit();
            return true;
        }
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            uint version = 0;
            string tmp;
            // A missing CLASSVERSION throws instead of loading defaults.
            XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
            if (versionNode == null)
                throw new Exception("Expected CLASSVERSION missing");
            tmp = versionNode.InnerText;
            // Non-numeric or negative version text throws FormatException or OverflowException.
            version = Convert.ToUInt32(tmp);
            if (version > CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");
            if (node.HasChildNodes)
            {
                XmlNodeList nList = node.ChildNodes;
                for (int i = 0; i < nList.Count; i++)
                {
                    XmlNode n = nList[i];
                    // Unknown elements are ignored. For repeated elements the last value wins, and
                    // absent elements keep the current value.
                    switch (n.Name)
                    {
                        case "ID":
                            tmp = n.InnerText;
                            this.ID = tmp;
                            break;
                        case "Name":
                            tmp = n.InnerText;
                            this.Name = tmp;
                            break;
                        case "Description":
                            tmp = n.InnerText;
                            this.Description = tmp;
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }
    }
}
