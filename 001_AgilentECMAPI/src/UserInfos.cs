/*
 * Keeps a list of UserInfo entries, built on CollectionBase, filled either from the server through
 * LoadFromECM or from XML through LoadFromXML and LoadFromDOM. The Loaded flag is set true after a
 * server fill, otherwise changes only through CustomSet_Loaded, the internal setter or an XML
 * value, and is saved next to the nested entries. Lookups scan the list in order and return the
 * first entry whose ID string or user name matches. Every entry created while loading XML receives
 * this collection's ECM reference.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;

namespace Agilent.ECMAPI
{
    [
    ClassInterface(ClassInterfaceType.None),
    Guid("7B6387F2-CDA8-4a14-ACAE-6048565DC834"),
    ProgId("Agilent.ECMAPI.UserInfos")
    ]
    public class UserInfos : System.Collections.CollectionBase, Agilent.ECMAPI.IUserInfos, Agilent.ECMAPI.IUserInfos_api
    {
        ECM m_ecm;
        /// <summary>
        /// False from both constructors; LoadFromECM sets it true only after the server call
        /// returns.
        /// </summary>
        bool m_loadedFromECM;

        internal const uint CLASSVERSION = 1;

        public bool Loaded
        {
            get
            {
                return m_loadedFromECM;
            }
        }

        #region IUserInfos_api Member

        public Agilent.ECMAPI.ECM ECMInstance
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

        internal System.Boolean _Loaded
        {
            set
            {
                m_loadedFromECM = value;
            }
        }


        /// <summary>
        /// Changes the flag only when ECM.IsFriend accepts the token; otherwise it returns false
        /// and leaves Loaded as it was.
        /// </summary>
        public bool CustomSet_Loaded(string token, bool value)
        {
            // Check custom get/set token against ECM only
            if (ECM.IsFriend(token) == false)
            {
                return false;
            }

            _Loaded = value;
            return true;
        }

        /// <summary>
        /// Explicit implementation so the API interface exposes GetType; it returns the runtime
        /// type of the collection.
        /// </summary>
        System.Type IUserInfos_api.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region IUserInfos Member

        public Agilent.ECMAPI.IECM ixECMInstance
        {
            get
            {
                return ECMInstance;
            }
            set
            {
                ECMInstance = (ECM)value;
            }
        }

        public int ixCount
        {
            get
            {
                return base.Count;
            }
        }

        public void ixAdd(Agilent.ECMAPI.IUserInfo item)
        {
            // Casts to the concrete class, so an IUserInfo implementation that is not a UserInfo
            // throws InvalidCastException.
            Add((Agilent.ECMAPI.UserInfo)item);
        }

        public void ixRemove(Agilent.ECMAPI.IUserInfo item)
        {
            Remove((Agilent.ECMAPI.UserInfo)item);
        }

        public Agilent.ECMAPI.IUserInfo ixItem(int index)
        {
            // An out-of-range index throws ArgumentOutOfRangeException from the underlying list.
            return this[index];
        }

        public Agilent.ECMAPI.IUserInfo ixFindByID(IECMObjectID id)
        {
            return FindByID((Agilent.ECMAPI.ECMObjectID)id);
        }

        public IUserInfo ixFindByUserName(string userName)
        {
            return FindByUserName(userName);
        }

        #endregion

        public UserInfos()
        {
            ECMAPILog.LogEntry();

            m_ecm = null;
            m_loadedFromECM = false;

            ECMAPILog.LogExit();
        }

        public UserInfos(ECM ecm)
        {
            ECMAPILog.LogEntry();

            m_ecm = ecm;
            m_loadedFromECM = false;

            ECMAPILog.LogExit();
        }

        public void Add(UserInfo item)
        {
            List.Add(item);
        }

        public void Remove(UserInfo item)
        {
            List.Remove(item);
        }

        public UserInfo this[int index]
        {
            get { return (UserInfo)List[index]; }
            set { List[index] = value; }
        }

        public void LoadFromECM(string domainName)
        {
            ECMAPILog.LogEntry();

            // domainName is passed by reference, so this helper may change it before it reaches
            // internalGetUsers.
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            ECM ecm = ECMInstance;
            // Without an ECM the method returns with the list and the Loaded flag unchanged and no
            // error.
            if (ecm == null)
            {
                ECMAPILog.LogExit();
                return;
            }

            // The ECM receives this collection itself to fill.
            ecm.internalGetUsers(domainName, this);

            // Set only after internalGetUsers returns; if that call throws, Loaded keeps its old
            // value.
            _Loaded = true;

            ECMAPILog.LogExit();
        }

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
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // Only a root element named UserInfos is loaded; any other root is ignored silently.
            XmlNode node = doc.SelectSingleNode("UserInfos");
            if (node != null)
            {
                LoadFromDOM(node);
            }

            ECMAPILog.LogExit();
        }

        // Find an item in the collection.
        // If the requested item is not in the collection,
        // null is returned.
        public UserInfo FindByID(ECMObjectID id)
        {
            ECMAPILog.LogEntry();

            string sID;
            // Compares ID strings with ordinal ==, returning the first match in list order; a null
            // id throws NullReferenceException here.
            sID = id.StringValue;

            foreach (UserInfo userInfo in this)
            {
                if (userInfo.ID.StringValue == sID)
                {
                    return userInfo;
                }
            }

            ECMAPILog.LogExit();
            return null;
        }

        public UserInfo FindByUserName(string userName)
        {
            ECMAPILog.LogEntry();

            foreach (UserInfo userInfo in this)
            {
                // Exact, case-sensitive comparison, so "Admin" does not find "admin"; the first
                // match in list order wins.
                if (userInfo.UserName == userName)
                {
                    return userInfo;
                }
            }

            ECMAPILog.LogExit();
            return null;
        }

        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();

            XmlNode myNode = doc.CreateNode(
                XmlNodeType.Element,
                "UserInfos",
                "");

            if (parentNode == null)
            {
                doc.AppendChild(myNode);
            }
            else
            {
                parentNode.AppendChild(myNode);
            }

            CMiscUtil.AddChildElement(doc, myNode, "CLASSVERSION", CLASSVERSION.ToString());
            // Member that is saved so on load we can tell if the contents are valid when empty or not loaded.
            CMiscUtil.AddChildElement(doc, myNode, "Loaded", Loaded.ToString());

            // Each entry nests its own UserInfo element under this one, after CLASSVERSION and
            // Loaded, in list order.
            foreach (UserInfo userInfo in this)
            {
                userInfo.SaveToDOM(doc, myNode);
            }

            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Appends entries to whatever the list already holds instead of clearing it, so loading
        /// the same XML twice gives duplicates. Unknown children are skipped; an exception from one
        /// entry stops the load with earlier entries already added.
        /// </summary>
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();

            uint uiVersion = 0;
            string sVal = "";
            XmlNode classVersionNode = node.SelectSingleNode("CLASSVERSION");
            if (classVersionNode == null)
            {
                throw new Exception("Expected CLASSVERSION missing");
            }
            sVal = classVersionNode.InnerText;
            uiVersion = Convert.ToUInt32(sVal);

            if (uiVersion > CLASSVERSION)
            {
                throw new Exception("Attempted to load unsupported version");
            }

            if (node.HasChildNodes)
            {
                XmlNodeList children;

                children = node.ChildNodes;
                for (uint i = 0; i < children.Count; i++)
                {
                    XmlNode child = children[(int)i];
                    string sChildName = child.Name;

                    if (sChildName == "UserInfo")
                    {
                        // Each new entry gets this collection's ECM, which is null when the
                        // collection was built with the parameterless constructor.
                        UserInfo newUserInfo = new UserInfo(m_ecm);
                        newUserInfo.LoadFromDOM(child);
                        Add(newUserInfo);
                        continue;
                    }

                    if (sChildName == "Loaded")
                    {
                        sVal = child.InnerText.ToLower();
                        // An absent Loaded element leaves the flag as it was; "True" or "true"
                        // sets it and any other text clears it.
                        _Loaded = (sVal == "true");
                        continue;
                    }
                }
            }

            ECMAPILog.LogExit();
            return true;
        }
    }
}
