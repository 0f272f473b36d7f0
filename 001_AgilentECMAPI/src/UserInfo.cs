/*
 * Holds the properties of one user account and turns them into and out of an XML element named
 * UserInfo. SaveToXML builds a fresh document and lets SaveToDOM append the element at its root,
 * while LoadFromXML parses text, finds a root UserInfo element and hands it to LoadFromDOM;
 * UserInfos calls the same two DOM methods for each nested entry. The password can be set but has
 * no public getter and is never written to XML; it is read back only through CustomGet_Custom.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace Agilent.ECMAPI
{
    [
    ClassInterface(ClassInterfaceType.None),
    Guid("0B3A249F-D599-4c3e-9171-E75994713B6D"),
    ProgId("Agilent.ECMAPI.UserInfo")
    ]
    public class UserInfo : IUserInfo, IUserInfo_api
    {
        ECM m_ecm = null;
        /// <summary>
        /// Starts as a fresh ECMObjectID so ID.StringValue can be read or assigned in SaveToDOM and
        /// LoadFromDOM without first creating one.
        /// </summary>
        ECMObjectID m_id = new ECMObjectID();
        string m_fullUserID = "";
        string m_userName = "";
        string m_fullName = "";
        /// <summary>
        /// Internal so other classes of the assembly can read the password directly; outside it the
        /// only read path is CustomGet_Custom.
        /// </summary>
        internal string m_password = "";
        string m_title = "";
        string m_description = "";
        string m_email = "";
        bool m_canChangePassword = true;
        bool m_mustChangePassword = false;
        /// <summary>
        /// -1 is kept when the XML holds an empty DaysToExpire element or none at all; any
        /// non-empty loaded value replaces it.
        /// </summary>
        int m_daysToExpire = -1;
        bool m_accountDisabled = false;

        /// <summary>
        /// Written as the CLASSVERSION element on save; LoadFromDOM refuses data whose CLASSVERSION
        /// is greater, so 0 or 1 loads and 2 throws.
        /// </summary>
        internal const uint CLASSVERSION                             =  1;

        public Agilent.ECMAPI.ECM ECMInstance
        {
            get
            {
                return m_ecm;
            }
            set
            {
                InitWithECM(value);
            }
        }

        public Agilent.ECMAPI.ECMObjectID ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public System.String FullUserID
        {
            get
            {
                return m_fullUserID;
            }
            set
            {
                m_fullUserID = value;
            }
        }

        public System.String UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                m_userName = value;
            }
        }

        public System.String FullName
        {
            get
            {
                return m_fullName;
            }
            set
            {
                m_fullName = value;
            }
        }

        /// <summary>
        /// Write-only: there is no getter, and SaveToDOM writes no Password element, so a password
        /// set here or loaded from XML leaves the object only through CustomGet_Custom or the
        /// internal field.
        /// </summary>
        public System.String Password
        {
            set
            {
                m_password = value;
            }
        }

        public System.String Title
        {
            get
            {
                return m_title;
            }
            set
            {
                m_title = value;
            }
        }

        public System.String Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        public System.String Email
        {
            get
            {
                return m_email;
            }
            set
            {
                m_email = value;
            }
        }

        public System.Boolean CanChangePassword
        {
            get
            {
                return m_canChangePassword;
            }
            set
            {
                m_canChangePassword = value;
            }
        }

        public System.Boolean MustChangePassword
        {
            get
            {
                return m_mustChangePassword;
            }
            set
            {
                m_mustChangePassword = value;
            }
        }

        public System.Int32 DaysToExpire
        {
            get
            {
                return m_daysToExpire;
            }
            set
            {
                m_daysToExpire = value;
            }
        }

        public System.Boolean AccountDisabled
        {
            get
            {
                return m_accountDisabled;
            }
            set
            {
                m_accountDisabled = value;
            }
        }

        public Agilent.ECMAPI.IECM ixECMInstance
        {
            get
            {
                return ECMInstance;
            }
            set
            {
                // Casts to the concrete ECM class; an IECM implementation that is not an ECM makes
                // the cast throw InvalidCastException, while null passes through and clears the
                // reference.
                ECMInstance = (ECM)value;
            }
        }

        public Agilent.ECMAPI.IECMObjectID ixID
        {
            get
            {
                return ID;
            }
            set
            {
                ID = (ECMObjectID)value;
            }
        }

        public UserInfo()
        {
            m_ecm = null;
        }

        public UserInfo(ECM ecm)
        {
            InitWithECM(ecm);
        }

        public string SaveToXML()
        {
            ECMAPILog.LogEntry();

            XmlDocument doc = new XmlDocument();
            // A null parent makes SaveToDOM append the UserInfo element as the document root, so
            // the returned InnerXml is just that element.
            SaveToDOM(doc, null);

            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml fetches no external DTDs or entities referenced by the
            // input.
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // On a document this path matches only a root element named UserInfo; any other root
            // leaves the object unchanged without an error, while malformed text has already
            // thrown XmlException in LoadXml.
            XmlNode node = doc.SelectSingleNode("UserInfo");
            if (node != null)
            {
                LoadFromDOM(node);
            }

            ECMAPILog.LogExit();
        }

        // When obtaining the password, it must be coming from
        // an object under the same code ownership structure.
        // ECM and all its property and method parameter objects
        // are all required to be on the same [friend] list.
        //
        // The method is built as a custom get/set method to avoid changing
        // property and method tables with the new method.
        private const string m_magic2 = "C62665C4-61FC-466e-AC87-CAB19A5E4C45";

        /// <summary>
        /// Returns the stored password only when ECM.IsFriend accepts the first token and the
        /// second token equals m_magic2 exactly; either check failing gives an empty string, so a
        /// caller cannot tell a rejected request from an empty password.
        /// </summary>
        public string CustomGet_Custom(string token, string token2)
        {
            if (ECM.IsFriend(token) == false)
            {
                return "";
            }

            if (token2 != m_magic2)
            {
                return "";
            }

            return m_password;
        }

        internal void InitWithECM(ECM oECM)
        {
            ECMAPILog.LogEntry();

            m_ecm = oECM;

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Writes one child per property, with flags as "True" or "False" from bool.ToString and
        /// DaysToExpire from int.ToString; it always returns true and lets exceptions from the DOM
        /// calls reach the caller.
        /// </summary>
        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();

            XmlNode myNode = doc.CreateNode(XmlNodeType.Element, "UserInfo", "");
            if (parentNode == null)
            {
                doc.AppendChild(myNode);
            }
            else
            {
                parentNode.AppendChild(myNode);
            }

            CMiscUtil.AddChildElement(doc, myNode, "CLASSVERSION", CLASSVERSION.ToString());
            CMiscUtil.AddChildElement(doc, myNode, "ID", ID.StringValue);
            CMiscUtil.AddChildElement(doc, myNode, "FullUserID", FullUserID);
            CMiscUtil.AddChildElement(doc, myNode, "UserName", UserName);
            CMiscUtil.AddChildElement(doc, myNode, "FullName", FullName);
            CMiscUtil.AddChildElement(doc, myNode, "Title", Title);
            CMiscUtil.AddChildElement(doc, myNode, "Description", Description);
            CMiscUtil.AddChildElement(doc, myNode, "Email", Email);
            CMiscUtil.AddChildElement(doc, myNode, "Title", Title);

            CMiscUtil.AddChildElement(doc, myNode, "CanChangePassword", CanChangePassword.ToString());
            CMiscUtil.AddChildElement(doc, myNode, "MustChangePassword", MustChangePassword.ToString());
            CMiscUtil.AddChildElement(doc, myNode, "DaysToExpire", DaysToExpire.ToString());
            CMiscUtil.AddChildElement(doc, myNode, "AccountDisabled", AccountDisabled.ToString());

            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Applies the values found on top of the current ones: a property whose child element is
        /// missing keeps its present value, so loading into a used object merges rather than
        /// resets.
        /// </summary>
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();

            uint uiVersion = 0;
            string sVal = "";

            XmlNode classVersionNode = node.SelectSingleNode("CLASSVERSION");
            // Without CLASSVERSION nothing is read; when called from UserInfos.LoadFromDOM the
            // exception ends that load, and entries added before it stay in the collection.
            if (classVersionNode == null)
            {
                throw new Exception("Expected CLASSVERSION missing");
            }
            sVal = classVersionNode.InnerText;
            // Convert.ToUInt32 throws FormatException for non-numeric text such as "one" and
            // OverflowException for a negative value such as "-1".
            uiVersion = Convert.ToUInt32(sVal);

            if (uiVersion > CLASSVERSION)
            {
                throw new Exception("Attempted to load unsupported version");
            }

            if (node.HasChildNodes)
            {
                XmlNodeList children;

                children = node.ChildNodes;
                // Walks every child node, including text and comment nodes whose names such as
                // "#text" fall to the default case; the CLASSVERSION element is ignored there as
                // well.
                for (uint i = 0; i < children.Count; i++)
                {
                    XmlNode child = children[(int)i];
                    string sChildName = child.Name;

                    switch (sChildName)
                    {
                        case "ID":
                            sVal = child.InnerText;
                            ID.StringValue = sVal;
                            break;
                        case "FullUserID":
                            sVal = child.InnerText;
                            FullUserID = sVal;
                            break;
                        case "UserName":
                            sVal = child.InnerText;
                            UserName = sVal;
                            break;
                        case "FullName":
                            sVal = child.InnerText;
                            FullName = sVal;
                            break;

                        // Accepts a Password element even though SaveToDOM never writes one, so
                        // only XML produced by other code can carry a password in.
                        case "Password":
                            sVal = child.InnerText;
                            Password = sVal;
                            break;
                        case "Title":
                            sVal = child.InnerText;
                            Title = sVal;
                            break;
                        case "Description":
                            sVal = child.InnerText;
                            Description = sVal;
                            break;
                        case "Email":
                            sVal = child.InnerText;
                            Email = sVal;
                            break;

                        case "CanChangePassword":
                            // ToLower lets the "True" written by SaveToDOM match; any other text,
                            // including "1" or "yes", yields false rather than an error.
                            sVal = child.InnerText.ToLower();
                            CanChangePassword = (sVal == "true");
                            break;
                        case "MustChangePassword":
                            sVal = child.InnerText.ToLower();
                            MustChangePassword = (sVal == "true");
                            break;
                        case "DaysToExpire":
                            sVal = child.InnerText;
                            // An empty element keeps the current value, for example the default
                            // -1; non-empty text goes through Convert.ToInt32, so "30" gives 30
                            // and "abc" throws FormatException.
                            if (sVal.Length > 0)
                            {
                                DaysToExpire = Convert.ToInt32(sVal);
                            }
                            break;
                        case "AccountDisabled":
                            sVal = child.InnerText.ToLower();
                            AccountDisabled = (sVal == "true");
                            break;
                        default:
                            break;
                    }
                }
            }

            ECMAPILog.LogExit();
            return true;
        }
    }
}
