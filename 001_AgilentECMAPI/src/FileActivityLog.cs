using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	/// <summary>
	///  represents a Agilent ECM File Activity Log collection
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
    [Guid("40EE2F46-741F-4bf4-878D-CF33FFC975D3")]
	[ProgId("Agilent.ECMAPI.FileActivityLog")]
	class FileActivityLog: IFileActivityLog, IFileActivityLog_api
    {
		/// <summary>
		/// Version written to and checked against the CLASSVERSION element; only the version is
		/// stored, and no entries are.
		/// </summary>
		internal const uint CLASSVERSION = 1;

		#region public properties
		/// <summary>
		/// Gets/sets the ECM object
		/// </summary>
		public ECM ECMInstance
		{
			get {	
				return m_ecm;
			}
			set {	
				m_ecm = value;
			}
		}
        #endregion

		#region IBisObjectInterface
		/// <summary>
		/// Gets/sets the ECM object
		/// </summary>
		public IECM ixECMInstance
		{
			get {	
				return this.ECMInstance;
			}
			set {
				this.ECMInstance = (ECM) value;   
				}
		}
		#endregion

        #region private fields and methods
		private ECM m_ecm;
        #endregion

        public FileActivityLog() 
        {
            ECMAPILog.LogEntry();
			m_ecm = null;
            ECMAPILog.LogExit();
        }

        public FileActivityLog(ECM ecm) 
        {
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            ECMAPILog.LogExit();
        }
		#region public methods
		/// <summary>
		/// Save this item to a UTF8 XML string
		/// </summary>
		public string SaveToXML()
		{
			ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			this.SaveToDOM(doc, null);
			ECMAPILog.LogExit();
			return doc.InnerXml;
		}
		/// <summary>
		/// Load this item from a UTF8 XML string
		/// </summary>
		public void LoadFromXML(string data)
		{
			ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(data);
			// Only a root element named FileActivityLog is read; any other root is ignored
			// silently.
			XmlNode parentNode = doc.SelectSingleNode("FileActivityLog");
			if(parentNode != null)
				LoadFromDOM(parentNode);
			ECMAPILog.LogExit();
		}
		#endregion

        #region internal methods
        /// <summary>
        /// Save this item to an XML DOM
        /// </summary>
        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();

            // Only the version element is written, so a round trip carries no data beyond the
            // version.
            XmlNode node = doc.CreateNode(XmlNodeType.Element, "FileActivityLog", "");
            if (parentNode == null)
                doc.AppendChild(node);
            else
            {
                parentNode.AppendChild(node);
            }

            // save the class data
            CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());
            ECMAPILog.LogExit();
            return true;
        }
        /// <summary>
        /// Load this item from an XML DOM
        /// </summary>
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();

            uint classVersion = 0;
            string text;

                XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
                if (versionNode == null)
                    throw new Exception("Expected CLASSVERSION missing");
                text = versionNode.InnerText;
                classVersion = Convert.ToUInt32(text);

            // A stored version newer than CLASSVERSION throws; older or equal versions load,
            // though there is nothing more to read.
            if (classVersion > CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");

            ECMAPILog.LogExit();
            return true;
        }
        #endregion

	}
}
