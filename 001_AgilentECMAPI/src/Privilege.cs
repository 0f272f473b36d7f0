/*
 * Holds one privilege's fields (ID, name, alternate ID, group, action type, enabled and system
 * flags) and moves them to and from XML. SaveToXML and LoadFromXML wrap SaveToDOM and LoadFromDOM,
 * which the Privileges collection also calls directly to nest one Privilege element per entry. The
 * public setters change fields freely, while the CustomSet_ methods change the same fields only
 * after ECM.IsFriend accepts a token. The ix members expose the same operations through the
 * COM-facing interfaces by casting to the concrete types.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Agilent.ECMAPI
{
    using TOKEN = System.String;

    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Agilent.ECMAPI.Privilege")]
    [Guid("3E79B08F-13DE-4092-B2E0-69B296E64889")]
    public class Privilege : IPrivilege, IPrivilege_api
    {
        #region Constants
        /// <summary>
        /// Written into every saved element. LoadFromDOM rejects input whose CLASSVERSION is higher
        /// than this, so data saved as "2" fails to load while "0" or "1" loads.
        /// </summary>
        internal const uint CLASSVERSION = 1;
        #endregion

        #region Members
        /// <summary>
        /// Reference to the owning ECM. Copy and CopyFrom hand the same instance on instead of
        /// duplicating it.
        /// </summary>
        ECM m_ecm = null;

        /// <summary>
        /// Starts as a PrivilegeID holding 0, so ID.StringValue is "0" before anything is set.
        /// </summary>
        PrivilegeID m_id = new PrivilegeID();
        string m_name;
        string m_alternateID;
        int m_groupID = 0;
        enumPrivilegeActionType m_actionType;
        bool m_enabled = false;
        bool m_isSystem = false;

        #endregion

        #region Construction

        public Privilege()
        {
            ECMAPILog.LogEntry();

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Stores the ECM through InitWithECM, the same path the ECMInstance setter uses.
        /// </summary>
        public Privilege(ECM ecm)
        {
            ECMAPILog.LogEntry();

            //ECM
            InitWithECM(ecm);

            ECMAPILog.LogExit();
        }
        #endregion

        #region savexml loadxml

        /// <summary>
        /// A fresh document is used, so the Privilege element becomes its root and the result is a
        /// standalone XML string.
        /// </summary>
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();

            SaveToDOM(doc, null);

            ECMAPILog.LogExit();

            return doc.InnerXml;
        }

        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();

            XmlDocument doc = new XmlDocument();
            // With no resolver the parser does not fetch external resources referenced by the
            // input.
            doc.XmlResolver = null;
            doc.LoadXml(data);

            // Only a root element named Privilege is read. Any other root leaves every field
            // unchanged and raises no error.
            XmlNode node = 		doc.SelectSingleNode("Privilege");
            if (node != null)
            {
                LoadFromDOM(node);
            }

            ECMAPILog.LogExit();
        }


        #endregion

        #region Properties
        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { InitWithECM(value); }
        }
				public PrivilegeID ID
				{
					get { return m_id; }
					set { m_id = value; }
				}
				public string Name
				{
					get { return m_name; }
					set { m_name = value; }
				}
				public string AlternateID
				{
					get { return m_alternateID; }
					set { m_alternateID = value; }
				}
				public int GroupID
				{
					get { return m_groupID; }
					set { m_groupID = value; }
				}
				public enumPrivilegeActionType ActionType
				{
					get { return m_actionType; }
					set { m_actionType = value; }
				}
				public bool IsEnabled
				{
					get { return m_enabled; }
					set { m_enabled = value; }
				}
				public bool IsSystem
				{
					get { return m_isSystem; }
					set { m_isSystem = value; }
				}
		#endregion

		/// <summary>
		/// These setters are used by LoadFromDOM and the CustomSet_ methods, and they write the
		/// same fields as the public properties.
		/// </summary>
		internal PrivilegeID _ID
		{
			set { m_id = value; }
		}
		internal string _Name
		{
			set { m_name = value; }
		}
		internal string _AlternateID
		{
			set { m_alternateID = value; }
		}
		internal int _GroupID
		{
			set { m_groupID = value; }
		}
		internal enumPrivilegeActionType _ActionType
		{
			set { m_actionType = value; }
		}
		internal bool _IsEnabled
		{
			set { m_enabled = value; }
		}
		internal bool _IsSystem
		{
			set { m_isSystem = value; }
		}

		/// <summary>
		/// When ECM.IsFriend rejects the token, nothing changes and false is returned. The
		/// remaining CustomSet_ methods follow the same pattern for their own field. Here the cast
		/// throws InvalidCastException for an IPrivilegeID that is not a PrivilegeID.
		/// </summary>
		public bool CustomSet_ID(TOKEN token, IPrivilegeID value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_ID = (PrivilegeID)value;
			return true;
		}
		public bool CustomSet_Name(TOKEN token, string value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_Name = value;
			return true;
		}
		public bool CustomSet_AlternateID(TOKEN token, string value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_AlternateID = value;
			return true;
		}
		public bool CustomSet_GroupID(TOKEN token, int value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_GroupID = value;
			return true;
		}
		public bool CustomSet_ActionType(TOKEN token, enumPrivilegeActionType value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_ActionType = value;
			return true;
		}
		public bool CustomSet_IsEnabled(TOKEN token, bool value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_IsEnabled = value;
			return true;
		}
		public bool CustomSet_IsSystem(TOKEN token, bool value)
		{
			if (!ECM.IsFriend(token))
				return false;
			_IsSystem = value;
			return true;
		}

        #region IPrivilege Members

        public IECM ixECMInstance
        {
            get
            {
                return this.ECMInstance;
            }
            set
            {
                // Because of the cast, only a concrete ECM or null can be assigned. Any other IECM
                // implementation throws InvalidCastException.
                this.ECMInstance = (ECM)value;
            }
        }

        public IPrivilegeID ixID
        {
            get
            {
                return this.ID;
            }
            set
            {
                this.ID = (PrivilegeID)value;
            }
        }

        public IPrivilege ixCopy()
        {
            return this.Copy();
        }

        public void ixCopyFrom(IPrivilege privilege)
        {
            // The cast throws InvalidCastException for an IPrivilege that is not a Privilege.
            this.CopyFrom((Privilege)privilege);
        }

        #endregion


        #region Internal methods
        /// <summary>
        /// Starts from the parameterless constructor and lets CopyFrom fill every field. The copy
        /// shares the ECM but owns its own PrivilegeID.
        /// </summary>
        public Privilege Copy()
        {
            Privilege newPriv = new Privilege();
            newPriv.CopyFrom(this);
            return newPriv;
        }
        public void CopyFrom(Privilege oPrivilege)
        {
            m_ecm = oPrivilege.m_ecm;
            // The ID is duplicated so that later changes to one object's ID do not reach the
            // other. The remaining fields are value types or immutable strings.
            m_id = oPrivilege.m_id.Copy();
            m_name = oPrivilege.m_name;
            m_alternateID = oPrivilege.m_alternateID;
            m_groupID = oPrivilege.m_groupID;
            m_actionType = oPrivilege.m_actionType;
            m_enabled = oPrivilege.m_enabled;
            m_isSystem = oPrivilege.m_isSystem;
        }


        /// <summary>
        /// Only stores the reference. Null is accepted and clears it.
        /// </summary>
        internal void InitWithECM(ECM oECM)
        {
            ECMAPILog.LogEntry();

            // Friend - used internally to set ECM
            m_ecm = oECM;

            ECMAPILog.LogExit();
        }
        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();

            XmlNode privilegeNode;

            privilegeNode = doc.CreateNode(XmlNodeType.Element, "Privilege", "");
            // With no parent, the element is appended directly to the document and becomes its
            // root. A document accepts only one root, so this form suits a fresh document such as
            // the one SaveToXML creates.
            if (parentNode == null) // assume document node
                doc.AppendChild(privilegeNode);
            else
                parentNode.AppendChild(privilegeNode);

            CMiscUtil.AddChildElement(doc, privilegeNode, "CLASSVERSION", CLASSVERSION.ToString());

            CMiscUtil.AddChildElement(doc, privilegeNode, "ID", ID.StringValue);
            CMiscUtil.AddChildElement(doc, privilegeNode, "Name", Name);
            CMiscUtil.AddChildElement(doc, privilegeNode, "AlternateID", AlternateID);
            CMiscUtil.AddChildElement(doc, privilegeNode, "GroupID", GroupID.ToString());
            // The action type is stored as its integer value. For example, a member with value 2
            // is written as "2", which LoadFromDOM converts back with Convert.ToInt32.
            CMiscUtil.AddChildElement(doc, privilegeNode, "ActionType", ((int)ActionType).ToString());
            // Booleans are written as "True" or "False", the forms Convert.ToBoolean reads back.
            CMiscUtil.AddChildElement(doc, privilegeNode, "IsEnabled", IsEnabled.ToString());

            ECMAPILog.LogExit();

            return true;
        }

        /// <summary>
        /// Reads a Privilege element into this object. Only fields whose child elements appear are
        /// overwritten; absent elements keep their current values.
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
                // A missing version is treated as malformed input and stops the load before any
                // field changes.
                throw new Exception("Expected CLASSVERSION missing");
            }

            nodeValue = vernode.InnerText;
            // A non-numeric or negative version makes Convert.ToUInt32 throw, also before any
            // field changes.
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
                    // Children are matched by exact element name. CLASSVERSION itself reaches the
                    // default branch and is skipped.
                    string name = childNode.Name;
                    {
                        switch (name)
                        {
                            case "ID":
                                nodeValue = childNode.InnerText;
                                // A new PrivilegeID is created for each ID element. Text that does
                                // not parse as an int, such as "abc", leaves it at 0.
                                _ID = new PrivilegeID(nodeValue);
                                break;
                            case "Name":
                                nodeValue = childNode.InnerText;
                                _Name = nodeValue;
                                break;
                            case "AlternateID":
                                nodeValue = childNode.InnerText;
                                _AlternateID = nodeValue;
                                break;
                            case "GroupID":
                                nodeValue = childNode.InnerText;
                                // Empty text keeps the current group. Text such as "12x" makes
                                // Convert.ToInt32 throw; the exception is swallowed, so the old
                                // value also stays.
                                if (nodeValue.Length > 0)
                                {
                                    try { _GroupID = Convert.ToInt32(nodeValue); }
                                    catch (Exception)
                                    { }
                                }
                                break;
                            case "ActionType":
                                nodeValue = childNode.InnerText;
                                if (nodeValue.Length > 0)
                                {
                                    // The cast accepts any integer, including one that matches no
                                    // named enum member.
                                    try { _ActionType = (enumPrivilegeActionType)Convert.ToInt32(nodeValue); }
                                    catch (Exception)
                                    { }
                                }
                                break;
                            case "IsEnabled":
                                nodeValue = childNode.InnerText;
                                if (nodeValue.Length > 0)
                                {
                                    // Convert.ToBoolean accepts "True" or "False" in any letter
                                    // case. Anything else is swallowed and leaves the flag as it
                                    // was.
                                    try { _IsEnabled = Convert.ToBoolean(nodeValue); }
                                    catch (Exception)
                                    { }
                                }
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

    }
}
