using System;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	/// <summary>
	///  represents a Agilent ECM Electronic Signatures collection
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("11B62055-39B4-44af-A1F8-AD0E0A604E70")]
	[ProgId("Agilent.ECMAPI.ElectronicSignatures")]
	public class ElectronicSignatures : CollectionBase, IElectronicSignatures, 
		IElectronicSignatures_api
    {
		/// <summary>
		/// Written as the CLASSVERSION element by SaveToDOM; LoadFromDOM rejects any stored version
		/// greater than this, so raise it only when the XML layout changes.
		/// </summary>
		internal const uint CLASSVERSION = 1;


		#region public properties

		/// <summary>
		/// Gets if the item was loaded from the ECM server or locally created<p>
		/// </summary>
		public bool Loaded
		{
			get {	
				return m_loadedFromECM;   
				}
		}

		/// <summary>
		/// Gets the ID of the ECM object for this item<p>
		/// </summary>
		public ECMObjectID FileID
		{
			get {	
				return m_fileID;   
				}
		}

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


		#region private fields and methods

		ECMObjectID m_fileID = new ECMObjectID();

		private ECM m_ecm;
			
		// Signifies if we actually loaded this from the ECM server
		// If not set, then this object was client created
		private bool m_loadedFromECM;

		internal bool _Loaded
		{
			set {	
				m_loadedFromECM = value;   
				}
		}
		internal ECMObjectID _FileID
		{
			set {	
				m_fileID = value;   
				}
		}
		#endregion

		#region support methods
		/// <summary>
		/// Used internally by the friend custom client to set Loaded property
		/// </summary>
		public bool CustomSet_Loaded(string token, bool value)
		{
			// Setters are refused, returning false, unless ECM.IsFriend accepts the token.
			if(ECM.IsFriend(token) == false)
				return false;
			_Loaded = value;
			return true;
		}
		/// <summary>
		/// Used internally by the friend custom client to set FileID property
		/// </summary>
		public bool CustomSet_FileID(string token, ECMObjectID value)
		{
			if(ECM.IsFriend(token) == false)
				return false;
			_FileID = value;
			return true;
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

		/// <summary>
		/// Gets the ID of the ECM object for this item<p>
		/// </summary>
		public IECMObjectID ixFileID
		{
			get {	
				return this.FileID;   
				}
		}
		#endregion

		#region IBisCollection
		/// <summary>
		/// Loads the collection from the ECM server
		/// </summary>
		public void ixLoadFromECM(IECMObjectID fileID)
		{
			LoadFromECM((ECMObjectID) fileID);
		}
		/// <summary>Gets the count of items in the collection.</summary>
		public int ixCount 
		{
			get
			{
				return base.Count;
			}
		}
		/// <summary>Adds an item to the collection.</summary>
		public void ixAdd(IElectronicSignature item)
		{
			this.Add((ElectronicSignature) item);
		}
		/// <summary>Removes the item from the collection.</summary>
		public void ixRemove(IElectronicSignature item)
		{
			this.Remove((ElectronicSignature) item);
		}
		/// <summary>Returns the item at the index.  Index is zero-based.</summary>
		public IElectronicSignature ixItem(int index)
		{
			return this[index];
		}
		#endregion

		#region override CollectionBase
		/// <summary>Adds an item to the collection.</summary>
		public void Add(ElectronicSignature item)
		{
			List.Add(item);
		}

		/// <summary>Removes the item from the collection.</summary>
		public void Remove(ElectronicSignature item)
		{
			List.Remove(item);
		}

		/// <summary>Gets or sets the item at the index.  Index is zero-based.</summary>
		public ElectronicSignature this[int index]
		{
			get	{	
				return (ElectronicSignature) List[index];
				}
			set	{	
				List[index] = value;
				}
		}
		#endregion

        #region public methods
		/// <summary>
		/// Load this collection of ElectronicSignatures from the ECM server
		/// </summary>
		public void LoadFromECM(ECMObjectID fileID)
		{
			ECMAPILog.LogEntry();
			string sFileID = fileID.StringValue;

			ECM ecm = this.ECMInstance;
			// With no ECM instance the call returns quietly, leaving FileID, Loaded and the items
			// as they were.
			if(ecm == null)
			{
				ECMAPILog.LogExit();
				return;
			}
			// setup fileid
			m_fileID = fileID;
			// The server call fills this collection in place; Loaded is set only after it returns,
			// so an exception leaves Loaded unchanged.
			ecm.internalGetFileElectronicSignatures(sFileID, this);
			this._Loaded = true;
			ECMAPILog.LogExit();
		}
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
			// A null resolver stops the parser from fetching external entities or DTDs named in
			// the input.
			doc.XmlResolver = null;
			doc.LoadXml(data);
			// Only a root element named ElectronicSignatures is read; any other root leaves the
			// collection untouched without an error.
			XmlNode parentNode = doc.SelectSingleNode("ElectronicSignatures");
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

            XmlNode node = doc.CreateNode(XmlNodeType.Element, "ElectronicSignatures", "");
            if (parentNode == null)
                doc.AppendChild(node);
            else
            {
                parentNode.AppendChild(node);
            }

            // save the class data
            CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());
            CMiscUtil.AddChildElement(doc, node, "Loaded", Loaded.ToString());
            CMiscUtil.AddChildElement(doc, node, "FileID", FileID.StringValue);

            // Each signature writes its own child element under this node, which LoadFromDOM later
            // matches by the name "ElectronicSignature".
            foreach (ElectronicSignature es in this)
            {
                es.SaveToDOM(doc, node);
            }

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

                // CLASSVERSION is required, and text that is not a number makes Convert.ToUInt32
                // throw before anything is loaded.
                XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
                if (versionNode == null)
                    throw new Exception("Expected CLASSVERSION missing");
                text = versionNode.InnerText;
                classVersion = Convert.ToUInt32(text);

            // Older or equal versions load; a newer one throws, so data from a later class version
            // is never partly read.
            if (classVersion > CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");

            // load each contained data that is stored in child nodes
            if (node.HasChildNodes)
            {
                XmlNodeList childNodes = node.ChildNodes;
                // Unknown child names, CLASSVERSION among them, fall through the switch and are
                // ignored. Items are appended to existing contents, so loading twice duplicates
                // them.
                for (int i = 0; i < childNodes.Count; ++i)
                {
                    XmlNode childNode = childNodes[i];
                    string childNodeName = childNode.Name;

                    switch (childNodeName)
                    {
                        case "Loaded":
                            {
                                // Matching is case-insensitive, so "True" written by
                                // bool.ToString() reads back as true; any other text reads as
                                // false.
                                text = childNode.InnerText.ToLower();
                                _Loaded = (text == "true");
                            }
                            break;

                        case "FileID":
                            {
                                text = childNode.InnerText;
                                _FileID = new ECMObjectID(text);
                            }
                            break;

                        case "ElectronicSignature":
                            {
                                // New items share this collection's ECM instance, which may be
                                // null when the collection was built without one.
                                ElectronicSignature es = new ElectronicSignature(this.m_ecm);
                                es.LoadFromDOM(childNode);
                                Add(es);
                            }
                            break;
                    }
                }
            }

            ECMAPILog.LogExit();
            return true;
        }
        #endregion

        public ElectronicSignatures() 
        {
            ECMAPILog.LogEntry();
            this.m_ecm = null;
            this.m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        public ElectronicSignatures(ECM ecm) 
        {
            ECMAPILog.LogEntry();
            this.m_ecm = ecm;
            this.m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        System.Type IElectronicSignatures_api.GetType()
        {
            return base.GetType();
        }
    }
}
