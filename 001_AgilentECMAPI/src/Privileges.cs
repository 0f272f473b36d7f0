/*
 * Holds an ordered list of Privilege objects for one role, filled either by LoadFromECM, which
 * hands the collection to the ECM, or from XML. The Loaded flag records that a fill has happened,
 * and Role checks it to avoid loading twice. SaveToDOM writes a Privileges element containing the
 * version, the flag and one child element per entry. LoadFromDOM reads the same layout and appends
 * what it finds.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Collections;


namespace Agilent.ECMAPI
{
	using TOKEN = System.String;

	[ProgId("Agilent.ECMAPI.Privileges")]
	[Guid("50408397-D57C-4834-8F75-A01DA95219B7")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Privileges: System.Collections.CollectionBase, IPrivileges, IPrivileges_api
	{
		#region Constants
		internal const uint CLASSVERSION = 1;
		#endregion

		#region Members
		ECM m_ecm = null;
		/// <summary>
		/// Set to true by LoadFromECM after the fill, or by loading a Loaded element of "true".
		/// Clear does not touch it.
		/// </summary>
		bool m_loadedFromECM = false;
		/// <summary>
		/// The role the list was last loaded for. It starts as a fresh ECMObjectID.
		/// </summary>
		ECMObjectID m_roleID = new ECMObjectID();
		#endregion

		#region Construction

		public Privileges()
		{
			ECMAPILog.LogEntry();

			m_ecm = null;
			m_loadedFromECM = false;

			ECMAPILog.LogExit();
		}

		public Privileges(ECM ecm)
		{
			ECMAPILog.LogEntry();

			m_ecm = ecm;
			m_loadedFromECM = false;

			ECMAPILog.LogExit();
		}

		#endregion

		public bool Loaded
		{
			get { return m_loadedFromECM; }
		}
		internal bool _Loaded
		{
			set { m_loadedFromECM = value; }
		}

		public ECMObjectID RoleID
		{
			get { return m_roleID; }
		}
		internal ECMObjectID _RoleID
		{
			set { m_roleID = value; }
		}

		/// <summary>
		/// When ECM.IsFriend rejects the token, nothing changes and false is returned.
		/// CustomSet_RoleID behaves the same way.
		/// </summary>
		public bool CustomSet_Loaded(TOKEN token, bool value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_Loaded = value;
			return true;
		}
		public bool CustomSet_RoleID(TOKEN token, IECMObjectID value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_RoleID = (ECMObjectID)value;
			return true;
		}


        #region IPrivileges Members

        public IECM ixECMInstance
        {
            get
            {
                return this.ECMInstance;
            }
            set
            {
				this.ECMInstance = (ECM)value;
            }
        }

		public ECM ECMInstance
		{
			get { return m_ecm; }
			set { m_ecm = value; }
		}

        public IECMObjectID ixRoleID
        {
            get { return this.RoleID; }
        }

        public void ixLoadFromECM(IECMObjectID roleID)
        {
            this.LoadFromECM((ECMObjectID)roleID);
        }

        public IPrivileges ixCopy()
        {
            return this.Copy();
        }

        public void ixCopyFrom(IPrivileges privileges)
        {
            this.CopyFrom((Privileges)privileges);
        }

        #endregion

        #region Strongly Typed List Members

		public void Add(Privilege item)
        {
			// Duplicates are allowed, so adding the same object twice stores it twice.
			this.List.Add(item);
        }
		public void Remove(Privilege item)
        {
            // Matching uses Privilege's equality, which is reference identity because that class
            // does not override Equals. CollectionBase throws ArgumentException when the item is
            // not in the list.
            this.List.Remove(item);
        }
		public Privilege this[int index]
        {
			// The cast relies on every stored item being a Privilege, which Add and this indexer's
			// setter ensure.
			get { return (Privilege)this.List[index]; }
			set { this.List[index] = value; }
        }

        #endregion

        #region IECMPrivileges Members

        public int ixCount
        {
            get { return this.Count; }
        }

			   public void ixAdd(IPrivilege item)
        {
			this.Add((Privilege)item);
        }

			   public void ixRemove(IPrivilege item)
        {
			this.Remove((Privilege)item);
        }

			   public IPrivilege ixItem(int index)
        {
            return this[index];
        }

        #endregion

        /// <summary>
        /// With no ECM, the method returns at once and leaves the list, RoleID and Loaded
        /// untouched.
        /// </summary>
        public void LoadFromECM(ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();

			ECM oECM = this.ECMInstance;
            if (oECM == null)
            {
                ECMAPILog.LogExit();
                return;
            }

            if (roleID == null)
            {
                // A null role keeps the existing ID object but sets its text to empty. That
                // emptied ID is what internalGetPrivileges then receives.
                m_roleID.StringValue = "";
            }
            else
            {
                m_roleID = roleID;
            }

            // The ECM fills this collection in place. Nothing here clears the list first.
            oECM.internalGetPrivileges(m_roleID, this);

            // The list is marked loaded only after the call returns. If the call throws, Loaded
            // stays false and a later GetPrivileges on the role tries again.
            this._Loaded = true;

            ECMAPILog.LogExit();
        }

		#region Internal methods
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();

            SaveToDOM(doc, null);    // document becomes root node

            ECMAPILog.LogExit();

            return doc.InnerXml;
        }

        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            XmlNode node = null;

            // This accepts a root named "Roles" or "Privileges", the name SaveToXML writes.
            node = 			doc.SelectSingleNode("Roles"); // the server returns this node name for privilege data
            if (node == null)
            {
                node = doc.SelectSingleNode("Privileges");
            }
            if (node != null)
            {
                LoadFromDOM(node);
            }

            ECMAPILog.LogExit();
        }

		public Privileges Copy()
		{
			Privileges newPriv = new Privileges();
			newPriv.CopyFrom(this);
			return newPriv;
		}
		public void CopyFrom(Privileges oPrivileges)
		{
			// Clearing first makes this list mirror the source instead of appending to its earlier
			// contents.
			this.Clear();
			
			m_ecm = oPrivileges.m_ecm;
			m_loadedFromECM = oPrivileges.m_loadedFromECM;

            // copy the privilege list
			foreach (Privilege privilege in oPrivileges)
			{
				// Each entry is copied, so edits to the copied privileges do not affect the source
				// list.
				this.Add(privilege.Copy());
			}
		}
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
			ECMAPILog.LogEntry();

			XmlNode privilegesNode;

			privilegesNode = doc.CreateNode(XmlNodeType.Element, "Privileges", "");
            if (parentNode == null) // assume document node
                doc.AppendChild(privilegesNode);
            else
                parentNode.AppendChild(privilegesNode);

			CMiscUtil.AddChildElement(doc, privilegesNode, "CLASSVERSION", CLASSVERSION.ToString());
			// Written as "True" or "False". LoadFromDOM lowers the text before comparing, so both
			// values round-trip.
			CMiscUtil.AddChildElement(doc, privilegesNode, "Loaded", this.Loaded.ToString());

			foreach (Privilege privilege in this)
			{
				// Each entry adds its own Privilege element under this node, in list order.
				privilege.SaveToDOM(doc,privilegesNode);
			}
            ECMAPILog.LogExit();
			return true;
		}

		/// <summary>
		/// Existing entries are not removed, so loading twice into one collection yields each
		/// privilege twice.
		/// </summary>
		internal bool LoadFromDOM(System.Xml.XmlNode node)
		{
			ECMAPILog.LogEntry();

			UInt32 version = 0;
			string sValue = "";

			//
			// Version
			//
			XmlNode vernode = node.SelectSingleNode("CLASSVERSION");
			if (vernode == null)
			{
				throw new Exception("Expected CLASSVERSION missing");
			}

			sValue = vernode.InnerText;
			version = Convert.ToUInt32(sValue);
			if (version > CLASSVERSION)
			{
				throw new Exception("Attempted to load unsupported version");
			}

			//
			// Child Nodes
			//
			if (node.HasChildNodes)
			{
				XmlNodeList childlist = node.ChildNodes;
				for (int nCount = 0; nCount < childlist.Count; nCount++)
				{
					XmlNode childnode = childlist[nCount];
					string name = childnode.Name;
					switch (name)
					{
						case "Loaded":
							sValue = childnode.InnerText.ToLower();
							// Only "true", in any letter case, sets the flag. "1" or an empty
							// element sets it to false.
							this._Loaded = ((sValue == "true") ? true : false);
							break;
						case "Privilege":
							// Each new entry gets this collection's ECM, reads its fields and is
							// then appended. A Privilege element that fails its version check
							// throws before it is added, and entries added earlier remain.
							Privilege newPriv = new Privilege(this.m_ecm);
							newPriv.LoadFromDOM(childnode);
							this.Add(newPriv);
							break;
						default:
							// ignore elements that we don't recognize
							break;
					}
				}
			}
            
            ECMAPILog.LogExit();

			return true;
		}

		#endregion

        #region IPrivileges_api Members

        System.Type IPrivileges_api.GetType()
        {
            // Returns the runtime type of this object.
            return base.GetType();
        }


        #endregion
    }
}
