/*
 * Keeps the ordered MetaCategory list for one MetaBase, along with that parent's ID and whether
 * the list has been loaded from the ECM. MetaBase.GetMetaCategories calls LoadFromECM with its own
 * ID, which this class stores before asking the ECM to fill the list. SaveToDOM writes Loaded and
 * MetaBaseID ahead of the items, so LoadFromDOM can restore both. Each MetaCategory child is
 * rebuilt against this collection's ECM.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	/// <summary>
	/// Represents a collection of MetaCategory objects
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), ProgId("Agilent.ECMAPI.MetaCategories"), Guid("3AF42338-CA16-48c2-A50D-B2486B08BA00")]
	public class MetaCategories : System.Collections.CollectionBase, IMetaCategories, IMetaCategories_api
	{
		/// <summary>
		/// Highest format version LoadFromDOM accepts; also written as CLASSVERSION on save.
		/// </summary>
		internal const uint CLASSVERSION = 1;
		private ECM m_ecm = null;
		private bool m_loadedFromECM = false;
		/// <summary>
		/// Stays 0 until one of three things sets it: LoadFromECM running with an ECM,
		/// CustomSet_MetaBaseID, or a non-empty MetaBaseID element.
		/// </summary>
		private int m_metaBaseID = 0;

		/// <summary>
		/// Let the client know whether loading was done from ECM [YES/NO]
		/// </summary>
		public bool Loaded { get { return m_loadedFromECM; } }
		/// <summary>
		/// ID of parent MetaBase this collection is for.
		/// </summary>
		public int MetaBaseID { get { return m_metaBaseID; } }


		internal bool _Loaded
		{
			set
			{
				m_loadedFromECM = value;
			}
		}
		internal int _MetaBaseID
		{
			set
			{
				m_metaBaseID = value;
			}
		}
		/// <summary>
		/// Set method for private variable as required by the ECMAPI.
		/// </summary>
		/// <param name="token">Security token, checked with ECM.IsFriend</param>
		/// <param name="value">Value to set</param>
		/// <returns>True if the token was accepted and the value set</returns>
		public bool CustomSet_Loaded(string token, bool value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_Loaded = value;
			return true;
		}
		/// <summary>
		/// Set method for private variable as required by the ECMAPI.
		/// </summary>
		/// <param name="token">Security token, checked with ECM.IsFriend</param>
		/// <param name="value">Value to set</param>
		/// <returns>True if the token was accepted and the value set</returns>
		public bool CustomSet_MetaBaseID(string token, int value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_MetaBaseID = value;
			return true;
		}

		/// <summary>
		/// CollectionBase rejects a null item with ArgumentNullException.
		/// </summary>
		public void Add(MetaCategory item)
		{
			this.List.Add(item);
		}

		public void Remove(MetaCategory item)
		{
			// Throws ArgumentException when the item is not in the list.
			this.List.Remove(item);
		}

		/// <summary>
		/// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException.
		/// </summary>
		public MetaCategory this[int index]
		{
			get { return (MetaCategory)this.List[index]; }
			set { List[index] = value; }
		}
		public MetaCategories()
		{
		  ECMAPILog.LogEntry();
			m_ecm = null;
			m_loadedFromECM = false;
		  ECMAPILog.LogExit();
		}

		public MetaCategories(ECM ecm)
		{
		  ECMAPILog.LogEntry();
			m_ecm = ecm;
			m_loadedFromECM = false;
		  ECMAPILog.LogExit();
		}

		public ECM ECMInstance
		{
			set
			{
				m_ecm = value;
			}
			get
			{
				return m_ecm;
			}
		}
		/// <summary>
		/// With no ECM it returns before MetaBaseID or Loaded change. The ID is stored before the
		/// ECM call, so a later SaveToDOM records which MetaBase the items belong to. Existing
		/// items are not cleared.
		/// </summary>
		public void LoadFromECM(int metaBaseID)
		{
		  ECMAPILog.LogEntry();
			ECM ecm = this.ECMInstance;
			if (ecm == null)
			{
			  ECMAPILog.LogExit();
				return;
			}
			this.m_metaBaseID = metaBaseID;
			ecm.internalGetMetaCategories(this.m_metaBaseID, this);
			this._Loaded = true;
		  ECMAPILog.LogExit();
		}
		public string SaveToXML()
		{
		  ECMAPILog.LogEntry();
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			SaveToDOM(doc, null);
		  ECMAPILog.LogExit();
			return doc.InnerXml;
		}

		public void LoadFromXML(string data)
		{
		  ECMAPILog.LogEntry();
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(data);
			// Any root element other than MetaCategories is ignored without error.
			System.Xml.XmlNode metaCategoriesNode = doc.SelectSingleNode("MetaCategories");
			if (metaCategoriesNode != null)
				LoadFromDOM(metaCategoriesNode);
		  ECMAPILog.LogExit();
		}


	public IECM ixECMInstance { set{ this.ECMInstance = (ECM)value; } get { return this.ECMInstance; } }
	public int ixMetaBaseID { get { return this.MetaBaseID; } }
	public int ixCount { get { return this.Count; } }  
	/// <summary>
	/// The cast throws InvalidCastException for an IMetaCategory that is not a MetaCategory.
	/// </summary>
	public void ixAdd(IMetaCategory item) { this.Add((MetaCategory)item); }
	public void ixRemove(IMetaCategory item) { this.Remove((MetaCategory)item); }
	public IMetaCategory ixItem(int index) { return this[index]; }

		/// <summary>
		/// Writes CLASSVERSION, Loaded as "True" or "False", MetaBaseID, then one element per
		/// MetaCategory. A null parent makes this the document element, which a document may have
		/// only once.
		/// </summary>
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
		  ECMAPILog.LogEntry();
			XmlNode root = doc.CreateNode(XmlNodeType.Element, "MetaCategories", "");
			if (parentNode == null)
				doc.AppendChild(root);
			else
				parentNode.AppendChild(root);

			CMiscUtil.AddChildElement(doc, root, "CLASSVERSION", CLASSVERSION.ToString());
			CMiscUtil.AddChildElement(doc, root, "Loaded", this.Loaded.ToString());
			CMiscUtil.AddChildElement(doc, root, "MetaBaseID", this.MetaBaseID.ToString());
			foreach(MetaCategory mc in this)
				mc.SaveToDOM(doc, root);
		  ECMAPILog.LogExit();
			return true;
		}
		/// <summary>
		/// Same version rule as the other LoadFromDOM methods: a missing or higher CLASSVERSION
		/// throws. Items are appended after any already held.
		/// </summary>
		internal bool LoadFromDOM(XmlNode node)
		{
		  ECMAPILog.LogEntry();
			uint version = 0;
			string val;
			XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
			if (versionNode == null)
				throw new Exception("Expected CLASSVERSION missing");
			val = versionNode.InnerText;
			version = Convert.ToUInt32(val);
			if (version > MetaCategories.CLASSVERSION)
				throw new Exception("Attempted to load unsupported version");
			if (node.HasChildNodes)
			{
				XmlNodeList children = node.ChildNodes;
				for (int i = 0; i < children.Count; ++i)
				{
					XmlNode childNode = children[i];
					switch (childNode.Name)
					{
						case "Loaded":
							// Any text other than a case-insensitive "true" gives false.
							val = childNode.InnerText.ToLower();
							_Loaded = ((val == "true") ? true : false);
							break;
						case "MetaBaseID":
							val = childNode.InnerText;
							// An empty element keeps the current value instead of letting
							// Convert.ToInt32 throw; for example, <MetaBaseID/> leaves 0 on a new
							// collection.
							if (val.Length > 0)
								_MetaBaseID = Convert.ToInt32(val);
							break;
						case "MetaCategory":
							// The MetaCategory(ECM) constructor runs InitWithECM even when the ECM
							// is null, so each item has an empty attribute collection before its
							// XML is read.
							MetaCategory mc = new MetaCategory(m_ecm);
							mc.LoadFromDOM(childNode);
							this.Add(mc);
							break;
					}
				}
			}
		  ECMAPILog.LogExit();
			return true;
		}
		#region IMetaCategories_api Members

		/// <summary>
		/// Returns the runtime type through Object.GetType rather than calling itself.
		/// </summary>
		Type IMetaCategories_api.GetType() 
		{
			return this.GetType();
		}

		#endregion
	}
}
