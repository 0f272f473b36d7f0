using System;
using System.Xml;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Litigation Hold data object
    /// </summary>
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.LitigationHold")]
    [System.Runtime.InteropServices.Guid("58523288-A2B9-4485-ABB1-DB140D2D25D6")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class LitigationHold : ILitigationHold,
                                  ILitigationHold_api
    {
        // Class version
        internal const uint CLASSVERSION = 1;

        public LitigationHold()
        {
            ECMAPILog.LogEntry();
            m_ecm = null;
            // The string fields start as empty strings, not null, and the ID starts at 0. A
            // freshly built hold therefore serializes with empty elements and ID "0".
            m_id = 0;
            m_name = "";
            m_reason = "";
            m_initiator = "";
            m_creationTime = "";
            ECMAPILog.LogExit();
        }
        public LitigationHold(ECM ecm)
        {
            ECMAPILog.LogEntry();
            // Same defaults as the parameterless constructor, with the ECM reference stored.
            m_ecm = ecm;
            m_id = 0;
            m_name = "";
            m_reason = "";
            m_initiator = "";
            m_creationTime = "";
            ECMAPILog.LogExit();
        }

        /*====[ ILitigationHold API ]===================================*/

        //! Instantiates an XML document and serializes the LitigationHold into it.
        /** \returns A string containing the XML text for the serialized
          *          LitigationHold. This string is suitable for
          *          serialization (as opposed to SaveToDOM which does not
          *          create an XML document).
          *  @see LoadFromXML
          * \throws \DOMException
          */
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            // A null parent makes the LitigationHold element the document root, which is the
            // element LoadFromXML selects.
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        //! Loads a LitigationHold from an XML document.
        /** The data string given is parsed as an XML document.
          * @see SaveToXML
          */
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // Only a root named LitigationHold is read; any other root leaves the fields
            // unchanged.
            XmlNode node = doc.SelectSingleNode("LitigationHold");
            if (node != null)
                LoadFromDOM(node);
            ECMAPILog.LogExit();
        }


        //! Instance of ECM
        public ECM ECMInstance
        {
            get { return this.m_ecm; }
            set { this.m_ecm = value; }
        }
        //Version of property for use from interfaces
        public IECM ixECMInstance //usually would be an explicit interface implementation
        {
            get { return this.ECMInstance; }
            // The cast requires an actual ECM instance; null passes through unchanged.
            set { this.ECMInstance = (ECM)value; }
        }
        //! ID of this item
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        //! Name of this item
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        //! Reason for this item
        public string Reason
        {
            get { return m_reason; }
            set { m_reason = value; }
        }

        //! Person or entity who initiated the hold
        public string Initiator
        {
            get { return m_initiator; }
            set { m_initiator = value; }
        }

        //! Date item was created
        public string CreationTime
        {
            get { return m_creationTime; }
            set { m_creationTime = value; }
        }

        // our member data

        private ECM m_ecm;
        private int m_id;
        private string m_name;
        private string m_reason;
        private string m_initiator;
        /// <summary>
        /// CreationTime is kept as a plain string and is never parsed here, so any format
        /// round-trips unchanged.
        /// </summary>
        private string m_creationTime;

        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            // Create an XmlNode for this classes elements
            XmlNode topNode = doc.CreateNode(XmlNodeType.Element, "LitigationHold", "");
            // Add our node to the parent node (if specified), else to the document
            if (parentNode == null)
                doc.AppendChild(topNode);
            else
                parentNode.AppendChild(topNode);
            // Add our data to our node
            CMiscUtil.AddChildElement(doc, topNode, "CLASSVERSION", CLASSVERSION.ToString());
            // ID is written in the current culture's integer format. For example, 42 is written as
            // "42" and -5 as "-5".
            CMiscUtil.AddChildElement(doc, topNode, "ID", ID.ToString());
            CMiscUtil.AddChildElement(doc, topNode, "Name", Name);
            CMiscUtil.AddChildElement(doc, topNode, "Reason", Reason);
            CMiscUtil.AddChildElement(doc, topNode, "Initiator", Initiator);
            CMiscUtil.AddChildElement(doc, topNode, "CreationTime", CreationTime);
            ECMAPILog.LogExit();
            return true;
        }
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            uint version = 0;
            string tmp;
            XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
            if (versionNode == null)
                throw new Exception("Expected CLASSVERSION missing");
            tmp = versionNode.InnerText;
            // Non-numeric or negative version text throws before any field is read.
            version = Convert.ToUInt32(tmp);
            if (version > CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");
            if (node.HasChildNodes)
            {
                XmlNodeList nList = node.ChildNodes;
                for (int i = 0; i < nList.Count; i++)
                {
                    XmlNode n = nList[i];
                    // Unknown elements are ignored, and absent ones keep their current values,
                    // which are the constructor defaults for a new object.
                    switch (n.Name)
                    {
                        case "ID":
                            tmp = n.InnerText;
                            // An empty ID element keeps the current ID (0 on a new object).
                            // Non-numeric text, or a value outside the int range, throws from
                            // Convert.ToInt32.
                            if (tmp.Length > 0)
                            {
                                m_id = System.Convert.ToInt32(tmp);
                            }
                            break;
                        case "Name":
                            tmp = n.InnerText;
                            this.Name = tmp;
                            break;
                        case "Reason":
                            tmp = n.InnerText;
                            this.Reason = tmp;
                            break;
                        case "Initiator":
                            tmp = n.InnerText;
                            this.Initiator = tmp;
                            break;
                        case "CreationTime":
                            tmp = n.InnerText;
                            this.CreationTime = tmp;
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }
    }
}
