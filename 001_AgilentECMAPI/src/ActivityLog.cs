using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	/// <summary>
	/// COM-visible activity log handle. It holds the owning ECM, the log type and the chunk cursor
	/// that Search moves forward between calls.
	/// </summary>
	[GuidAttribute("7AF81990-60BA-4992-9F1F-AB2CC21C3F00")]
	[ProgIdAttribute("Agilent.ECMAPI.ActivityLog")]
	[ClassInterface(ClassInterfaceType.None)]
	public class ActivityLog : IActivityLog, IActivityLog_api
	{
        internal const uint CLASSVERSION = 1;

        private const int DEFAULT_CHUNK_SIZE = 1000;

        private int m_chunkSize = DEFAULT_CHUNK_SIZE;
        /// <summary>
        /// The value -1 means no chunk has been fetched yet. Search turns it into 1 before the
        /// first chunked call, and ResetNextChunkIndex sets it back to -1.
        /// </summary>
        private int m_nextChunkIndex = -1;

        /// <summary>
        /// This and the next field are passed by ref to the chunked query on every Search, so their
        /// values carry over from one chunk to the next. ResetNextChunkIndex puts them back to -1
        /// and 1.
        /// </summary>
        private int m_metatableNumber = -1; // metaTableNumber
        private int m_lastMetatableNumber = 1; // last metaTableNumber
	    
        private ECM m_ecm;
		private enumActivityLogType m_type;

		// Any associated ECM subclass
		public ECM ECMInstance { get { return m_ecm; } set { m_ecm = value; } }

		//! Returns an enum that indicates the activity log type.
		public enumActivityLogType LogType { get { return m_type; } set { m_type = value; } }

        /// <summary>
        /// A value of zero or less turns chunking off, and Search then fetches all matching entries
        /// in one call. The setter accepts any value.
        /// </summary>
        public int ChunkSize { get { return m_chunkSize; } set { m_chunkSize = value; } }
        public int NextChunkIndex { get { return m_nextChunkIndex; } set { m_nextChunkIndex = value; } }
        #region IActivityLog_api Members
        // Any associated ECM subclass
        public IECM ixECMInstance { get { return ECMInstance; } set { ECMInstance = (ECM)value; } }

        /// <summary>
        /// COM entry point. It forwards to Search, so each call also moves the chunk cursor
        /// forward.
        /// </summary>
        public IActivityLogEntries ixSearch(string objectID, string fromDatetime, string toDatetime, string user, string description, string reason, bool files, bool folders, bool system, bool scheduler, bool instrument) { return Search(objectID, fromDatetime, toDatetime, user, description, reason, files, folders, system, scheduler, instrument); }

        #endregion

        //! Constructs a new instance of the ActivityLog class without an ECM object.
        public ActivityLog() { ECMAPILog.LogEntry(); m_ecm = null; m_type = enumActivityLogType.AuditTrail; ECMAPILog.LogExit(); }
        //! Constructs a new instance of the ActivityLog class using a specified ecm object and activity log type.
        public ActivityLog(ECM ecm, enumActivityLogType activityLogType) { ECMAPILog.LogEntry(); m_ecm = ecm; m_type = activityLogType; ECMAPILog.LogExit(); }

        //! Insert a new entry into the activity log.
		public void AddEntry(string description, string reason, enumLogActivityType logActivityType, string computerName, string application, string objectID, enumLogObjectType logObjectType) { ECMAPILog.LogEntry(); ValidateECM(); m_ecm.internalAddActivityLogEntry( description, reason, logActivityType, computerName, application, objectID, logObjectType, LogType ); ECMAPILog.LogExit(); }
        //! Search for entries in the activity log based on various search parameters. All search parameters are optional and are evaluated using AND.
        //& files, folders, system, scheduler, instrument are boolean flags that specify what entries should be displayed depending on their source
        public ActivityLogEntries Search(string objectID, string fromDatetime, string toDatetime, string user, string description, string reason, bool files, bool folders, bool system, bool scheduler, bool instrument) { ECMAPILog.LogEntry(); ValidateECM(); ActivityLogEntries tmp = new ActivityLogEntries(m_ecm); if (m_chunkSize > 0) { if (m_nextChunkIndex == -1) { m_nextChunkIndex = 1; } int tmpLogIndex = 0; m_ecm.internalGetActivityLogEntriesChunk(objectID, fromDatetime, toDatetime, user, description, reason, files, folders, system, scheduler, instrument, this, ref tmp, m_nextChunkIndex, m_chunkSize, ref tmpLogIndex, ref m_metatableNumber, ref m_lastMetatableNumber); m_nextChunkIndex = tmpLogIndex; } else { m_ecm.internalGetActivityLogEntries(objectID, fromDatetime, toDatetime, user, description, reason, files, folders, system, scheduler, instrument, this, ref tmp); } ECMAPILog.LogExit(); return tmp; }

        #region SaveToXML/LoadFromXML
        //! Returns the xml representation of the ActivityLog object.
		public string SaveToXML()
		{
            // The element is appended at the document root because the parent node passed is null.
            ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			SaveToDOM(doc, null);
            ECMAPILog.LogExit();
			return doc.InnerXml;
		}

		//! Load the ActivityLog object from the specified xml string.
		public void LoadFromXML(string data)
		{
            ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			// With no resolver set, external entities and DTDs in the input are not fetched during
			// parsing.
			doc.XmlResolver = null;
			doc.LoadXml(data);
			// The path is relative to the document node, so only a root element named ActivityLog
			// is found. Any other root leaves this object unchanged and raises no error.
			XmlNode node = doc.SelectSingleNode("ActivityLog");
			if (node != null) LoadFromDOM(node);
            ECMAPILog.LogExit();
		}
        #endregion SaveToXML/LoadFromXML

        //!Convert log object string to enum values
		public enumLogObjectType StringToLogObjectType(string sVal)
		{
            ECMAPILog.LogEntry();
            // Matching ignores case and surrounding whitespace, so " File " gives File. Any other
            // text gives None. A null argument throws before the switch is reached.
            switch (sVal.ToLower().Trim())
			{
                case "file": ECMAPILog.LogExit(); return enumLogObjectType.File;
				case "folder": ECMAPILog.LogExit(); return enumLogObjectType.Folder;
                default: ECMAPILog.LogExit(); return enumLogObjectType.None;
			}
		}

        /// <summary>
        /// Resets the chunk position so that the next search returns the first chunk
        /// </summary>
        public void ResetNextChunkIndex()
        {
            // All three cursor fields must be reset together. Resetting only the index would leave
            // the metatable numbers from the earlier search in place for the next chunked query.
            m_nextChunkIndex = -1;
            m_metatableNumber = -1;
            m_lastMetatableNumber = 1;
        }

        #region Internal methods

        //! Internal method to save the ActivityLog object to its DOM representation.
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
            // The element is appended either to the document root or to a caller's node. This lets
            // the same routine write a standalone document or a nested fragment.
            ECMAPILog.LogEntry();
            XmlNode ECM_node = doc.CreateNode(XmlNodeType.Element, "ActivityLog", "");
            if (parentNode == null)
            {
                doc.AppendChild(ECM_node);
            }
            else
            {
                parentNode.AppendChild(ECM_node);
            }

			// Version
			CMiscUtil.AddChildElement(doc, ECM_node, "CLASSVERSION", ActivityLog.CLASSVERSION.ToString());
			// Activity log type
			CMiscUtil.AddChildElement(doc, ECM_node, "Type", ((int)this.LogType).ToString());

            ECMAPILog.LogExit();
			return true;
		}

		//! Internal method to load the ActivityLog object from its DOM representation.
		internal bool LoadFromDOM(XmlNode node)
		{
            ECMAPILog.LogEntry();
            // A missing CLASSVERSION element throws. A version newer than 1 is rejected, while
            // older or equal versions are accepted.
            uint version = 0;
			// CLASSVERSION
			XmlNode tmpNode = node.SelectSingleNode("CLASSVERSION");
			if (tmpNode == null)
				ECMException.Throw(ECMErrorCode.CLASSVERSIONMissing);
			string data = tmpNode.InnerText;
			// Text that is not a number, or is negative, throws from Convert instead of returning
			// an ECM error code.
			version = Convert.ToUInt32(data);
			if (version > CLASSVERSION)
                ECMException.Throw(ECMErrorCode.UnsupportedVersion);

			// The CLASSVERSION child also passes through this loop, but no case handles it, so it
			// is ignored.
			if (node.HasChildNodes)
			{
				XmlNodeList l = node.ChildNodes;
				XmlNode curNode; 
				for (int i=0; i<l.Count; i++)
				{
					curNode = l[i];
					switch (curNode.Name)
					{
						case "Type": 
							// An empty Type element keeps the current LogType. A number outside
							// the enum is cast without any check.
							data = curNode.InnerText.ToLower(); 
			                if ( data.Length > 0)
					            LogType = (enumActivityLogType) Convert.ToInt32(data);
							break;
					}
				}
			}
            
			ECMAPILog.LogExit();
			return true;
		}

		/// <summary>
		/// Every operation that calls into the ECM runs this first, so a missing ECM shows up as
		/// ECMNotSet rather than a null dereference.
		/// </summary>
		internal void ValidateECM() { ECMAPILog.LogEntry(); if ( ECMInstance == null) ECMException.Throw(ECMErrorCode.ECMNotSet); ECMAPILog.LogExit(); }
        #endregion Internal methods
    }

}
