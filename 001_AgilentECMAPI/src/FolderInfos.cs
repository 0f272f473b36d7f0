using System;

using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	// IFolderInfo instantiable

	[Guid("9460283A-1CF0-41cc-B084-216D178C3393")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("Agilent.ECMAPI.FolderInfos")]

	/// <summary>
	/// A typed collection of FolderInfo objects
	/// </summary>
	/// <seealso cref="FolderInfo">FolderInfo Object</seealso>
	/// <example>
	/// The example below shows a complete sample of code to use FolderInfos objects.
	/// <code>
	/// void doTest(string userID, string password)
	///	{
	///		ECM ecm = new ECM(userID, password);
	///		FolderInfos folders = new FolderInfos(ecm);
	///
	///		folders.LoadFromECM(ecm.ECMObjectIDInstance.FromString("1024701"), null);
	///
	///		Console.WriteLine("Folder count = " + folders.Count);
	///		for(int k = 0; k < folders.Count; k++)
	///		{
	///			FolderInfo folder = folders[k] as FolderInfo;
	///			Console.WriteLine("ID              = " + folder.ID.StringValue);
	///			Console.WriteLine("ParentFolderID  = " + folder.ParentFolderID.StringValue);
	///			Console.WriteLine("OwnerFolderID   = " + folder.OwnerFolderID.StringValue);
	///			Console.WriteLine("IsLinked()      = " + folder.IsLinked());
	///			Console.WriteLine("GetID           = " + folder.GetID().StringValue);
	///			Console.WriteLine("Title           = " + folder.Title);
	///			Console.WriteLine("User            = " + folder.User);
	///			Console.WriteLine("CreateDateTime  = " + folder.CreateDateTime);
	///			Console.WriteLine("CreatedByUser   = " + folder.CreatedByUser);
	///			Console.WriteLine("ModifiedDateTime= " + folder.ModifiedDateTime);
	///			Console.WriteLine("ModifiedByUser  = " + folder.ModifiedByUser);
	///			Console.WriteLine("Description     = " + folder.Description);
	///			Console.WriteLine("SIFolderFlag    = " + folder.SIFolderFlag);
	///			Console.WriteLine("IndexFileFlag   = " + folder.IndexFileFlag);
	///			Console.WriteLine("FolderLevel     = " + folder.FolderLevel);
	///			Console.WriteLine("FolderSize      = " + folder.FolderSize);
	///			Console.WriteLine("Folder count    = " + folder.Folders.Count);
	///			Console.WriteLine("ResultCount     = " + folder.ResultCount);
	///			Console.WriteLine("ResultFolders   = " + folder.ResultFolders.Count);
	///			Console.WriteLine("ResultDocuments = " + folder.ResultDocuments.Count);
	///			Console.WriteLine("ResultSites     = " + folder.ResultSites.Count);
	///			Console.WriteLine("SecurityGroupsEx= " + folder.SecurityGroupsEx.Length);
	///			Console.WriteLine("");
	///		}
	///	}
	/// </code>
	/// </example>

	public class FolderInfos : CollectionBase, IFolderInfos, IFolderInfos_api
	{
		/// <summary>
		/// Written as the CLASSVERSION element by SaveToDOM. LoadFromDOM refuses any data whose
		/// version is higher than this, so raise it only when the XML layout changes.
		/// </summary>
		internal const uint CLASSVERSION = 1;

		/// <summary>
		/// Starts as an empty ID and is set through FolderID or by LoadFromDOM. LoadNextChunk reads
		/// it as the folder whose children are fetched.
		/// </summary>
		internal ECMObjectID m_folderID = new ECMObjectID();
		internal bool m_loadedFromECM;

		internal ECM m_ecm;					// THIS MUST BE SET

		/// <summary>
		/// Zero or negative means chunking is off, and LoadNextChunk throws ChunkSizeNotValid in
		/// that case.
		/// </summary>
		internal int		m_chunkSize;				// can set explicitly or get from ECM default
		/// <summary>
		/// Holds the 1-based index of the next chunk to fetch. Values of -1 or 0 make LoadNextChunk
		/// start again at chunk 1.
		/// </summary>
		internal int		m_nextChunkIndex;
		enumChunkFetchOrder m_chunkFetchOrder;
		
		public FolderInfos()
		{
			ECMAPILog.LogEntry();
			m_ecm = null;
			m_loadedFromECM = false;
			// With no ECM attached, this fallback size is used until ECMInstance is assigned.
			m_chunkSize = 100;
			m_nextChunkIndex = -1;
			m_chunkFetchOrder = enumChunkFetchOrder.Ascending;
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// This constructor will set up the object and provide it an ECM reference
		/// for later use.
		/// </summary>
		/// <param name="ecm">Parent ECM object</param>
		public FolderInfos(ECM ecm)
		{
			ECMAPILog.LogEntry();
			// Assigning through the property also copies ChunkSizeFoldersDefault, and the if/else
			// below then overrides it. A null ecm throws on the next line.
			ECMInstance = ecm;
			m_loadedFromECM = false;
			if(ecm.ChunkFoldersByDefault)
			{
				m_chunkSize = ecm.ChunkSizeFoldersDefault;

			}
			else
			{
				// Setting -1 disables chunking, so LoadNextChunk throws until a caller sets
				// ChunkSize to a positive value.
				m_chunkSize = -1;
			}
			m_nextChunkIndex = -1;
			m_chunkFetchOrder = enumChunkFetchOrder.Ascending;
			ECMAPILog.LogExit();
		}

		public bool Loaded
		{
			get
			{
				return m_loadedFromECM;
			}
		}

		/// <summary>
		/// Identifies the parent folder
		/// </summary>
		/// <seealso cref="LoadFromECM"/>
		public ECMObjectID FolderID
		{
			get
			{
				return m_folderID;
			}
			set
			{
				m_folderID = value;
			}
		}

		/// <summary>
		/// Parent ECM instance.  This must already be set
		/// </summary>
		public ECM ECMInstance
		{
			get
			{
				return m_ecm;
			}
			set
			{
				m_ecm = value;
				if(m_ecm != null)
				{
					// Setting ECMInstance always overwrites a ChunkSize set earlier, even when the
					// ECM does not chunk by default. To keep a custom size, set ChunkSize after
					// this.
					m_chunkSize = m_ecm.ChunkSizeFoldersDefault;
				}
			}
		}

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

		public enumChunkFetchOrder ChunkFetchOrder
		{
			get
			{
				return m_chunkFetchOrder;
			}
			set
			{
				m_chunkFetchOrder = value;
			}
		}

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

		internal bool _Loaded
		{
			set
			{
				m_loadedFromECM = value;
				if(!value)
				{
					// Marking the collection unloaded also rewinds chunk paging, so the next
					// LoadNextChunk starts from chunk 1.
					m_nextChunkIndex = -1;
				}
			}
		}

		/// <summary>
		/// Internal accessor to permit calls to internal set property
		/// from other ECMAPI assemblies.  Token is a known token that
		/// must be passed to indicate friend accessor.
		/// </summary>
		/// <seealso cref="ECM.IsFriend"/>
		public bool CustomSet_Loaded(string token, bool value)
		{
			// The token is compared case-insensitively against the FriendAssemblies registry. On a
			// mismatch nothing changes and false is returned instead of throwing.
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._Loaded = value;
			return true;
		}

		public IECM ixECMInstance
		{
			get { return ECMInstance; }
			// This cast throws if a COM caller passes an IECM that is not this library's ECM
			// class. The other ix members below work the same way.
			set { ECMInstance = (ECM)value; }
		}

		public IECMObjectID ixFolderID
		{
			get { return FolderID; }
			set { FolderID = (ECMObjectID)value; }
		}

		public void ixLoadFromECM(IECMObjectID parentID, IFolderInfo parentFolder)
		{
			LoadFromECM((ECMObjectID)parentID, (FolderInfo)parentFolder);
		}

		public int ixCount
		{
			get { return Count; }
		}

		public void ixAdd(IFolderInfo item)
		{
			Add((FolderInfo)item);
		}

		public void ixRemove(IFolderInfo item)
		{
			Remove((FolderInfo)item);
		}

		public IFolderInfo ixItem(int index)
		{
			return this[index];
		}

		public void ixLoadFromXML(string data, IFolderInfo parentFolder)
		{
			LoadFromXML(data, (FolderInfo)parentFolder);
		}

		public void Add(FolderInfo item)
		{
			List.Add(item);
		}

		public void Remove(FolderInfo item) 
		{
			List.Remove(item);
		}

		public FolderInfo this[int index] 
		{
			get { 
				return (FolderInfo)List[index]; 
			}
			set { 
				List[index] = value; 
			}
		}

		/// <summary>
		/// Populate this object from ECM's database.
		/// </summary>
		/// <param name="parentID">The ECMObjectID of the parent folder.  If the parent folder is a regular folder,
		/// you can store this ID in the FolderInfo.ID property from a prior call GetFolderInfo or other method.
		/// If the parent folder is a sub-folder (for instance the child of a search,
		/// you can store this ID in the FolderInfo.details.ID property from a prior
		/// call to the parent's GetDetails call. In this case, you can set the details flag in
		/// a prior call to GetDetails to get this ID).
		/// </param>
		/// <param name="parentFolder">This is the object containing the ECM details of the
		/// parent folder.  This parameter is often the object from which to call this method.</param>
		/// <seealso cref="Loaded"/>
		/// <seealso cref="ECM.GetFolderInfos"/>
		/// <example>
		/// In this example, the FolderInfos object calls back to its parent folder to
		/// get various information.
		/// <c>
		/// folder.folders.LoadFromECM(folder.details.ID, folder);
		/// </c>
		/// </example>
		public void LoadFromECM(ECMObjectID parentID, FolderInfo parentFolder)
		{
			ECMAPILog.LogEntry();
			// Reading StringValue first makes a null parentID fail here with a
			// NullReferenceException, before any server call.
			string strParentID = parentID.StringValue;	// all error checking done on next line

			ValidateECM();
			// Items are appended to this collection without clearing it first. Calling this twice
			// on the same object doubles the contents unless internalGetFolderInfos clears it.
			m_ecm.internalGetFolderInfos(strParentID, this);

			// Assign ParentFolder to each contained folder
			foreach(FolderInfo folder in this)
			{
				// The back-reference is set only after the server call has filled the list, so
				// every loaded folder points at the caller's parent. It may be null.
				folder._ParentFolder = parentFolder;
			}
			
			_Loaded = true;
			ECMAPILog.LogExit();
		}

		public void LoadNextChunk()
		{
			ECMAPILog.LogEntry();
			int errorCode=0;
			string errorMessage="";

			ValidateECM();		// throws
			// A chunk size of zero or less would ask the server for nothing, so it is rejected
			// before any other state changes.
			if(m_chunkSize <= 0)
			{
				errorCode = 0;
				errorMessage="";
				ECMResource.GetInfo(ECMErrorCode.ChunkSizeNotValid, ref errorCode, ref errorMessage);
				ECMAPILog.LogExit();
				ECMException.DoThrow(new ECMException(errorCode, errorMessage));
			}

			if(m_nextChunkIndex <= 0)
			{
				// The server uses 1-based chunk indexes and treats 0 as end of data. A fresh or
				// rewound collection (-1) is therefore moved to chunk 1.
				m_nextChunkIndex = 1;		// they expect first chunk with it's 1-based index.  0=EOF.  Don't bother the user
			}

			// Each chunk replaces the collection's contents. Earlier chunks are not kept, so
			// callers must consume each chunk before asking for the next one.
			base.Clear();
			int nextIndex = 0;

			int nfoldersReallyRead = 0;
			// The server reports the next chunk's index through nextIndex, where 0 means no more
			// chunks. nfoldersReallyRead is not used after this call.
			m_ecm.internalGetFolderInfosChunk(m_folderID.StringValue, this, m_nextChunkIndex, m_chunkSize, (int)m_chunkFetchOrder, ref nextIndex, ref nfoldersReallyRead);
			// Storing the returned index lets repeated calls walk forward. After the last chunk it
			// is 0, and the next call wraps back to chunk 1.
			m_nextChunkIndex = nextIndex;

			_Loaded = true;

			// Assign ParentFolderID to each contained folder
			foreach(FolderInfo folder in this)
			{
				// Each folder here gets its own ID through SetFolderInfosFolderID. Unlike
				// LoadFromECM, no ParentFolder reference is assigned.
				folder.SetFolderInfosFolderID(folder.ID);
			}

			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Serializes the contents of the object to a string as XML.
		/// Use the corresponding load from XML method to restore it
		/// </summary>
		/// <returns>Serialized contents parseable as XML</returns>
		/// <seealso cref="LoadFromXML"/>
		public string SaveToXML()
		{
			ECMAPILog.LogEntry();
			XmlDocument gXmlDoc = new XmlDocument();

			// A null parent makes the FolderInfos element the document root, so the returned XML
			// is exactly what LoadFromXML looks for.
			SaveToDOM(gXmlDoc, null);
			ECMAPILog.LogExit();
			return gXmlDoc.InnerXml;
		}

		/// <summary>
		/// Loads the contents of the object from a serialized XML data string
		/// returned from the SaveToXML call.
		/// </summary>
		/// <param name="data">String data serialized using SaveToXML</param>
		/// <seealso cref="LoadFromXML(string, FolderInfo)"/>
		/// <seealso cref="SaveToXML"/>
		public void LoadFromXML(string data)
		{
			ECMAPILog.LogEntry();
			XmlDocument gXmlDoc = new XmlDocument();

			gXmlDoc.XmlResolver = null;
			gXmlDoc.LoadXml(data);
			// The XPath only matches a root element named FolderInfos. Any other root is silently
			// ignored and leaves this object unchanged.
			XmlNode gRootNode = gXmlDoc.SelectSingleNode("FolderInfos");
			if(gRootNode != null)
				LoadFromDOM(gRootNode, null);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Variant of the original LoadFromXML call that can take a ParentFolder
		/// reference. This is used when the folder has already been loaded.
		/// </summary>
		/// <param name="data">String data blob serialized using SaveToXML</param>
		/// <param name="parentFolder">Parent (Owner) FolderInfo object</param>
		/// <seealso cref="SaveToXML"/>
		public void LoadFromXML(string data, FolderInfo parentFolder)
		{
			ECMAPILog.LogEntry();
			XmlDocument gXmlDoc = new XmlDocument();

			gXmlDoc.XmlResolver = null;
			gXmlDoc.LoadXml(data);
			XmlNode gRootNode = gXmlDoc.SelectSingleNode("FolderInfos");		// base class
			if(gRootNode != null)
				LoadFromDOM(gRootNode, parentFolder);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Causes all contained FolderInfo objects to call GetDetails
		/// </summary>
		/// <seealso cref="FolderInfo.GetDetails"/>
		public void GetDetails()
		{
			ECMAPILog.LogEntry();
			foreach(FolderInfo folder in this)
			{
				folder.GetDetails();
			}
			ECMAPILog.LogExit();
		}
		
		internal void ResetNextChunkIndex()
		{
			ECMAPILog.LogEntry();
			// This leaves Loaded as it is. Only the paging position is rewound to -1, so the next
			// chunk fetched is chunk 1.
			m_nextChunkIndex = -1;
			ECMAPILog.LogExit();
		}

		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
			ECMAPILog.LogEntry();
			XmlNode node = doc.CreateNode(XmlNodeType.Element, "FolderInfos", "");
			if(parentNode == null)
				doc.AppendChild(node);		// potential root
			else

				parentNode.AppendChild(node);

			// CLASSVERSION is written first, but LoadFromDOM finds it by XPath, so the order of
			// elements does not matter when reading.
			CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());

			// Boolean.ToString writes "True" or "False". LoadFromDOM lower-cases the text before
			// comparing it to "true".
			CMiscUtil.AddChildElement(doc, node, "Loaded", this.Loaded.ToString());
			CMiscUtil.AddChildElement(doc, node, "FolderID", this.FolderID.StringValue);
			CMiscUtil.AddChildElement(doc, node, "ChunkSize", this.ChunkSize.ToString());
			CMiscUtil.AddChildElement(doc, node, "ChunkFetchOrder", ((int)this.ChunkFetchOrder).ToString());
			foreach(FolderInfo folder in this)
			{
				folder.SaveToDOM(doc, node);
			}
			ECMAPILog.LogExit();
			return true;
		}

		internal bool LoadFromDOM(XmlNode node, FolderInfo oParentFolder)
		{
			ECMAPILog.LogEntry();
			uint classVersion = 0;
			string propertyText;

			// Check the class version number to make sure we can load this data
			// Force attempted loads of blank DOMs to blow up
			XmlNode nodeCLASSVERSION = node.SelectSingleNode("CLASSVERSION");
			// A node without CLASSVERSION is treated as corrupt or blank and always throws. An
			// empty FolderInfos element cannot be loaded.
			if(nodeCLASSVERSION == null)
			{
				throw new Exception("Expected CLASSVERSION missing");
			}

			propertyText = nodeCLASSVERSION.InnerText;
			// A non-numeric or negative version throws FormatException or OverflowException here.
			classVersion = Convert.ToUInt32(propertyText);
			if(classVersion > CLASSVERSION)
				throw new Exception("Attempted to load unsupported version");

			if(node.HasChildNodes)
			{
				// Get all child nodes
				XmlNodeList Children = node.ChildNodes;
				int loop;
				for(loop=0; loop < Children.Count; ++loop)
				{
					XmlNode childNode = Children[loop];
					string childNodeName = childNode.Name;
					switch (childNodeName)
					{
						case "Loaded":
							propertyText = childNode.InnerText.ToLower();
							// Setting _Loaded to false through this setter also resets
							// NextChunkIndex to -1.
							_Loaded = (propertyText == "true") ? true : false;
							break;
						case "FolderID":
							propertyText = childNode.InnerText;
							FolderID = new ECMObjectID(propertyText);
							break;
						case "ChunkSize":
							propertyText = childNode.InnerText;
							if(propertyText.Length <= 0)
							{
								// An empty element keeps the current value, which comes from the
								// constructor or the ECM default.
								break;		// this way both have to be missing to get the defaults
							}
							ChunkSize = Convert.ToInt32(propertyText);
							break;
						case "ChunkFetchOrder":
							propertyText = childNode.InnerText;
							if(propertyText.Length <= 0)
							{
								break;		// this way both have to be missing to get the defaults
							}
							// For some reason cannot cast directly from string
							ChunkFetchOrder = (enumChunkFetchOrder)((int)(Convert.ToInt64(propertyText)));
							break;
						case "FolderInfo":
							// A FolderInfo DOM
							FolderInfo folder = new FolderInfo(m_ecm);
							folder.LoadFromDOM(childNode, oParentFolder);
							Add(folder);
							break;

					}
				}
			}
			ECMAPILog.LogExit();
			return true;
		}

		internal void ValidateECM()
		{
			ECMAPILog.LogEntry();
			// Reading through the property means the check sees whatever ECMInstance currently
			// holds. Called before every server operation.
			if(ECMInstance == null)
			{
				int errorCode=0;
				string errorMessage="";

				ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref errorCode, ref errorMessage);
				ECMException.DoThrow(new ECMException(errorCode, errorMessage));
			}
			ECMAPILog.LogExit();
		}

		System.Type IFolderInfos_api.GetType()
		{

			// The explicit interface member returns the runtime type, so COM clients see
			// FolderInfos instead of the interface.
			return base.GetType();

		}
	}
}
