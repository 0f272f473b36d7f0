using System;
using System.Xml;
using System.Resources;
using System.Web;
using System.Collections;

namespace Agilent.ECMAPI
{
	/// <summary>
	///  FileKeySets
	///  Represents a list of FileKeySet objects.
	/// </summary>
	[System.Runtime.InteropServices.Guid("65686B01-7432-452d-AFBF-8EFB48C410F7")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.FileKeySets")]
	public class FileKeySets : System.Collections.CollectionBase, IFileKeySets, IFileKeySets_api
	{
		/*
		 * Internal constants
		 *
		 */
		internal const uint CLASSVERSION = 1;		
		
		/*
		 * Data members
		 *
		 */
		private ECM m_ecm;
		/// <summary>
		/// Set only through _Loaded. Stays false until LoadFromECM finishes or a loaded "Loaded"
		/// element reads "true".
		/// </summary>
		private bool m_loadedFromECM;
		private string m_fileID;
		
		/*
		 * Properties
		 * 
		 */
		/// <summary>
		///  ECMInstance
		///  The ECM instance to associate this object with.
		///  This is a helper property that allows the developer to associate 
		///  a FileKeySets object with an ECM instance. If this property is set, then
		///  it is not necessary for the developer to pass in the ECM instance as a parameter
		///  in the methods and properties that follow. The default value is NULL -so
		///  the developer has the freedom to not associate each object with an ECM instance - hence
		///  not benefiting from the convenience that this property provides.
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
			}
		}
		/// <summary>
		/// Loaded
		/// States whether the object has been successfully loaded. 
		/// This property is read-only. The developer has to use the method LoadFromECM to load the
		/// object from an ECM instance.
		/// </summary>
		public bool Loaded 
		{ 
			get 
			{ 
				return m_loadedFromECM; 
			}
		}
		/// <summary>
		///  _Loaded
		///  Hack to get around the fact that we can't set the Loaded property 
		///  from the FileKeySet class (because we don't wan to expose
		///  a _Loaded set method). Avoiding programming by contract.
		/// </summary>
		internal bool _Loaded
		{
			set
			{
				m_loadedFromECM = value;
			}
		}
		/// <summary>
		/// Helper method to allow us access the Loaded state from outside
		/// the scope of our DLL
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_Loaded(string token, bool value)
		{
			// A rejected token returns false and leaves the Loaded state unchanged. No exception
			// is raised.
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_Loaded = value;
			
			return true;
		}
		/*
		 * Interface Properties
		 *
		 */
		// Implement interface properties
		public IECM ixECMInstance 
		{
			get { return ECMInstance; }
			// A null value passes the cast. Any IECM that is not an ECM throws
			// InvalidCastException.
			set { ECMInstance = (ECM)value; }
		}

		// Implement interface methods
		public void ixLoadFromECM(IECMObjectID fileID)
		{
			LoadFromECM((ECMObjectID)(fileID));
		}
		public IFileKeySet ixGetFileKeySetByFilter(string filter)
		{
			return GetFileKeySetByFilter(filter);
		}
		public IFileKeySet ixGetFileKeySetByKeyType(string keytype)
		{
			return GetFileKeySetByKeyType(keytype);
		}

		// Collection interface methods
		public int ixCount { get { return base.Count; } }
		/// <summary>
		/// The cast throws InvalidCastException for any IFileKeySet other than FileKeySet, so only
		/// FileKeySet objects enter the list this way.
		/// </summary>
		public void ixAdd(IFileKeySet item) { base.List.Add((FileKeySet)item); }
		public void ixRemove(IFileKeySet item) { base.List.Remove((FileKeySet)item); }
		public IFileKeySet ixItem(int index) { return this[index]; }
		/*
		 * Constructors
		 * 
		 */
		/// <summary>
		///  Common constructor used by users of the API
		///  and from within the ECM API.
		/// </summary>
		public FileKeySets()
		{
			ECMAPILog.LogEntry();
			
			// Set defaults
			m_ecm = null;
			m_loadedFromECM = false;
			
			ECMAPILog.LogExit();
			
			return;
		}/// <summary>
		/// Constructor which accepts a reference to the ECM object. This helps associate
		/// this FileKeySets object with an ECM instance.
		/// </summary>
		/// <param name="ecm"></param>
		public FileKeySets(ECM ecm)
		{ 
			ECMAPILog.LogEntry();
			
			// Set defaults
			m_ecm = ecm;
			m_loadedFromECM = false;
			
			ECMAPILog.LogExit();			
		}
		/// <summary>
		/// If the CollectionBase class doesn't accept
		/// a FileKeySet object, add would not be easily usable.
		/// </summary>
		/// <param name="item"></param>
		public void Add(FileKeySet item) 
		{ 
			base.List.Add(item);
		}
		/// <summary>
		///  Removes a FileKeySet object from the internal collection.
		/// </summary>
		/// <param name="item"></param>
		public void Remove(FileKeySet item) 
		{ 
			base.List.Remove(item);
		}
		/// <summary>
		///  Provides an array like object, that returns FileKeySet
		///  objects, starting index 0 till Count (exclusive).
		/// </summary>
		public FileKeySet this[int index] 
		{
			get { return (FileKeySet) base.List[index]; }
			set { base.List[index] = value; }
		}
		/// <summary>
		/// Loads the FileKeySets from an ECM Instance. The result of this method 
		/// is a CollectionBase containing FileKeySet objects, all from one level
		/// deep in the ECM hierarchy.
		/// </summary>
		/// <param name="fileID"></param>
		public void LoadFromECM(ECMObjectID fileID)
		{ 
			ECMAPILog.LogEntry();
			
			// fileID is read before the ECM check, so a null fileID throws NullReferenceException
			// before any ECMNotSet error.
			string sFileID = fileID.StringValue;
			
			// If ValidateECM returns with m_ecm still null, the check below loads nothing and
			// leaves Loaded as it was.
			ValidateECM();
			
			if (m_ecm == null) 
			{
				ECMAPILog.LogExit();
				return;
			}
			
			m_fileID = sFileID;
			
			// The ECM fills this collection in place. Loaded is set only after this call returns,
			// so an exception here leaves Loaded unchanged.
			m_ecm.internalGetFileKeySets(sFileID, this);
			
			_Loaded = true;
			
			ECMAPILog.LogExit();
		}
		/// <summary>
		/// Saves the FileKeySets to an XML string.
		///
		/// Format of xml string is the same as the internal DOM format, 
		/// nothing special.Method is provided for easy debugging, 
		/// hence has not been optimized.
		/// </summary>
		/// <returns></returns>
		public string SaveToXML()
		{ 
			ECMAPILog.LogEntry();
			
			XmlDocument doc = new XmlDocument();
			SaveToDOM(doc, null);
			
			ECMAPILog.LogExit();
			
			return doc.InnerXml;
		}
		/// <summary>
		/// OBSOLETE!
		/// Loads the FileKeySets object from an XML string.
		/// </summary>
		/// <param name="data"></param>
		public void LoadFromXML(string data)
		{ 
			ECMAPILog.LogEntry();
			
			XmlDocument doc = new XmlDocument();
			// With a null resolver, DTDs and external entities named in the input are not fetched.
			doc.XmlResolver = null;
			doc.LoadXml(data);
			
			// The root must be named exactly FileKeySets. Any other root loads nothing and raises
			// no error. Loaded items are appended to the current contents.
			XmlNode node = doc.SelectSingleNode("FileKeySets");
			
			if (node != null) 
			{
				LoadFromDOM(node);
			}
			
			ECMAPILog.LogExit();
		}
		/// <summary>
		/// Provides the FileKeySet object that matches the filter argument.
		/// Case-insensitive. Returns null if not found.
		/// </summary>
		/// <param name="filter"></param>
		/// <returns></returns>
		public FileKeySet GetFileKeySetByFilter(string filter)
		{
			ECMAPILog.LogEntry();
			
			foreach (FileKeySet oFileKeySet in this)
			{
				// Both sides are lower-cased, so "*.TXT" matches "*.txt". The first match in list
				// order wins. A null filter, or an item whose Filter is null, throws
				// NullReferenceException.
				if (oFileKeySet.Filter.ToLower() == filter.ToLower()) 
				{
					return oFileKeySet;
				}
			}
			
			ECMAPILog.LogExit();
			return null;
		}
		/// <summary>
		/// Provides the FileKeySet object that matches the keytype argument.
		/// Case-insensitive. Returns null if not found. KeyType should have complete names.
		/// </summary>
		/// <param name="keytype"></param>
		/// <returns></returns>
		public FileKeySet GetFileKeySetByKeyType(string keytype)
		{
			ECMAPILog.LogEntry();
			
			foreach (FileKeySet oKeyTypeSet in this)
			{
				if (oKeyTypeSet.KeyType.ToLower() == keytype.ToLower()) 
				{
					return oKeyTypeSet;
				}
			}
			
			ECMAPILog.LogExit();
			return null;
		}
		
		// Internal method that saves the FileKeySets to the internal DOM format.
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode) 
		{
			ECMAPILog.LogEntry();
			
			XmlNode node = doc.CreateNode(XmlNodeType.Element, "FileKeySets", "");
			
			if (parentNode == null) 
			{
				// With no parent, the node becomes the document element. An XmlDocument takes only
				// one, so a second call on the same document without a parent throws.
				doc.AppendChild(node);
			}
			else 
			{
				parentNode.AppendChild(node);
			}
			
			CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());
			// bool.ToString writes "True" or "False", which LoadFromDOM lower-cases before
			// comparing.
			CMiscUtil.AddChildElement(doc, node, "Loaded", Loaded.ToString());
			
			foreach (FileKeySet onekeySet in this)
			{
				onekeySet.SaveToDOM(doc, node);
			}
			ECMAPILog.LogExit();
			return true;
		}
		/// <summary>
		/// Loads the FileKeySets from the node passed in.
		/// The node should correspond to the FileKeySet node in the internal DOM format.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		internal bool LoadFromDOM(XmlNode node) 
		{
			ECMAPILog.LogEntry();
			
			uint version = 0;
			
			// Check the class version
			string data;
			XmlNode node2 = node.SelectSingleNode("CLASSVERSION");
			if (node2 == null) 
			{
				throw new System.Exception("Expected CLASSVERSION missing");
			}
			
			data = node2.InnerText;
			// Non-numeric text throws FormatException and a negative number throws
			// OverflowException. Any version up to CLASSVERSION is accepted.
			version = Convert.ToUInt32(data);
			
			// Check to see if the class version is supported
			if (version > CLASSVERSION) 
			{
				throw new System.Exception("Attempted to load unsupported version");
			}
			
			// Ok, this is where the good stuff happens...
			// Now that we have verified the version, let's load up
			// the FileKeySets in DOM format
			
			// First traverse the DOM, check which sub-objects need to be loaded
			if (node.HasChildNodes) 
			{
				// Children are matched by exact element name, and unknown ones, CLASSVERSION
				// included, are skipped. Existing items are kept, so loading the same node twice
				// duplicates them.
				XmlNodeList nodeList = node.ChildNodes;
				int index;
				for (index = 0; index < nodeList.Count; index++) 
				{
					XmlNode realNode = nodeList[index];
					
					string name = realNode.Name;
					
					// Load the FileKeySets from the node
					// This loop will look for specific nodes in the DOM
					// that it understands.
                    if (name == "Loaded")
					{
						data = realNode.InnerText.ToLower(); // Need to lower case: could be "True"
						_Loaded = (data == "true");
					}
                    else if (name == "FileKeySet")
					{
						// FileKeySet.LoadFromDOM may throw on a bad child. Sets added before the
						// throw remain in the collection.
						FileKeySet aKeySet = new FileKeySet();
						aKeySet.LoadFromDOM(realNode);
						
						Add(aKeySet);
					}
							
				}
			}
			
			ECMAPILog.LogExit();
			return true;
		}
		/*
		 *  Also note that, this is another reason why LoadFromDOM() is useful :
		 *  Loading the FileKeySets from XML is too complex with custom code.
		 */
		internal void CustomLoadFromXML(string sXML) 
		{
			ECMAPILog.LogEntry();
			
			bool bErrorDetected = false;
			int hr = 0;
			string sErrorDesc = "";
			
			try 
			{
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.XmlResolver = null;
				xmldoc.LoadXml(sXML);
				
				// Only Set elements under /BelvaRex/FilterData are read. A document without them
				// leaves the collection unchanged and raises no error.
				XmlNodeList oNodeList = xmldoc.SelectNodes("/BelvaRex/FilterData/Set");
				
				if (oNodeList != null) 
				{
					string sIndex;
					string sKeyType;
					string sFilter;
					XmlNode oAttribute;
					
					string sName;
					string sDataType;
					
					foreach (XmlNode theNode in oNodeList) 
					{
						// These are the attributes
						sIndex = "0";
						// Missing attributes default to index "0" and an empty keytype and filter.
						// A non-numeric index throws and is reported through the catch below.
						sKeyType = "";
						sFilter = "";
						
						XmlAttributeCollection oAttributes = theNode.Attributes;
						
						oAttribute = oAttributes.GetNamedItem("index");
						if (oAttribute != null) 
						{
							sIndex = oAttribute.Value;
						}
						
						oAttribute = oAttributes.GetNamedItem("keytype");
						if (oAttribute != null) 
						{
							sKeyType = oAttribute.Value;
						}
						
						oAttribute = oAttributes.GetNamedItem("filter");
						if (oAttribute != null) 
						{
							sFilter = oAttribute.Value;
						}
						
						// Create a new temp keySet
						FileKeySet oNewKeySet = new FileKeySet();
						
						// Set the sets
						oNewKeySet._Index = Convert.ToInt32(sIndex);
						oNewKeySet._KeyType = sKeyType;
						oNewKeySet._Filter = sFilter;
						
						// Add to the collection
						Add(oNewKeySet);
						
						// The set was already added above. Its keys go into that same object, so
						// they appear in the collection.
						XmlNodeList oKeyNodeList = theNode.SelectNodes("Value");
						
						if (oKeyNodeList != null) 
						{
							foreach (XmlNode theKeyNode in oKeyNodeList) 
							{
								// These are the attributes
								oAttributes = theKeyNode.Attributes;
								string theStr = "";
								
								// this is the value
								theStr = theKeyNode.InnerText;
								sDataType = "";
								sName = "";
								// Reset for every Value, so a key without its own keytype
								// attribute gets an empty string, not the set's keytype or the
								// previous key's.
								sKeyType = "";
								
								// Looked up by the qualified name "dt:dt", so the attribute prefix
								// must be exactly dt.
								oAttribute = oAttributes.GetNamedItem("dt:dt");
								if (oAttribute != null) 
								{
									sDataType = oAttribute.Value;
								}
								
								oAttribute = oAttributes.GetNamedItem("Name");
								if (oAttribute != null) 
								{
									sName = oAttribute.Value;
								}
								
								oAttribute = oAttributes.GetNamedItem("keytype");
								if (oAttribute != null) 
								{
									sKeyType = oAttribute.Value;
								}
								
								// Add the FileKey object to the set
								FileKey oKeyValue = new FileKey();
								
								// Setting these data members means we're not doing
								// sanity checking - but the FileKeySets are valid anyway
								// since its our Xml.
								oKeyValue._Name = sName;
								oKeyValue._Value = theStr;
								oKeyValue.SetDataTypeFromXMLType(sDataType);
								oKeyValue._KeyType = sKeyType;
								
								oNewKeySet.Add(oKeyValue);
							} // foreach theKeyNode 
						} // if oKeyNodeList != nothing 
					} // foreach theNode
				} // if oNodeList
			} // try
			catch (Exception theException) 
			{
				// Any exception, XML parse errors included, becomes an ECMException with
				// GeneralException and the original message. Sets added before the failure stay in
				// the collection.
				hr = (int)ECMErrorCode.GeneralException;
				sErrorDesc = theException.Message;
				
				bErrorDetected = true;
			} // catch
			
			if (bErrorDetected) 
			{
				// Raised outside the try, so the catch above cannot intercept its own
				// ECMException.
				ECMException.DoThrow(new ECMException(hr, sErrorDesc));
			}
			
			ECMAPILog.LogExit();
		}
		/// <summary>
		///  Verfies that the ECM object has been initialized
		/// </summary>
		internal void ValidateECM() 
		{
			ECMAPILog.LogEntry();
			
			if (ECMInstance == null) 
			{
				int hr = 0;
				string sError = "";
				ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref hr, ref sError);
				ECMException.DoThrow(new ECMException(hr, sError));
			}
			ECMAPILog.LogExit();
		}
		
		/// <summary>
		/// Explicit implementation, so callers going through IFileKeySets_api get the runtime type
		/// of this object.
		/// </summary>
		System.Type IFileKeySets_api.GetType()
		{
			return base.GetType();
		}
	}
}
