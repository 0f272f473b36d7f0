/*
 * Holds one category's ID and name plus a lazily loaded MetaAttributes collection, and copies them
 * to and from XML. Binding an ECM through the constructor or ECMInstance creates a fresh attribute
 * collection. The first time GetMetaAttributes or GetMetaAtributes finds that collection reporting
 * Loaded false, it loads it from the ECM by this category's ID. SaveToDOM nests the collection's
 * element inside the MetaCategory element, and LoadFromDOM reads it back.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	/// <summary>
	/// Represents a single MetaCategory object
	/// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("Agilent.ECMAPI.MetaCategory"), Guid("F7A784DC-255E-447f-965C-ED77267EA1E4")]
	public class MetaCategory : IMetaCategory, IMetaCategory_api
	{
		/// <summary>
		/// Highest format version LoadFromDOM accepts; also written as CLASSVERSION on save.
		/// </summary>
		internal const uint CLASSVERSION = 1;
		private ECM m_ecm = null;
		private int m_id = 0;
		private string m_name = "";
		/// <summary>
		/// Setting this goes through InitWithECM, which swaps in a new, unloaded attribute
		/// collection and drops any attributes already loaded.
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
		/// <summary>
		/// Returns false and leaves ID unchanged when ECM.IsFriend rejects the token; otherwise it
		/// stores the value and returns true. CustomSet_Name works the same way.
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
		/// <summary>
		/// Null until an ECM is bound or a MetaAttributes element is loaded; while it is null,
		/// SaveToDOM writes no attributes.
		/// </summary>
		private MetaAttributes m_attributes = null;
		/// <summary>
		/// Leaves the ECM and the attribute collection null.
		/// </summary>
		public MetaCategory()
		{
		  ECMAPILog.LogEntry();
		  ECMAPILog.LogExit();
		}
		public MetaCategory(ECM oECM)
		{
		  ECMAPILog.LogEntry();
			InitWithECM(oECM);
		  ECMAPILog.LogExit();
		}

		/// <summary>
		/// Follows the same steps as GetMetaAttributes; ixGetMetaAttributes calls this one.
		/// </summary>
		public MetaAttributes GetMetaAtributes()
		{
		  ECMAPILog.LogEntry();
			ValidateECM();
			if (m_attributes.Loaded == false)
			  m_attributes.LoadFromECM(this.ID);
		  ECMAPILog.LogExit();
			return m_attributes;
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
		/// Any root element other than MetaCategory is ignored without error; malformed XML makes
		/// LoadXml throw.
		/// </summary>
		public void LoadFromXML(string data)
		{
		  ECMAPILog.LogEntry();
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(data);
			System.Xml.XmlNode mcNode = doc.SelectSingleNode("MetaCategory");
			if (mcNode != null)
				LoadFromDOM(mcNode);
		  ECMAPILog.LogExit();
		}


	public IECM ixECMInstance { set{ this.ECMInstance = (ECM)value; } get { return this.ECMInstance; } }
	public IMetaAttributes ixGetMetaAttributes() { return this.GetMetaAtributes(); }

		/// <summary>
		/// Checks the ECM first, then loads by this ID only while the collection reports Loaded
		/// false, so repeated calls return the same collection without another ECM request.
		/// </summary>
		public MetaAttributes GetMetaAttributes()
		{
		  ECMAPILog.LogEntry();
			ValidateECM();
			if (m_attributes.Loaded == false)
			  m_attributes.LoadFromECM(this.ID);
		  ECMAPILog.LogExit();
			return m_attributes;
		}
		/// <summary>
		/// Children are written as CLASSVERSION, ID, Name, then the attributes. A null parent makes
		/// this the document element, which a document may have only once.
		/// </summary>
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
		  ECMAPILog.LogEntry();
			XmlNode root = doc.CreateNode(XmlNodeType.Element, "MetaCategory", "");
			if (parentNode == null)
				doc.AppendChild(root);
			else
				parentNode.AppendChild(root);

			CMiscUtil.AddChildElement(doc, root, "CLASSVERSION", CLASSVERSION.ToString());
			CMiscUtil.AddChildElement(doc, root, "ID", this.ID.ToString());
			CMiscUtil.AddChildElement(doc, root, "Name", this.Name);
			if (m_attributes != null)
				m_attributes.SaveToDOM(doc, root);
		  ECMAPILog.LogExit();
			return true;
		}
		/// <summary>
		/// A missing CLASSVERSION or one above CLASSVERSION throws. Convert.ToInt32 throws on an
		/// empty or non-numeric ID. Unrecognised child names are skipped.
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
			if (version > MetaCategory.CLASSVERSION)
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
							this._ID = Convert.ToInt32(val);
							break;
						case "Name":
							val = childNode.InnerText;	
							this._Name = val;
							break;
						case "MetaAttributes":
							// An existing attribute collection is kept and loaded into, not
							// replaced.
							if (m_attributes == null)
								m_attributes = new MetaAttributes(m_ecm);
							m_attributes.LoadFromDOM(childNode);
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
			m_attributes = new MetaAttributes(oECM);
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
