using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// COM-visible activity log record. Its public properties are read-only. Internal setters, and
    /// the token-checked CustomSet methods, are the only ways to change its fields.
    /// </summary>
    [GuidAttribute("D7908614-45E1-4f5d-9095-42F0ED59ABBC")]
    [ProgIdAttribute("Agilent.ECMAPI.ActivityLogEntry")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ActivityLogEntry : IActivityLogEntry, IActivityLogEntry_api
    {
        internal const uint CLASSVERSION = 1;

        private ECM m_ecm;

        // Any associated ECM subclass
        public ECM ECMInstance { get { return m_ecm; } set { m_ecm = value; } }

        //! Returns a string that is the date and time the activity occurred.
        public string DateTime { get { return m_dateTime; } }
        //! Returns a string that is the user name of the login entry.
        public string User { get { return m_user; } }
        //! Returns a string that is the description of the log entry.
        public string Description { get { return m_description; } }
        //! Returns a string that is the reason of the log entry.
        public string Reason { get { return m_reason; } }
        //! Returns an enum from ecmLogActivityType that indicates the kind of activity that the log entry describes.
        public enumLogActivityType LogActivityType { get { return m_LogActivityType; } }
        //! Returns an enum from ecmLogObjectType that indicates the kind of activity object that the log entry describes.
        public enumLogObjectType LogObjectType { get { return m_logObjectType; } }
        //! Returns a string that is the computer name.
        public string ComputerName { get { return m_computerName; } }
        //! Returns a string that is the application name.
        public string Application { get { return m_application; } }
        //! Returns a string that is the id of the file or folder that is the target of the activity that the log entry describes.
        public string ObjectID { get { return m_objectID; } }

        /// <summary>
        /// These write-only setters let loading code inside the assembly fill the fields without
        /// making them writable through the public API.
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

        /// <summary>
        /// Each CustomSet method returns false and changes nothing unless ECM.IsFriend accepts the
        /// token. That check gates every field change made from outside the assembly.
        /// </summary>
        public bool CustomSet_DateTime(string token, string value) { if (!ECM.IsFriend(token)) return false; _DateTime = value; return true; }
        public bool CustomSet_User(string token, string value) { if (!ECM.IsFriend(token)) return false; m_user = value; return true; }
        public bool CustomSet_Description(string token, string value) { if (!ECM.IsFriend(token)) return false; m_description = value; return true; }
        public bool CustomSet_Reason(string token, string value) { if (!ECM.IsFriend(token)) return false; m_reason = value; return true; }
        public bool CustomSet_LogActivityType(string token, enumLogActivityType value) { if (!ECM.IsFriend(token)) return false; m_LogActivityType = value; return true; }
        public bool CustomSet_LogObjectType(string token, enumLogObjectType value) { if (!ECM.IsFriend(token)) return false; m_logObjectType = value; return true; }
        public bool CustomSet_ComputerName(string token, string value) { if (!ECM.IsFriend(token)) return false; m_computerName = value; return true; }
        public bool CustomSet_Application(string token, string value) { if (!ECM.IsFriend(token)) return false; m_application = value; return true; }
        public bool CustomSet_ObjectID(string token, string value) { if (!ECM.IsFriend(token)) return false; m_objectID = value; return true; }

        #region IActivityLogEntry_api Members
        // Any associated ECM subclass
        public IECM ixECMInstance { get { return ECMInstance; } set { ECMInstance = (ECM)value; } }

       
        #endregion

        private string m_dateTime;
        private string m_user;
        private string m_description;
        private string m_reason;
        private enumLogActivityType m_LogActivityType;
        private enumLogObjectType m_logObjectType;
        private string m_computerName;
        private string m_application;
        private string m_objectID;

        /// <summary>
        /// The enum fields start at None. String fields start as null, and a null DateTime and
        /// similar values are what SaveToDOM then writes.
        /// </summary>
        public ActivityLogEntry() { ECMAPILog.LogEntry(); m_ecm = null; m_LogActivityType = enumLogActivityType.None; m_logObjectType = enumLogObjectType.None; ECMAPILog.LogExit(); }
        public ActivityLogEntry(ECM ecm) { ECMAPILog.LogEntry(); m_ecm = ecm; m_LogActivityType = enumLogActivityType.None; m_logObjectType = enumLogObjectType.None; ECMAPILog.LogExit(); }

        #region SaveToXML/LoadFromXML

        //! Returns the xml representation of the ActivityLogEntry object.
		public string SaveToXML()
		{
            ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			SaveToDOM(doc, null);
            ECMAPILog.LogExit();
			return doc.InnerXml;
		}

		//! Load the ActivityLogEntry object from the specified xml string.
		public void LoadFromXML(string data)
		{
            ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(data);
			// Only a root element named ActivityLogEntry is read. Any other root leaves the fields
			// as they were.
			XmlNode node = doc.SelectSingleNode("ActivityLogEntry");
			if (node != null) LoadFromDOM(node);
            ECMAPILog.LogExit();
		}
        #endregion SaveToXML/LoadFromXML

        #region Internal methods

        //! Internal method to save the ActivityLogEntry object to its DOM representation.
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
            ECMAPILog.LogEntry();
            XmlNode ECM_node = doc.CreateNode(XmlNodeType.Element, "ActivityLogEntry", "");
            if (parentNode == null)
            {
                doc.AppendChild(ECM_node);
            }
            else
            {
                parentNode.AppendChild(ECM_node);
            }

			// Version
			CMiscUtil.AddChildElement( doc, ECM_node, "CLASSVERSION", ActivityLogEntry.CLASSVERSION.ToString() );
			// DateTime
			CMiscUtil.AddChildElement( doc, ECM_node, "DateTime", this.DateTime);
			// User
			CMiscUtil.AddChildElement( doc, ECM_node, "User", this.User);
			// Description
			CMiscUtil.AddChildElement( doc, ECM_node, "Description", this.Description);
			// Reason
			CMiscUtil.AddChildElement( doc, ECM_node, "Reason", this.Reason);
			// LogActivityType
			CMiscUtil.AddChildElement( doc, ECM_node, "LogActivityType", ((int)this.LogActivityType).ToString());
			// LogObjectType
			CMiscUtil.AddChildElement( doc, ECM_node, "LogObjectType", ((int)this.LogObjectType).ToString());
			// ComputerName
			CMiscUtil.AddChildElement( doc, ECM_node, "ComputerName", this.ComputerName);
			// Application
			CMiscUtil.AddChildElement( doc, ECM_node, "Application", this.Application);
			// ObjectID
			CMiscUtil.AddChildElement( doc, ECM_node, "ObjectID", this.ObjectID);

			ECMAPILog.LogExit();
			return true;
		}

		//! Internal method to load the ActivityLogEntry object from its DOM representation.
		internal bool LoadFromDOM(XmlNode node)
		{
            
            ECMAPILog.LogEntry();
		
			uint version = 0;
			// CLASSVERSION
			XmlNode tmpNode = node.SelectSingleNode("CLASSVERSION");
			if ( tmpNode == null) ECMException.Throw(ECMErrorCode.CLASSVERSIONMissing);
			string data = tmpNode.InnerText;
			version = Convert.ToUInt32(data);
			// Versions newer than 1 are rejected before any field is read.
			if ( version > CLASSVERSION) ECMException.Throw(ECMErrorCode.UnsupportedVersion);

			if ( node.HasChildNodes ) 
			{
				XmlNodeList l = node.ChildNodes;
				XmlNode curNode; 
				for (int i=0; i<l.Count; i++)
				{
					curNode = l[i];
					// Element names must match exactly, including case. Unknown elements are
					// skipped, and fields without an element keep their current values.
					switch ( curNode.Name )
					{
						case "DateTime": data = curNode.InnerText; _DateTime = data; break;
						case "User": data = curNode.InnerText; _User = data; break;
						case "Description": data = curNode.InnerText; _Description = data; break;
						case "Reason": data = curNode.InnerText; _Reason = data; break;
						case "LogActivityType": data = curNode.InnerText;
							// An empty element keeps the current enum value instead of throwing
							// inside Convert. A number not defined in the enum is stored
							// unchecked.
							if ( data.Length > 0)
    						_LogActivityType = (enumLogActivityType) Convert.ToInt32(data); break;
						case "LogObjectType": data = curNode.InnerText;
							if ( data.Length > 0)
    						_LogObjectType = (enumLogObjectType) Convert.ToInt32(data); break;
						case "ComputerName": data = curNode.InnerText; _ComputerName = data; break;
						case "Application": data = curNode.InnerText; _Application = data; break;
						case "ObjectID": data = curNode.InnerText; _ObjectID = data; break;
					}
				}
			}
            ECMAPILog.LogExit();
            return true;
        }
        #endregion Internal methods
    }
}
