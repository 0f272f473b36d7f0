using System;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	/// <summary>
	///  represents a Agilent ECM File Activity Log collection
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("C83F662F-F9D0-4ca2-B35A-2BAC4D91C717")]
	[ProgId("Agilent.ECMAPI.FileActivityLogEntries")]
	public class FileActivityLogEntries : CollectionBase, IFileActivityLogEntries, 
		IFileActivityLogEntries_api
    {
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
		/// Gets/sets the ID of the ECM object for this item<p>
		/// </summary>
		public ECMObjectID FileID
		{
			get {	
				return m_fileID;   
				}
			set {	
				m_fileID = value;   
				}
		}

        /// <summary>
        /// Gets or sets the size of the chunk.
        /// </summary>
        public int ChunkSize
        {
            get
            {
                return m_chunkSize;
            }
            set
            {
                m_chunkSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the index of the starting item in the next
        /// chunk to be loaded.
        /// </summary>
        public int NextChunkIndex
        {
            get
            {
                return m_nextChunkIndex;
            }
            set
            {
                m_nextChunkIndex = value;
            }
        }
		#endregion

		#region private fields and methods
		private ECM m_ecm;
			
		// Signifies if we actually loaded this from the ECM server
		// If not set, then this object was client created
		private bool m_loadedFromECM;

		private ECMObjectID m_fileID = new ECMObjectID();

		/// <summary>
		/// Defaults used by the parameterless constructor: a chunk size of 1000, and a next index
		/// of -1, which LoadNextChunk treats as the first chunk.
		/// </summary>
		private int m_chunkSize = 1000;
		private int m_nextChunkIndex = -1;

        // used to remeber our place in ECM
        int m_metatableNumber = -1;
        int m_lastMetatableNumber = 1;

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
		/// Gets/sets the ID of the ECM object for this item<p>
		/// </summary>
		public IECMObjectID ixFileID
		{
			get {	
				return this.FileID;   
				}
			set {	
				this.FileID = (ECMObjectID) value;   
				}
		}
		#endregion

		#region IBisCollection
		/// <summary>
		/// Loads the collection from the ECM server
		/// </summary>
		public void ixLoadFromECM(IECMObjectID oFileID)
		{
			LoadFromECM((ECMObjectID) oFileID);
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
		public void ixAdd(IFileActivityLogEntry item)
		{
			this.Add((FileActivityLogEntry) item);
		}
		/// <summary>Removes the item from the collection.</summary>
		public void ixRemove(IFileActivityLogEntry item)
		{
			this.Remove((FileActivityLogEntry) item);
		}
		/// <summary>Returns the item at the index.  Index is zero-based.</summary>
		public IFileActivityLogEntry ixItem(int index)
		{
			return this[index];
		}
		#endregion

        #region override CollectionBase
        /// <summary>Adds an item to the collection.</summary>
		public void Add(FileActivityLogEntry item)
		{
			List.Add(item);
		}

		/// <summary>Removes the item from the collection.</summary>
		public void Remove(FileActivityLogEntry item)
		{
			List.Remove(item);
		}

		/// <summary>Gets or sets the item at the index.  Index is zero-based.</summary>
		public FileActivityLogEntry this[int index]
		{
			get	{	
				return (FileActivityLogEntry) List[index];
				}
			set	{	
				List[index] = value;
				}
		}
		#endregion

        #region public methods
		/// <summary>
		/// Load this collection of FileActivityLogEntries from the ECM server
		/// </summary>
		public void LoadFromECM(ECMObjectID fileID)
		{
			ECMAPILog.LogEntry();
			string sFileID = fileID.StringValue;

			// setup fileid
			m_fileID = fileID;
			// Unlike LoadNextChunk, a missing ECM instance does not throw here; only the FileID is
			// updated.
			if(m_ecm == null)
			{
				ECMAPILog.LogExit();
				return;
			}
			m_ecm.internalGetFileActivityLogEntries(sFileID, this);
			this._Loaded = true;
			ECMAPILog.LogExit();
		}
        /// <summary>
        /// Loads the potentially next enrty in the collection
        /// </summary>
        public void LoadNextChunk()
        {
			ECMAPILog.LogEntry();
            int gApplicationErrorCode = 0;
            string sErrorMessage = "";
            int chunkSizeLocal;

            ValidateECM();

            chunkSizeLocal = m_chunkSize;
            // Zero or less, including the -1 set when chunking is off by default, is rejected with
            // ChunkSizeNotValid.
            if (chunkSizeLocal <= 0)
            {
                ECMResource.GetInfo(ECMErrorCode.ChunkSizeNotValid, ref gApplicationErrorCode, ref sErrorMessage);
				ECMAPILog.LogExit();
                // Exit is logged before throwing so the entry and exit nesting level stays
                // balanced.
                ECMException.DoThrow(new ECMException(gApplicationErrorCode, sErrorMessage));
            }

            // fileid
            if (m_fileID == null || m_fileID.IsEmpty())
            {
                ECMResource.GetInfo(ECMErrorCode.IDIsMissing, ref gApplicationErrorCode, ref sErrorMessage);
				ECMAPILog.LogExit();
                ECMException.DoThrow(new ECMException(gApplicationErrorCode, sErrorMessage));
            }

            // first time?
            if (m_nextChunkIndex <= 0)
                m_nextChunkIndex = 1;

            // Each call replaces the contents, so the collection holds only the latest chunk and
            // not the ones before it.
            Clear();

            int nextChunkIndex = 0;

            m_ecm.internalGetFileActivityLogEntriesChunk(
                m_fileID.StringValue, this, m_nextChunkIndex, chunkSizeLocal, ref m_metatableNumber, ref m_lastMetatableNumber, ref nextChunkIndex);

            // The server's reply decides the next start index; that index is passed on unchanged
            // in the next call.
            m_nextChunkIndex = nextChunkIndex;

            _Loaded = true;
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
			doc.XmlResolver = null;
			doc.LoadXml(data);
			XmlNode parentNode = doc.SelectSingleNode("FileActivityLogEntries");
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

            XmlNode node = doc.CreateNode(XmlNodeType.Element, "FileActivityLogEntries", "");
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

            foreach (FileActivityLogEntry item in this)
            {
                item.SaveToDOM(doc, node);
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

                XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
                if (versionNode == null)
                    throw new Exception("Expected CLASSVERSION missing");
                text = versionNode.InnerText;
                classVersion = Convert.ToUInt32(text);

            if (classVersion > CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");

            // load each contained data that is stored in child nodes
            if (node.HasChildNodes)
            {
                XmlNodeList childNodes = node.ChildNodes;
                for (int i = 0; i < childNodes.Count; ++i)
                {
                    XmlNode childNode = childNodes[i];
                    string childNodeName = childNode.Name;

                    switch (childNodeName)
                    {
                        case "Loaded":
                            {
                                // Matches "True" as written by bool.ToString(), ignoring case; any
                                // other text reads as false.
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

                        // Entries are appended to the existing items, so the collection is not
                        // cleared before loading.
                        case "FileActivityLogEntry":
                            {
                                FileActivityLogEntry item = new FileActivityLogEntry(m_ecm);
                                item.LoadFromDOM(childNode);
                                Add(item);
                            }
                            break;
                    }
                }
            }

            ECMAPILog.LogExit();
            return true;
        }
        #endregion

        public FileActivityLogEntries() 
        {
            ECMAPILog.LogEntry();
            this.m_ecm = null;
            this.m_loadedFromECM = false;
			this.m_chunkSize = 1000;
			this.m_nextChunkIndex = -1;
            ECMAPILog.LogExit();
        }

        public FileActivityLogEntries(ECM ecm) 
        {
            ECMAPILog.LogEntry();
            this.m_ecm = ecm;
            this.m_loadedFromECM = false;
            // Chunking switched off in ECM gives -1, which makes LoadNextChunk throw until
            // ChunkSize is set. Passing a null ecm throws here.
            this.m_chunkSize = ecm.ChunkSizeFileActivityLogEntriesDefault;
			if(ecm.ChunkFileActivityLogEntriesByDefault)
				this.m_chunkSize = ecm.ChunkSizeFileActivityLogEntriesDefault;
			else
				this.m_chunkSize = -1;
			this.m_nextChunkIndex = -1;
            ECMAPILog.LogExit();
        }
        #region private methods
        /// <summary>
        /// Validate the ECM object is setup
        /// </summary>
        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            // Throws ECMNotSet without logging an exit, so the nesting level stays one higher
            // after this failure.
            if (this.ECMInstance == null)
            {
                int applicationError = 0;
                string errorMessage = "";
                ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref applicationError, ref errorMessage);
                ECMException.DoThrow(new ECMException(applicationError, errorMessage));
            }
            ECMAPILog.LogExit();
        }
        #endregion

        System.Type IFileActivityLogEntries_api.GetType()
        {
            return base.GetType();
        }
	}
}
