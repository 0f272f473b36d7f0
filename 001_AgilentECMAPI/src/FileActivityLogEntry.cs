/*
 * Holds one activity log record as read-only public properties, which are filled through three
 * routes: the internal underscore setters used by LoadFromDOM, the public CustomSet_ methods that
 * write only when ECM.IsFriend accepts the token, and the constructors, which set the ECM
 * reference and reset both enum fields to None. SaveToXML and SaveToDOM write a
 * FileActivityLogEntry element holding a CLASSVERSION child followed by one child per field, with
 * enums stored as integer text. LoadFromXML and LoadFromDOM read that same shape back, checking
 * the version before reading the fields.
 */
using System;
using System.Xml;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Class which encapsulates a log entry in the ECMAPI inside ECM.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("92E3F6E9-A0CD-4470-B0A3-CEC5EBA4E94F"),
    System.Runtime.InteropServices.ProgIdAttribute("Agilent.ECMAPI.FileActivityLogEntry"),
    System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class FileActivityLogEntry : IFileActivityLogEntry, IFileActivityLogEntry_api
    {
        //property logic
        public IECM ixECMInstance { get { return ECMInstance; } set { ECMInstance = (ECM)value; } }
        

        /// <summary>
        /// Written into every saved element; LoadFromDOM rejects any stored version greater than
        /// this value, so raising it makes newly saved data unreadable to code that still carries
        /// the lower value.
        /// </summary>
        internal const uint CLASSVERSION = 1;

        /// <summary>
        /// Not used by save, load or the CustomSet_ methods; it is only stored by the constructors
        /// and exposed through ECMInstance and ixECMInstance.
        /// </summary>
        private ECM m_ecm;
        /// <summary>
        /// Kept as a plain string and copied verbatim to and from XML with no date parsing or
        /// format check.
        /// </summary>
        private string m_dateTime;
        private string m_user;
        private string m_description;
        private string m_reason;
        /// <summary>
        /// Both constructors reset this and m_logObjectType to None, so a fresh object always has
        /// these before any load or set.
        /// </summary>
        private enumLogActivityType m_LogActivityType;
        private enumLogObjectType m_logObjectType;
        private string m_computerName;
        private string m_application;
        private string m_objectID;

        /// <summary>
        /// The Document Manager object associated with this object. This must be set
        /// for any ECM operations to be performed.
        /// </summary>
        public ECM ECMInstance { get { return m_ecm; } set { m_ecm = value; } }
        /// <summary>
        /// Returns the date/time this log entry was recorded.
        /// </summary>
        public string DateTime { get { return m_dateTime; } }
        /// <summary>
        /// Logged in ECM User
        /// </summary>
        public string User { get { return m_user; } }
        /// <summary>
        /// Provides more details about the log entry
        /// </summary>
        public string Description { get { return m_description; } }
        /// <summary>
        /// Reason for the activity (when applicable)
        /// </summary>
        public string Reason { get { return m_reason; } }
        /// <summary>
        /// Activity type - one of the enumLogActivityType enumeration values.
        /// </summary>
        public enumLogActivityType LogActivityType { get { return m_LogActivityType; } }
        /// <summary>
        /// Object type - one of the enumLogObjectType enumeration values.
        /// </summary>
        public enumLogObjectType LogObjectType { get { return m_logObjectType; } }
        /// <summary>
        /// Computer name where the activity occured.
        /// </summary>
        public string ComputerName { get { return m_computerName; } }
        /// <summary>
        /// The application which tried to use ECMAPI 
        /// </summary>
        public string Application { get { return m_application; } }
        /// <summary>
        /// The ID of the object involved in this activity.
        /// </summary>
        public string ObjectID { get { return m_objectID; } }

        /// <summary>
        /// Saves this object to an XML string.
        /// </summary>
        public string SaveToXML()
        {
            // SaveToDOM is passed a null parent, so the entry element becomes the document root
            // and InnerXml is the whole XML with FileActivityLogEntry at the top.
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        /// <summary>
        /// Loads this object from an XML string.
        /// </summary>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // input.
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // This path matches only a root element named exactly FileActivityLogEntry; any other
            // root leaves the object unchanged and raises no error, while malformed XML makes
            // LoadXml throw.
            XmlNode node = doc.SelectSingleNode("FileActivityLogEntry");
            if (node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }


        /// <summary>
        /// Assembly-only write access used by LoadFromDOM, so the public properties can stay
        /// read-only.
        /// </summary>
        internal string _DateTime { set { m_dateTime = value; } }
        internal string _User { set { m_user = value; } }
        internal string _Description { set { m_description = value; } }
        internal string _Reason { set { m_reason = value; } }
        internal enumLogActivityType _LogActivityType { set { m_LogActivityType = value; } }
        internal enumLogObjectType _LogObjectType { set { m_logObjectType = value; } }
        internal string _ComputerName { set { m_computerName = value; } }
        internal string _Application { set { m_application = value; } }
        internal string _ObjectID { set { m_objectID = value; } }


        //==================================================================
        //
        //  Friend methods exposed for member vars
        //
        //==================================================================
        //no get method because property has it
        public bool CustomSet_DateTime(string token, string value)
        {
            // Each CustomSet_ method follows this pattern: on a refused token it returns false and
            // leaves the field as it was; on an accepted token it stores the value and returns
            // true.
            if (ECM.IsFriend(token))
                m_dateTime = value;
            else
                return false;
            return true;
        }
        //no get method because property has it
        public bool CustomSet_User(string token, string value)
        {
            if (ECM.IsFriend(token))
                m_user = value;
            else
                return false;
            return true;
        }
        //no get method because property has it
        public bool CustomSet_Description(string token, string value)
        {
            if (ECM.IsFriend(token))
                m_description = value;
            else
                return false;
            return true;
        }
        //no get method because property has it
        public bool CustomSet_Reason(string token, string value)
        {
            if (ECM.IsFriend(token))
                m_reason = value;
            else
                return false;
            return true;
        }
        //no get method because property has it
        public bool CustomSet_LogActivityType(string token, enumLogActivityType value)
        {
            if (ECM.IsFriend(token))
                m_LogActivityType = value;
            else
                return false;
            return true;
        }
        //no get method because property has it
        public bool CustomSet_LogObjectType(string token, enumLogObjectType value)
        {
            if (ECM.IsFriend(token))
                m_logObjectType = value;
            else
                return false;
            return true;
        }
        //no get method because property has it
        public bool CustomSet_ComputerName(string token, string value)
        {
            if (ECM.IsFriend(token))
                m_computerName = value;
            else
                return false;
            return true;
        }
        //no get method because property has it
        public bool CustomSet_Application(string token, string value)
        {
            if (ECM.IsFriend(token))
                m_application = value;
            else
                return false;
            return true;
        }
        //no get method because property has it
        public bool CustomSet_ObjectID(string token, string value)
        {
            if (ECM.IsFriend(token))
                m_objectID = value;
            else
                return false;
            return true;
        }


        //==================================================================
        //  ctor
        //==================================================================
        /// <summary>
        /// Constructor.
        /// </summary>
        public FileActivityLogEntry()
        {
            // Leaves the ECM reference null and every string field null until loaded or set.
            ECMAPILog.LogEntry();
            m_ecm = null;
            m_LogActivityType = enumLogActivityType.None;
            m_logObjectType = enumLogObjectType.None;
            ECMAPILog.LogExit();
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public FileActivityLogEntry(ECM ecm)
        {
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            m_LogActivityType = enumLogActivityType.None;
            m_logObjectType = enumLogObjectType.None;
            ECMAPILog.LogExit();
        }

        //==================================================================
        //  public methods
        //==================================================================

        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            // An empty namespace URI keeps the element unqualified, so LoadFromDOM's plain-name
            // lookups can find it.
            System.Xml.XmlNode node = doc.CreateNode(System.Xml.XmlNodeType.Element, "FileActivityLogEntry", "");
            // With a null parent the element becomes the document root; an XmlDocument allows only
            // one root element, so a second call on the same document with a null parent throws.
            if (parentNode == null)
                doc.AppendChild(node);
            else
                parentNode.AppendChild(node);

            // The version is written as the text "1" so LoadFromDOM can verify it before trusting
            // the remaining children.
            CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());
            CMiscUtil.AddChildElement(doc, node, "DateTime",  DateTime);
            CMiscUtil.AddChildElement(doc, node, "User", User);
            CMiscUtil.AddChildElement(doc, node, "Description", Description);
            CMiscUtil.AddChildElement(doc, node, "Reason", Reason);
            // The enum is cast to its underlying integer, so an activity type whose value is 3 is
            // written as "3" and read back by Convert.ToInt32 in LoadFromDOM.
            CMiscUtil.AddChildElement(doc, node, "LogActivityType", ((int)LogActivityType).ToString());
            CMiscUtil.AddChildElement(doc, node, "LogObjectType", ((int)LogObjectType).ToString());
            CMiscUtil.AddChildElement(doc, node, "ComputerName", ComputerName);
            CMiscUtil.AddChildElement(doc, node, "Application", Application);
            CMiscUtil.AddChildElement(doc, node, "ObjectID", ObjectID);
            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Reads an element written by SaveToDOM into this object, returning true or throwing; it
        /// is called by LoadFromXML and may also be called directly with an element taken from a
        /// larger document.
        /// </summary>
        internal bool LoadFromDOM(System.Xml.XmlNode node)
        {
            ECMAPILog.LogEntry();
            uint classVersion = 0;
            string szValue = "";
            // A missing CLASSVERSION throws; non-numeric text throws a FormatException and a
            // negative number throws an OverflowException from Convert.ToUInt32; "0" and "1" pass,
            // while "2" throws.
            System.Xml.XmlNode verNode = node.SelectSingleNode("CLASSVERSION");
            if (verNode == null)
                throw new Exception("Expected CLASSVERSION missing");
            szValue = verNode.InnerText;
            classVersion = System.Convert.ToUInt32(szValue);
            if (classVersion > CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");

            // Children are matched by exact, case-sensitive name; unknown names, including
            // CLASSVERSION, fall through the switch, and if a name repeats, the last occurrence
            // wins.
            if (node.HasChildNodes)
            {
                // Fields whose element is absent keep their earlier values, so loading into an
                // object that already holds data can leave old and new values mixed.
                XmlNodeList nodeList = node.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlNode oChildNode = nodeList[i];
                    switch (oChildNode.Name)
                    {
                        case "DateTime":
                            // An empty element has an InnerText of "", so a field saved as empty
                            // reads back as an empty string rather than null.
                            szValue = oChildNode.InnerText;
                            _DateTime = szValue;
                            break;
                        case "User":
                            szValue = oChildNode.InnerText;
                            _User = szValue;
                            break;
                        case "Description":
                            szValue = oChildNode.InnerText;
                            _Description = szValue;
                            break;
                        case "Reason":
                            szValue = oChildNode.InnerText;
                            _Reason = szValue;
                            break;
                        case "LogActivityType":
                            szValue = oChildNode.InnerText;
                            // Empty text is skipped and the earlier value is kept (None on a fresh
                            // object); non-numeric text makes Convert.ToInt32 throw, and an
                            // integer with no matching enum member is still cast and stored.
                            if (szValue.Length > 0)
                                _LogActivityType = (enumLogActivityType)(System.Convert.ToInt32(szValue));
                            break;
                        case "LogObjectType":
                            szValue = oChildNode.InnerText;
                            if (szValue.Length > 0)
                                _LogObjectType = (enumLogObjectType)(System.Convert.ToInt32(szValue));
                            break;
                        case "ComputerName":
                            szValue = oChildNode.InnerText;
                            _ComputerName = szValue;
                            break;
                        case "Application":
                            szValue = oChildNode.InnerText;
                            _Application = szValue;
                            break;
                        case "ObjectID":
                            szValue = oChildNode.InnerText;
                            _ObjectID = szValue;
                            break;
                    }//switch
                }//for
            }//if has children
            ECMAPILog.LogExit();
            // Every path that does not throw ends here, so the result is always true.
            return true;
        }



    }

}
