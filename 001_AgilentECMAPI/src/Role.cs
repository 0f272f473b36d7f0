/*
 * Holds one role's descriptive fields and its privileges, and moves them to and from XML. The
 * privilege list is created lazily: GetPrivileges requires an ECM, creates an empty Privileges if
 * none exists, and asks it to load from the ECM for this role's ID only while its Loaded flag is
 * false. Assigning an ECM through InitWithECM or ECMInstance replaces the list with a new empty
 * one. SaveToDOM nests the Privileges element inside the Role element, and LoadFromDOM reads it
 * back into the existing list or a new one.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Agilent.ECMAPI
{
	using TOKEN = System.String;

	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("Agilent.ECMAPI.Role")]
	[Guid("366C9D4D-E829-4865-9BB3-6684BE57E940")]
	public class Role: IRole, IRole_api
	{
		#region Constants
		/// <summary>
		/// Saved with every Role element. LoadFromDOM refuses any higher version, so "2" fails to
		/// load here.
		/// </summary>
		internal const uint CLASSVERSION = 1; 
		#endregion

		#region Members
		ECM m_ecm = null;

		string m_name = "";
		string m_description = "";
		/// <summary>
		/// Starts as a fresh ECMObjectID. LoadFromDOM changes its text in place instead of
		/// replacing the object.
		/// </summary>
		ECMObjectID m_ID = new ECMObjectID();
		bool m_availableInFolder = false;
		bool m_isInstrumentRole = false;
		bool m_isProjectRole = false;
		bool m_isSystemRole = false;

		/// <summary>
		/// Stays null after the parameterless constructor until InitWithECM, GetPrivileges,
		/// CopyFrom or a Privileges element in LoadFromDOM creates it.
		/// </summary>
		Privileges m_privileges = null;

		#endregion

		#region Construction

		public Role()
		{
			ECMAPILog.LogEntry();

			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Goes through InitWithECM, so the role starts with an empty, not yet loaded privilege
		/// list bound to ecm.
		/// </summary>
		public Role(ECM ecm)
		{
			ECMAPILog.LogEntry();

            //ECM
			InitWithECM(ecm);

			ECMAPILog.LogExit();
		}
		#endregion

        #region savexml loadxml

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
            // Only a root element named Role is read. Any other root changes nothing and raises no
            // error.
            XmlNode node = 		doc.SelectSingleNode("Role");
            if (node != null)
            {
                LoadFromDOM(node);
            }

            ECMAPILog.LogExit();
        }


        #endregion

        #region ROLE Methods
        /// <summary>
        /// Later calls return the same collection object, so every caller sees changes made to it.
        /// </summary>
        public Privileges GetPrivileges()
        {
            ECMAPILog.LogEntry();

            // Validate data
            ValidateECM();

            // create a privileges collection if this is new role
            if (m_privileges == null)
            {
                // Reached when the role came from the parameterless constructor, or is a copy of
                // such a role.
                m_privileges = new Privileges(m_ecm);
            }

            // Load the privileges
            if (!m_privileges.Loaded)
            {
                // Skipped once the list is loaded, either from the ECM or from XML whose Loaded
                // element is "true", so saved data is not fetched again.
                m_privileges.LoadFromECM(ID);
            }

            ECMAPILog.LogExit();

            return m_privileges;
        }


        #endregion

        #region Properties
        public ECM ECMInstance
        {
            get { return m_ecm; }
            // Routed through InitWithECM, so assigning any ECM, even the current one, discards the
            // existing privilege list.
            set { InitWithECM(value); }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        public ECMObjectID ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public bool AvailableInFolder
        {
            get { return m_availableInFolder; }
            set { m_availableInFolder = value; }
        }
        public bool IsInstrumentRole
        {
            get { return m_isInstrumentRole; }
            set { m_isInstrumentRole = value; }
        }
        public bool IsProjectRole
        {
            get { return m_isProjectRole; }
            set { m_isProjectRole = value; }
        }
        public bool IsSystemRole
        {
            get { return m_isSystemRole; }
            set { m_isSystemRole = value; }
        }
		#endregion

		internal string _Name
		{
			set { m_name = value; }
		}
		internal string _Description
		{
			set { m_description = value; }
		}
		internal ECMObjectID _ID
		{
			set { m_ID = value; }
		}
		internal bool _AvailableInFolder
		{
			set { m_availableInFolder = value; }
		}
		internal bool _IsInstrumentRole
		{
			set { m_isInstrumentRole = value; }
		}
		internal bool _IsProjectRole
		{
			set { m_isProjectRole = value; }
		}
		internal bool _IsSystemRole
		{
			set { m_isSystemRole = value; }
		}

		/// <summary>
		/// When ECM.IsFriend rejects the token, nothing changes and false is returned. The other
		/// CustomSet_ methods follow the same pattern.
		/// </summary>
		public bool CustomSet_Name(TOKEN token, string value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_Name = value;
			return true;
		}
		public bool CustomSet_Description(TOKEN token, string value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_Description = value;
			return true;
		}
		/// <summary>
		/// The token is checked before the cast runs. A value that passes the check but is not an
		/// ECMObjectID makes the cast throw.
		/// </summary>
		public bool CustomSet_ID(TOKEN token, IECMObjectID value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_ID = (ECMObjectID)value;
			return true;
		}
		public bool CustomSet_AvailableInFolder(TOKEN token, bool value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_AvailableInFolder = value;
			return true;
		}
		public bool CustomSet_IsInstrumentRole(TOKEN token, bool value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_IsInstrumentRole = value;
			return true;
		}
		public bool CustomSet_IsProjectRole(TOKEN token, bool value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_IsProjectRole = value;
			return true;
		}
		public bool CustomSet_IsSystemRole(TOKEN token, bool value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_IsSystemRole = value;
			return true;
		}

        #region IECMRole Members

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

        public IECMObjectID ixID
        {
            get { return this.ID; }
        }

        /// <summary>
        /// Uses the same lazy loading as GetPrivileges, including its error when no ECM is set.
        /// </summary>
        public IPrivileges ixGetPrivileges()
        {
            return this.GetPrivileges();
        }

        public IRole ixCopy()
        {
            return this.Copy();
        }

        public void ixCopyFrom(IRole oRole)
        {
            this.CopyFrom((Role)oRole);
        }

        #endregion


        #region Internal methods
        /// <summary>
        /// Begins from the parameterless constructor, so no privilege list exists until CopyFrom
        /// decides whether to copy one.
        /// </summary>
        public Role Copy()
        {
            Role newRole = new Role();
            newRole.CopyFrom(this);
            return newRole;
        }
        public void CopyFrom(Role role)
        {
            m_ecm = role.m_ecm;

            m_name = role.m_name;
            m_description = role.m_description;
            // The ID is duplicated so the copy can change it without touching the source. The ECM
            // reference is shared.
            m_ID = role.m_ID.Copy();
            m_availableInFolder = role.m_availableInFolder;
            m_isInstrumentRole = role.m_isInstrumentRole;
            m_isProjectRole = role.m_isProjectRole;
            m_isSystemRole = role.m_isSystemRole;

            // A null list stays null, so a copy of a role that never loaded privileges still loads
            // them lazily later. Otherwise each privilege is copied.
            m_privileges = (role.m_privileges == null) ? null : role.m_privileges.Copy();
        }

        internal void InitWithECM(ECM oECM)
        {
            ECMAPILog.LogEntry();

            // Friend - used internally to set ECM
            m_ecm = oECM;
            // Any previously loaded privileges are discarded here. The new list's Loaded flag is
            // false, so the next GetPrivileges reloads from oECM.
            m_privileges = new Privileges(oECM);

            ECMAPILog.LogExit();
        }
        /// <summary>
        /// Privileges are saved only when the list exists.
        /// </summary>
        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();

            XmlNode roleNode;

            roleNode = doc.CreateNode(XmlNodeType.Element, "Role", "");
            if (parentNode == null) // assume document node
                doc.AppendChild(roleNode);
            else
                parentNode.AppendChild(roleNode);

            CMiscUtil.AddChildElement(doc, roleNode, "CLASSVERSION", CLASSVERSION.ToString());

            CMiscUtil.AddChildElement(doc, roleNode, "Name", Name);
            CMiscUtil.AddChildElement(doc, roleNode, "Description", Description);
            // The ID is written in its text form, which LoadFromDOM feeds back through
            // StringValue.
            CMiscUtil.AddChildElement(doc, roleNode, "ID", ID.StringValue);
            CMiscUtil.AddChildElement(doc, roleNode, "AvailableInFolder", AvailableInFolder.ToString());
            CMiscUtil.AddChildElement(doc, roleNode, "IsInstrumentRole", IsInstrumentRole.ToString());
            CMiscUtil.AddChildElement(doc, roleNode, "IsProjectRole", IsProjectRole.ToString());
            CMiscUtil.AddChildElement(doc, roleNode, "IsSystemRole", IsSystemRole.ToString());

            if (m_privileges != null)
            {
                // The nested element carries the list's Loaded flag. A role reloaded from this XML
                // skips fetching from the ECM when the flag was true.
                m_privileges.SaveToDOM(doc, roleNode);
            }

            ECMAPILog.LogExit();

            return true;
        }

        /// <summary>
        /// Only fields with matching child elements change. Missing elements keep their current
        /// values.
        /// </summary>
        internal bool LoadFromDOM(System.Xml.XmlNode node)
        {
            ECMAPILog.LogEntry();

            UInt32 version = 0;
            string nodeValue = "";

            //Version
            XmlNode vernode = node.SelectSingleNode("CLASSVERSION");
            if (vernode == null)
            {
                // A missing version stops the load before any field changes.
                throw new Exception("Expected CLASSVERSION missing");
            }

            nodeValue = vernode.InnerText;
            // Non-numeric text makes Convert.ToUInt32 throw here.
            version = Convert.ToUInt32(nodeValue);
            if (version > CLASSVERSION)
            {
                throw new Exception("Attempted to load unsupported version");
            }

            // Child nodes
            if (node.HasChildNodes)
            {
                XmlNodeList childList = node.ChildNodes;
                for (int nCount = 0; nCount < childList.Count; nCount++)
                {
                    XmlNode childNode = childList[nCount];
                    string name = childNode.Name;
                    {
                        switch (name)
                        {
                            case "Name":
                                nodeValue = childNode.InnerText;
                                _Name = nodeValue;
                                break;
                            case "Description":
                                nodeValue = childNode.InnerText;
                                _Description = nodeValue;
                                break;
                            case "ID":
                                nodeValue = childNode.InnerText;
                                // Updates the existing ID object, so anything holding a reference
                                // to it sees the new value.
                                m_ID.StringValue = nodeValue;
                                break;
                            case "AvailableInFolder":
                                nodeValue = childNode.InnerText;
                                if (nodeValue.Length > 0)
                                {
                                    // There is no catch here. Text other than "True" or "False"
                                    // (any letter case) throws FormatException and ends the load,
                                    // leaving fields read earlier already changed.
                                    _AvailableInFolder = Convert.ToBoolean(nodeValue);
                                }
                                break;
                            case "IsInstrumentRole":
                                nodeValue = childNode.InnerText;
                                if (nodeValue.Length > 0)
                                {
                                    _IsInstrumentRole = Convert.ToBoolean(nodeValue);
                                }
                                break;
                            case "IsProjectRole":
                                nodeValue = childNode.InnerText;
                                if (nodeValue.Length > 0)
                                {
                                    _IsProjectRole = Convert.ToBoolean(nodeValue);
                                }
                                break;
                            case "IsSystemRole":
                                nodeValue = childNode.InnerText;
                                if (nodeValue.Length > 0)
                                {
                                    _IsSystemRole = Convert.ToBoolean(nodeValue);
                                }
                                break;
                            case "Privileges":
                                if (m_privileges == null)
                                {
                                    m_privileges = new Privileges(m_ecm);
                                }

                                // Loaded entries are appended to the current list, so loading the
                                // same XML twice into one role lists each privilege twice.
                                m_privileges.LoadFromDOM(childNode);
                                break;
                            default:
                                // ignore elements that we don't recognize
                                break;
                        }
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }

        #endregion

		internal void ValidateECM()
		{
            ECMAPILog.LogEntry();

            // GetPrivileges calls this before it uses the ECM.
            if (ECMInstance == null)
			{
				int nECMError = 0;
				string sECMErrorDesc = "";
				// Looks up the numeric code and text for ECMNotSet, then passes an ECMException
				// built from them to ECMException.DoThrow.
				ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref nECMError, ref sECMErrorDesc);
				ECMException.DoThrow(new ECMException(nECMError, sECMErrorDesc));
			}
            ECMAPILog.LogExit();
		}

	}
}
