/*
 * Keeps an ordered list of MetaBase objects that is filled either from the ECM or from XML, and
 * records in Loaded whether an ECM load has run. LoadFromECM hands the list itself to the ECM.
 * SaveToDOM writes every item through MetaBase.SaveToDOM under one MetaBases element. LoadFromDOM
 * builds a new MetaBase, bound to this collection's ECM, for each MetaBase child.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	[ClassInterface(ClassInterfaceType.None), ProgId("Agilent.ECMAPI.MetaBases"), Guid("5C4625A0-DC74-4886-A4EB-B44BDC5F45DC")]
	public class MetaBases : System.Collections.CollectionBase, IMetaBases, IMetaBases_api
	{
		/// <summary>
		/// Highest format version LoadFromDOM accepts; also written as CLASSVERSION on save.
		/// </summary>
		internal const uint CLASSVERSION = 1;
		private ECM m_ecm;
		/// <summary>
		/// Set by LoadFromECM once the ECM call returns, by CustomSet_Loaded, or from the Loaded
		/// element in XML.
		/// </summary>
		private bool m_loadedFromECM;
		public bool Loaded
		{
			get
			{
				return m_loadedFromECM;
			}
		}
		public MetaBases()
		{
		  ECMAPILog.LogEntry();
			m_ecm = null;
			m_loadedFromECM = false;
		  ECMAPILog.LogExit();
		}

		public MetaBases(ECM ecm)
		{
		  ECMAPILog.LogEntry();
			m_ecm = ecm;
			m_loadedFromECM = false;
		  ECMAPILog.LogExit();
		}
		/// <summary>
		/// Setting this only swaps the reference; items already in the list keep the ECM they were
		/// built with.
		/// </summary>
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
		internal bool _Loaded
		{
			set
			{
				m_loadedFromECM = value;
			}
		}
		public bool CustomSet_Loaded(string token, bool value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_Loaded = value;
			return true;
		}
		public void Add(MetaBase item)
		{
			this.List.Add(item);
		}

		/// <summary>
		/// CollectionBase.Remove throws ArgumentException when the item is not in the list.
		/// </summary>
		public void Remove(MetaBase item)
		{
			this.List.Remove(item);
		}

		/// <summary>
		/// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException.
		/// </summary>
		public MetaBase this[int index]
		{
			get { return (MetaBase)this.List[index]; }
			set { List[index] = value; }
		}
		/// <summary>
		/// Without an ECM it returns at once and Loaded stays false. The list is not cleared
		/// beforehand.
		/// </summary>
		public void LoadFromECM()
		{
		  ECMAPILog.LogEntry();
			ECM ecm = this.ECMInstance;
			if (ecm == null)
			{
			  ECMAPILog.LogExit();
				return;
			}
			ecm.internalGetMetaBases(this);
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
			System.Xml.XmlNode metaBasesNode = doc.SelectSingleNode("MetaBases");
			if (metaBasesNode != null)
				LoadFromDOM(metaBasesNode);
		  ECMAPILog.LogExit();
		}

	public IECM ixECMInstance { set{ this.ECMInstance = (ECM)value; } get { return this.ECMInstance; } }
	public int ixCount { get { return this.Count; } } 
	/// <summary>
	/// The cast throws InvalidCastException for an IMetaBase that is not a MetaBase.
	/// </summary>
	public void ixAdd(IMetaBase item) { this.Add((MetaBase)item); }
	public void ixRemove(IMetaBase item) { this.Remove((MetaBase)item); }
	public IMetaBase ixItem(int index) { return this[index]; }

		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
		  ECMAPILog.LogEntry();
			XmlNode root = doc.CreateNode(XmlNodeType.Element, "MetaBases", "");
			if (parentNode == null)
				doc.AppendChild(root);
			else
				parentNode.AppendChild(root);

			CMiscUtil.AddChildElement(doc, root, "CLASSVERSION", CLASSVERSION.ToString());
			// bool.ToString writes "True" or "False", which LoadFromDOM reads back after lowering
			// the case.
			CMiscUtil.AddChildElement(doc, root, "Loaded", this.Loaded.ToString());
			foreach (MetaBase mb in this)
				mb.SaveToDOM(doc, root);
		  ECMAPILog.LogExit();
			return true;
		}
		/// <summary>
		/// Same version rule as MetaBase.LoadFromDOM. Items are appended, in document order, to
		/// whatever the list already holds.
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
			if (version > MetaBases.CLASSVERSION)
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
							// Any text other than a case-insensitive "true", including an empty
							// element, gives false.
							val = childNode.InnerText.ToLower();
							_Loaded = ((val == "true") ? true : false);
							break;
						case "MetaBase":
							MetaBase mb = new MetaBase(m_ecm);
							mb.LoadFromDOM(childNode);
							this.Add(mb);
							break;
					}
				}
			}
		  ECMAPILog.LogExit();
			return true;
		}

		#region IMetaBases_api Members

		/// <summary>
		/// Inside this explicit implementation, this.GetType() resolves to Object.GetType, so it
		/// returns the runtime type instead of calling itself.
		/// </summary>
		Type IMetaBases_api.GetType() 
		{
			return this.GetType();
		}

		#endregion
	}
}
