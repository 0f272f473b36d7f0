/*
 * Holds one MetaBase record (an ID, a name, a type and a type name) with a lazily loaded
 * MetaCategories collection, and copies both to and from XML. Binding an ECM through the
 * constructor or ECMInstance creates a fresh, unloaded category collection. The first time
 * GetMetaCategories finds that collection unloaded, it asks it to load from the ECM by this
 * object's ID. SaveToXML and LoadFromXML wrap SaveToDOM and LoadFromDOM, which nest the
 * collection's own element inside the MetaBase element.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	[ClassInterface(ClassInterfaceType.None), ProgId("Agilent.ECMAPI.MetaBase"), Guid("A5CF84D8-1D46-4b1d-AA2E-0EE84FC28DB7")]
	public class MetaBase : IMetaBase, IMetaBase_api
	{
		/// <summary>
		/// Highest format version LoadFromDOM accepts; SaveToDOM writes it as the CLASSVERSION
		/// element.
		/// </summary>
		internal const uint CLASSVERSION = 1;
		/// <summary>
		/// Leaves the ECM and the category collection null, so SaveToDOM writes no MetaCategories
		/// element until an ECM is set through ECMInstance.
		/// </summary>
		public MetaBase()
		{
			ECMAPILog.LogEntry();
			ECMAPILog.LogExit();
		}
		public MetaBase(ECM oECM)
		{
			ECMAPILog.LogEntry();
			InitWithECM(oECM);
			ECMAPILog.LogExit();
		}

		private ECM m_ecm = null;
		private int m_id = 0;
		private string m_name = "";
		private string m_type = "";
		private string m_typeName = "";
		private MetaCategories m_categories = null;

		/// <summary>
		/// Setting this goes through InitWithECM, which replaces the category collection with a
		/// new, unloaded one, so any categories already loaded are dropped.
		/// </summary>
		public ECM ECMInstance
		{
			set
			{
				InitWithECM(value);
			}
			get
			{
				return m_ecm;
			}
		}
		public int ID
		{
			get
			{
				return m_id;
			}
		}
		public string Name
		{
			get
			{
				return m_name;
			}
		}
		public string Type
		{
			get
			{
				return m_type;
			}
		}
		public string TypeName
		{
			get
			{
				return m_typeName;
			}
		}
		internal int _ID
		{
			set
			{
				m_id = value;
			}
		}
		internal string _Name
		{
			set
			{
				m_name = value;
			}
		}
		internal string _Type
		{
			set
			{
				m_type = value;
			}
		}
		internal string _TypeName
		{
			set
			{
				m_typeName = value;
			}
		}
		/// <summary>
		/// Returns false and leaves ID unchanged when ECM.IsFriend rejects the token; otherwise it
		/// stores the value and returns true. The other CustomSet methods follow the same pattern,
		/// and they are the public route to the internal underscore setters.
		/// </summary>
		public bool CustomSet_ID(string token, int value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_ID = value;
			return true;
		}
		public bool CustomSet_Name(string token, string value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_Name = value;
			return true;
		}
		public bool CustomSet_Type(string token, string value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_Type = value;
			return true;
		}
		public bool CustomSet_TypeName(string token, string value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_TypeName = value;
			return true;
		}
		public string SaveToXML()
		{
			ECMAPILog.LogEntry();
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			SaveToDOM(doc, null);
			ECMAPILog.LogExit();
			return doc.InnerXml;
		}

		/// <summary>
		/// Only a document whose root element is MetaBase is read; any other root is ignored
		/// without error, while malformed XML makes LoadXml throw an XmlException.
		/// </summary>
		public void LoadFromXML(string data)
		{
			ECMAPILog.LogEntry();
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// A null resolver keeps the parser from fetching external DTDs or entities.
			doc.XmlResolver = null;
			doc.LoadXml(data);
			System.Xml.XmlNode metaBaseNode = doc.SelectSingleNode("MetaBase");
			if (metaBaseNode != null)
				LoadFromDOM(metaBaseNode);
			ECMAPILog.LogExit();
		}


	/// <summary>
	/// The cast throws InvalidCastException when the IECM passed is not an ECM.
	/// </summary>
	public IECM ixECMInstance { set{ this.ECMInstance = (ECM)value; } get { return this.ECMInstance; } }
	public IMetaCategories ixGetMetaCategories() { return this.GetMetaCategories(); }

		/// <summary>
		/// Categories are fetched by this ID only while the collection reports Loaded false, so
		/// later calls return the same collection without going back to the ECM. A collection
		/// restored from XML with Loaded true is returned as it was saved.
		/// </summary>
		public MetaCategories GetMetaCategories()
		{
		  ECMAPILog.LogEntry();
			ValidateECM();
			if (m_categories.Loaded == false)
			  m_categories.LoadFromECM(this.ID);
		  ECMAPILog.LogExit();
			return m_categories;
		}
		/// <summary>
		/// With a null parent the MetaBase element becomes the document element, and an XmlDocument
		/// may have only one; SaveToXML always passes a new document. Children are written as
		/// CLASSVERSION, ID, Name, Type, TypeName, then the categories.
		/// </summary>
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
		  ECMAPILog.LogEntry();
			XmlNode root = doc.CreateNode(XmlNodeType.Element, "MetaBase", "");
			if (parentNode == null)
				doc.AppendChild(root);
			else
				parentNode.AppendChild(root);

			CMiscUtil.AddChildElement(doc, root, "CLASSVERSION", CLASSVERSION.ToString());
			CMiscUtil.AddChildElement(doc, root, "ID", this.ID.ToString());
			CMiscUtil.AddChildElement(doc, root, "Name", this.Name);
			CMiscUtil.AddChildElement(doc, root, "Type", this.Type);
			CMiscUtil.AddChildElement(doc, root, "TypeName", this.TypeName);
			if (m_categories != null)
				m_categories.SaveToDOM(doc, root);
		  ECMAPILog.LogExit();
			return true;
		}
		internal bool LoadFromDOM(XmlNode node)
		{
		  ECMAPILog.LogEntry();
			uint version = 0;
			string val;
			// A missing CLASSVERSION throws. A version above CLASSVERSION also throws, so "1"
			// loads and "2" does not, and Convert.ToUInt32 throws on non-numeric or negative text.
			// Children are then applied in document order, and unrecognised names, CLASSVERSION
			// among them, are skipped.
			XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
			if (versionNode == null)
				throw new Exception("Expected CLASSVERSION missing");
			val = versionNode.InnerText;
			version = Convert.ToUInt32(val);
			if (version > MetaBase.CLASSVERSION)
				throw new Exception("Attempted to load unsupported version");
			if (node.HasChildNodes)
			{
				XmlNodeList children = node.ChildNodes;
				for (int i = 0; i < children.Count; ++i)
				{
					XmlNode childNode = children[i];
					switch (childNode.Name)
					{
						case "ID":
							val = childNode.InnerText;
							// Convert.ToInt32 throws on empty or non-numeric text.
							this._ID = Convert.ToInt32(val);
							break;
						case "Name":
							val = childNode.InnerText;	
							this._Name = val;
							break;
						case "Type":
							val = childNode.InnerText;
							this._Type = val;
							break;
						case "TypeName":
							val = childNode.InnerText;
							this._TypeName = val;
							break;
						case "MetaCategories":
							// An existing collection is kept, so MetaCategories.LoadFromDOM adds
							// these categories after any it already holds.
							if (m_categories == null)
								m_categories = new MetaCategories(m_ecm);
							m_categories.LoadFromDOM(childNode);
							break;
					}
				}
			}
		  ECMAPILog.LogExit();
			return true;
		}
		internal void InitWithECM(ECM oECM)
		{
		  ECMAPILog.LogEntry();
			m_ecm = oECM;
			m_categories = new MetaCategories(oECM);
		  ECMAPILog.LogExit();
		}
		/// <summary>
		/// When no ECM is bound, it looks up the code and text for ECMErrorCode.ECMNotSet and
		/// passes an ECMException built from them to ECMException.DoThrow; with an ECM it does
		/// nothing.
		/// </summary>
		internal void ValidateECM()
		{
		  ECMAPILog.LogEntry();
			if (this.ECMInstance == null)
			{
				int errCode = 0;
				string errText = "";
				ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref errCode, ref errText);
				ECMException.DoThrow(new ECMException(errCode, errText));
			}
		  ECMAPILog.LogExit();
		}
	}
}
