/*
 * Keeps activity log entries in a CollectionBase list, shows them to COM callers through the ix
 * members, and converts the whole list to and from XML. SaveToXML builds a new document whose
 * ActivityLogEntries root holds a CLASSVERSION element and then one element per entry, which each
 * entry writes itself. LoadFromXML parses the string without resolving external resources and
 * passes the root to LoadFromDOM, which checks the version and appends every ActivityLogEntry
 * child. Entries loaded this way get this collection's ECM reference.
 */
using System;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Agilent.ECMAPI
{
	[GuidAttribute("13E37335-58EF-4652-BAC7-8561BE329DE1")]
	[ProgIdAttribute("Agilent.ECMAPI.ActivityLogEntries")]
	[ClassInterface(ClassInterfaceType.None)]
	public class ActivityLogEntries : CollectionBase, IActivityLogEntries, IActivityLogEntries_api
	{
        internal const uint CLASSVERSION = 1;
	    
        private ECM m_ecm;

		// Any associated ECM subclass
		public ECM ECMInstance { get { return m_ecm; } set { m_ecm = value; } }
        
        #region IActivityLogEntries_api Members
        // Any associated ECM subclass
        public IECM ixECMInstance { get { return ECMInstance; } set { ECMInstance = (ECM)value; } }
        
        public int ixCount { get { return Count; } }
        /// <summary>
        /// The explicit cast means any IActivityLogEntry that is not an ActivityLogEntry throws
        /// InvalidCastException instead of being added.
        /// </summary>
        public void ixAdd(IActivityLogEntry item) { Add((ActivityLogEntry)item); }
        public void ixRemove(IActivityLogEntry item) { Remove((ActivityLogEntry)item); }
        public IActivityLogEntry ixItem(int index) { return this[index]; }
        #endregion
 
		public ActivityLogEntries() { ECMAPILog.LogEntry(); m_ecm = null; ECMAPILog.LogExit(); }
        public ActivityLogEntries(ECM ecm) { ECMAPILog.LogEntry(); m_ecm = ecm; ECMAPILog.LogExit(); }

        /// <summary>
        /// Nothing checks for duplicates, so the same entry can be added more than once.
        /// </summary>
        public void Add(ActivityLogEntry item) { List.Add( item ); }
        public void Remove(ActivityLogEntry item) { List.Remove( item ); }

		/// <summary>
		/// The getter casts the stored object back to ActivityLogEntry, and the setter replaces the
		/// item at that index in place.
		/// </summary>
		public ActivityLogEntry this[int index] { get { return (ActivityLogEntry)List[index]; } set { List[index] = value; } }

        #region SaveToXML/LoadFromXML
		//! Returns the xml representation of the ActivityLogEntries object.
		public string SaveToXML()
		{
            ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			// Passing a null parent makes the new ActivityLogEntries element the document root.
			SaveToDOM(doc, null);
            ECMAPILog.LogExit();
			return doc.InnerXml;
		}

		//! Load the ActivityLogEntries object from the specified xml string.
		public void LoadFromXML(string data)
		{
            ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(data);
			// If the root is not named ActivityLogEntries, nothing is loaded and no error is
			// raised.
			XmlNode node = doc.SelectSingleNode("ActivityLogEntries");
			if (node != null) LoadFromDOM(node);
            ECMAPILog.LogExit();
		}
        #endregion SaveToXML/LoadFromXML

        #region Internal methods
        
        //! Internal method to save the ActivityLogEntries object to its DOM representation.
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
            ECMAPILog.LogEntry();
            XmlNode ECM_node = doc.CreateNode(XmlNodeType.Element, "ActivityLogEntries", "");
            if (parentNode == null)
            {
                doc.AppendChild(ECM_node);
            }
            else
            {
                parentNode.AppendChild(ECM_node);
            }

			// Version
			CMiscUtil.AddChildElement(doc, ECM_node, "CLASSVERSION", ActivityLogEntries.CLASSVERSION.ToString());

            // Each entry appends its own ActivityLogEntry element under this node, in list order.
            foreach (ActivityLogEntry item in List) item.SaveToDOM(doc, ECM_node);

            ECMAPILog.LogExit();
			return true;
		}

		//! Internal method to load the ActivityLogEntries object from its DOM representation.
		internal bool LoadFromDOM(XmlNode node)
		{
            ECMAPILog.LogEntry();
			uint version = 0;
			// CLASSVERSION
			XmlNode tmpNode = node.SelectSingleNode("CLASSVERSION");
			// A missing CLASSVERSION throws, and Convert.ToUInt32 throws on text that is not a
			// number. Versions 0 and 1 are accepted, and anything above 1 is rejected.
			if (tmpNode == null) ECMException.Throw(ECMErrorCode.CLASSVERSIONMissing);
			string data = tmpNode.InnerText;
			version = Convert.ToUInt32(data);
			if (version > CLASSVERSION) ECMException.Throw(ECMErrorCode.UnsupportedVersion);

			if (node.HasChildNodes)
			{
				XmlNodeList l = node.ChildNodes;
				XmlNode curNode; 
				for (int i=0; i<l.Count; i++)
				{
					curNode = l[i];
					// Only ActivityLogEntry children are read, so CLASSVERSION and unknown
					// elements are skipped.
					switch (curNode.Name)
					{
						// Entries are appended to the current list, so any entries already present
						// are kept.
						case "ActivityLogEntry": ActivityLogEntry entry = new ActivityLogEntry(m_ecm); entry.LoadFromDOM(curNode); Add(entry); break;
					}
				}
			}
			ECMAPILog.LogExit();
			return true;
		}

        Type IActivityLogEntries_api.GetType() { return this.GetType(); }

        #endregion Internal methods
    }
}
