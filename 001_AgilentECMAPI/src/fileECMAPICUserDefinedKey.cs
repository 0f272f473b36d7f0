/*
 * Stores keyed string values with a data type, both per file (UserDefinedKey) and as per-folder
 * defaults (UserDefinedKeyDefault), with typed collections of each that an ECM instance fills and,
 * for file keys, stores. Every class round-trips through XML: SaveToDOM writes a CLASSVERSION
 * entry and its fields, with collections adding one child element per item, and LoadFromDOM
 * refuses a missing or newer version before reading children by element name.
 * UserDefinedKeys.SaveToECM rejects empty keys, can check each key against the system key list,
 * sorts by key, then saves. ECM calls need ECMInstance set first.
 */
using System;
using System.Collections;
using System.Xml;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Orders UserDefinedKey objects by Key using string.CompareTo, which compares by the current
    /// culture. Both arguments must be UserDefinedKey or the casts throw InvalidCastException, and
    /// a null Key on the first argument throws NullReferenceException.
    /// </summary>
    public class UDKSortHelper : IComparer
    {
        public int Compare(Object x, Object y)
        {
            UserDefinedKey ux = (UserDefinedKey) x;
            UserDefinedKey uy = (UserDefinedKey) y;
            return ux.Key.CompareTo(uy.Key);
        }
    }

    // UserDefinedKey, UserDefinedKey Collection
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.UserDefinedKey")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("BCA77694-8F0F-4147-BE34-601C67B2005D")]
    public class UserDefinedKey : IUserDefinedKey, IUserDefinedKey_api
    {
        /// <summary>
        /// SaveToDOM writes this value as CLASSVERSION. LoadFromDOM accepts stored versions up to
        /// and including it and throws on anything higher, so a change here changes which saved
        /// data can be read.
        /// </summary>
        internal const uint CLASSVERSION = 1;

        // private member variables
        private ECM m_ecm;
        private string m_key;
        private string m_value;
        /// <summary>
        /// Both constructors start this as Unknown. LoadFromDOM changes it only when a non-empty
        /// DataType element is present.
        /// </summary>
        private enumUserDefinedKeyDataType m_datatype;

        // friend property member setters
        internal string _Key { set { m_key = value; } }
        internal string _Value { set { m_value = value; } }
        internal enumUserDefinedKeyDataType _DataType { set { m_datatype = value; } }

        /// <summary>
        /// Collections pass their own ECM instance to each item they create while loading from XML.
        /// </summary>
        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }

        /// <summary>
        /// This public setter takes no token, unlike CustomSet_Key; both write the same field.
        /// </summary>
        public string Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public enumUserDefinedKeyDataType DataType
        {
            get { return m_datatype; }
            set { m_datatype = value; }
        }

        /// <summary>
        /// The field is written only when ECM.IsFriend accepts the token. Otherwise the method
        /// returns false and the key keeps its value.
        /// </summary>
        public bool CustomSet_Key(string token, string value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _Key = value;
            return true;
        }

        public bool CustomSet_Value(string token, string value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _Value = value;
            return true;
        }

        public bool CustomSet_DataType(string token, enumUserDefinedKeyDataType value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _DataType = value;
            return true;
        }

        /// <summary>
        /// COM-facing form of ECMInstance. The setter casts to the concrete ECM, so any other IECM
        /// implementation throws InvalidCastException, while null passes through.
        /// </summary>
        public IECM ixECMInstance
        {
            get { return this.ECMInstance; }
            set { this.ECMInstance = (ECM)value; }
        }

        /// <summary>
        /// Key and Value stay null after construction. UserDefinedKeys.SaveToECM reads Key.Length,
        /// so Key must be set before an item is saved through a collection.
        /// </summary>
        public UserDefinedKey()
        {
            ECMAPILog.LogEntry();
            this.m_ecm = null;
            m_datatype = enumUserDefinedKeyDataType.Unknown;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Same initial state as the parameterless constructor, except that the ECM instance is
        /// kept.
        /// </summary>
        public UserDefinedKey(ECM ecm)
        {
            ECMAPILog.LogEntry();
            this.m_ecm = ecm;
            m_datatype = enumUserDefinedKeyDataType.Unknown;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Maps the enum to its name. Any value outside the three named members, such as an
        /// arbitrary integer cast in by LoadFromDOM, falls to the default branch and yields
        /// "Unknown".
        /// </summary>
        public string DataTypeAsString()
        {
            ECMAPILog.LogEntry();
            string retval = "";
            switch (this.m_datatype)
            {
                case enumUserDefinedKeyDataType.String:
                    retval = "String";
                    break;
                case enumUserDefinedKeyDataType.Number:
                    retval = "Number";
                    break;
                case enumUserDefinedKeyDataType.Datetime:
                    retval = "Datetime";
                    break;
                case enumUserDefinedKeyDataType.Unknown:
                default:
                    retval = "Unknown";
                    break;
            }
            ECMAPILog.LogExit();
            return retval;
        }

        /// <summary>
        /// Serialises into a fresh document with this element as root, so the result is a
        /// standalone XML string whose root is UserDefinedKey, holding CLASSVERSION, Key, Value and
        /// DataType entries.
        /// </summary>
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            this.SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        /// <summary>
        /// LoadXml throws XmlException on malformed text. If the root element is not named
        /// UserDefinedKey, SelectSingleNode returns null and nothing is loaded, without any error.
        /// </summary>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the input are not
            // fetched.
            doc.XmlResolver = null;
            doc.LoadXml(data);
            XmlNode thisNode = doc.SelectSingleNode("UserDefinedKey");
            if (null != thisNode)
            {
                this.LoadFromDOM(thisNode);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Appends a UserDefinedKey element to parentNode, or as the document root when parentNode
        /// is null. An XmlDocument holds only one root element, so the null form works only on an
        /// empty document. Collections pass their own element as the parent. The method always
        /// returns true.
        /// </summary>
        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            XmlNode thisNode = doc.CreateNode(XmlNodeType.Element, "UserDefinedKey", "");
            if (null == parentNode)
            {
                doc.AppendChild(thisNode);
            }
            else
            {
                parentNode.AppendChild(thisNode);
            }

            CMiscUtil.AddChildElement(doc, thisNode, "CLASSVERSION", UserDefinedKey.CLASSVERSION.ToString());

            // Simple member data elements
            CMiscUtil.AddChildElement(doc, thisNode, "Key", this.Key);
            CMiscUtil.AddChildElement(doc, thisNode, "Value", this.Value);
            // DataType is stored as the enum's integer value, not its name, and read back with
            // Convert.ToInt32, so renumbering the enum changes what saved data means.
            CMiscUtil.AddChildElement(doc, thisNode, "DataType", ((int)this.DataType).ToString());

            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Reads into the existing object without resetting it, so fields whose elements are absent
        /// keep their current values. A repeated element overwrites the earlier one, so the last
        /// occurrence wins. Failures surface as exceptions; the return value is always true.
        /// </summary>
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32 version = 0;
            string val;

            XmlNode thisNode = node.SelectSingleNode("CLASSVERSION");
            // CLASSVERSION must be a direct child element; if it is missing, the method throws
            // before reading any field.
            if (null == thisNode) throw new Exception("Expected CLASSVERSION missing");
            val = thisNode.InnerText;
            version = Convert.ToUInt32(val);
            // Convert.ToUInt32 throws FormatException on non-numeric text and OverflowException on
            // a negative number. With CLASSVERSION 1, stored versions 0 and 1 load and 2 throws.
            if (version > UserDefinedKey.CLASSVERSION) throw new Exception("Attempted to load unsupported version");

            if (node.HasChildNodes)
            {
                XmlNodeList nodeList = node.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlNode child_node = nodeList[i];
                    // Dispatches on element name. CLASSVERSION and any unrecognised element match
                    // no case and are skipped.
                    switch (child_node.Name)
                    {
                        case "Key":
                            val = child_node.InnerText;
                            this._Key = val;
                            break;

                        case "Value":
                            val = child_node.InnerText;
                            this._Value = val;
                            break;

                        case "DataType":
                            val = child_node.InnerText;
                            // An empty DataType element leaves the current type, which is Unknown
                            // after construction. Non-numeric text throws FormatException. An
                            // integer outside the enum is cast without a check and is later
                            // reported as Unknown by DataTypeAsString.
                            if (val.Length > 0)
                            {
                                this._DataType = (enumUserDefinedKeyDataType) Convert.ToInt32(val);
                            }
                            break;

                    }
                }
            }

            ECMAPILog.LogExit();
            return true;
        }

    }

    // UserDefinedKeyDefault, UserDefinedKeyDefault Collection
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.UserDefinedKeyDefault")]
    [System.Runtime.InteropServices.Guid("D8990ED6-71B4-4ab1-B3D9-1CB57778051E")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class UserDefinedKeyDefault : IUserDefinedKeyDefault, IUserDefinedKeyDefault_api
    {
        /// <summary>
        /// A separate constant from UserDefinedKey.CLASSVERSION, checked only against
        /// UserDefinedKeyDefault elements.
        /// </summary>
        internal const UInt32 CLASSVERSION = 1;

        // private member variables
        private ECM m_ecm;
        private string m_key;
        private string m_value;
        private enumUserDefinedKeyDataType m_datatype;

        // friend property member setters
        internal string _Key { set { m_key = value; } }
        internal string _Value { set { m_value = value; } }
        internal enumUserDefinedKeyDataType _DataType { set { m_datatype = value; } }

        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }

        public string Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public enumUserDefinedKeyDataType DataType
        {
            get { return m_datatype; }
            set { m_datatype = value; }
        }

        /// <summary>
        /// Same token rule as the other CustomSet_ methods: a rejected token returns false and
        /// changes nothing.
        /// </summary>
        public bool CustomSet_Key(string token, string value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _Key = value;
            return true;
        }

        public bool CustomSet_Value(string token, string value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _Value = value;
            return true;
        }

        public bool CustomSet_DataType(string token, enumUserDefinedKeyDataType value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _DataType = value;
            return true;
        }

        public IECM ixECMInstance
        {
            get { return this.ECMInstance; }
            set { this.ECMInstance = (ECM)value; }
        }

        public UserDefinedKeyDefault()
        {
            ECMAPILog.LogEntry();
            this.m_ecm = null;
            m_datatype = enumUserDefinedKeyDataType.Unknown;
            ECMAPILog.LogExit();
        }

        public UserDefinedKeyDefault(ECM ecm)
        {
            ECMAPILog.LogEntry();
            this.m_ecm = ecm;
            m_datatype = enumUserDefinedKeyDataType.Unknown;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Same mapping as UserDefinedKey.DataTypeAsString, with "Unknown" for any unnamed value.
        /// </summary>
        public string DataTypeAsString()
        {
            ECMAPILog.LogEntry();
            string retval = "";
            switch (this.m_datatype)
            {
                case enumUserDefinedKeyDataType.String:
                    retval = "String";
                    break;
                case enumUserDefinedKeyDataType.Number:
                    retval = "Number";
                    break;
                case enumUserDefinedKeyDataType.Datetime:
                    retval = "Datetime";
                    break;
                case enumUserDefinedKeyDataType.Unknown:
                default:
                    retval = "Unknown";
                    break;
            }
            ECMAPILog.LogExit();
            return retval;
        }

        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            this.SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // The root must be named UserDefinedKeyDefault. A UserDefinedKey document is ignored
            // here without error, even though its child elements have the same names.
            XmlNode thisNode = doc.SelectSingleNode("UserDefinedKeyDefault");
            if (null != thisNode)
            {
                this.LoadFromDOM(thisNode);
            }
            ECMAPILog.LogExit();
        }

        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            // Same layout as UserDefinedKey except for the element name, which
            // UserDefinedKeyDefaults.LoadFromDOM uses to pick out items.
            XmlNode thisNode = doc.CreateNode(XmlNodeType.Element, "UserDefinedKeyDefault", "");
            if (null == parentNode)
            {
                doc.AppendChild(thisNode);
            }
            else
            {
                parentNode.AppendChild(thisNode);
            }

            CMiscUtil.AddChildElement(doc, thisNode, "CLASSVERSION", UserDefinedKeyDefault.CLASSVERSION.ToString());

            // Simple member data elements
            CMiscUtil.AddChildElement(doc, thisNode, "Key", this.Key);
            CMiscUtil.AddChildElement(doc, thisNode, "Value", this.Value);
            CMiscUtil.AddChildElement(doc, thisNode, "DataType", ((int)this.DataType).ToString());

            ECMAPILog.LogExit();
            return true;
        }

        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32 version = 0;
            string val;

            XmlNode thisNode = node.SelectSingleNode("CLASSVERSION");
            if (null == thisNode) throw new Exception("Expected CLASSVERSION missing");
            val = thisNode.InnerText;
            version = Convert.ToUInt32(val);
            // The same version rule applies: a missing CLASSVERSION or one above 1 throws before
            // any field is read.
            if (version > UserDefinedKeyDefault.CLASSVERSION) throw new Exception("Attempted to load unsupported version");

            if (node.HasChildNodes)
            {
                XmlNodeList nodeList = node.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlNode child_node = nodeList[i];
                    switch (child_node.Name)
                    {
                        case "Key":
                            val = child_node.InnerText;
                            this._Key = val;
                            break;

                        case "Value":
                            val = child_node.InnerText;
                            this._Value = val;
                            break;

                        case "DataType":
                            val = child_node.InnerText;
                            if (val.Length > 0)
                            {
                                // An empty DataType element keeps the current type; an
                                // out-of-range integer is stored as is.
                                this._DataType = (enumUserDefinedKeyDataType) Convert.ToInt32(val);
                            }
                            break;

                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }
    }

    // UserDefinedKeyDefaults, UserDefinedKeyDefaults Collection
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.UserDefinedKeyDefaults")]
    [System.Runtime.InteropServices.Guid("E09DB4E3-485F-435c-B04F-C68C0E903A72")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class UserDefinedKeyDefaults : CollectionBase, IUserDefinedKeyDefaults, IUserDefinedKeyDefaults_api
    {
        /// <summary>
        /// The collection's own format version, checked separately from the version carried by each
        /// child item.
        /// </summary>
        internal const UInt32 CLASSVERSION = 1;

        // private member variables
        private ECM m_ecm;
        /// <summary>
        /// Set true after LoadFromECM returns. Only the constructors, LoadFromDOM and
        /// CustomSet_Loaded can make it false.
        /// </summary>
        private bool m_loadedFromECM;
        /// <summary>
        /// Starts as a default ECMObjectID, so FolderID is non-null before any load.
        /// </summary>
        private ECMObjectID m_folderID = new ECMObjectID();

        // read-access properties
        public bool Loaded
        { get { return m_loadedFromECM; } }

        public ECMObjectID FolderID
        { get { return m_folderID; } }

        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }

        // friend property member setters
        internal bool _Loaded { set { m_loadedFromECM = value; } }
        internal ECMObjectID _FolderID { set { m_folderID = value; } }

        public bool CustomSet_Loaded(string token, bool value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _Loaded = value;
            return true;
        }

        /// <summary>
        /// The cast to the concrete ECMObjectID throws InvalidCastException for any other
        /// IECMObjectID implementation.
        /// </summary>
        public bool CustomSet_FolderID(string token, IECMObjectID value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _FolderID = (ECMObjectID)value;
            return true;
        }

        public IECM ixECMInstance
        {
            get { return this.ECMInstance; }
            set { this.ECMInstance = (ECM)value; }
        }
        
        public IECMObjectID ixFolderID
        {
            get { return this.FolderID; }
        }
        /// <summary>
        /// The same concrete-type cast applies, so a foreign IECMObjectID fails before any ECM
        /// work.
        /// </summary>
        public void ixLoadFromECM(IECMObjectID folderID)
        {
            this.LoadFromECM((ECMObjectID)folderID);
        }
        

        public int ixCount
        {
            get { return this.Count; }
        }
        

        /// <summary>
        /// The cast throws InvalidCastException if the item is not a UserDefinedKeyDefault.
        /// </summary>
        public void ixAdd(IUserDefinedKeyDefault item)
        {
            this.Add((UserDefinedKeyDefault)item);
        }
        

        public void ixRemove(IUserDefinedKeyDefault item)
        {
            this.Remove((UserDefinedKeyDefault)item);
        }
        

        public IUserDefinedKeyDefault ixItem(int index)
        {
            return this[index];
        }

        /// <summary>
        /// Starts with no ECM, so LoadFromECM fails with ECMNotSet until ECMInstance is assigned.
        /// </summary>
        public UserDefinedKeyDefaults()
        {
            ECMAPILog.LogEntry();
            this.m_ecm = null;
            this.m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        public UserDefinedKeyDefaults(ECM ecm)
        {
            ECMAPILog.LogEntry();
            this.m_ecm = ecm;
            this.m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        public void Add(UserDefinedKeyDefault item)
        {
            List.Add(item);
        }

        public void Remove(UserDefinedKeyDefault item)
        {
            List.Remove(item);
        }

        public UserDefinedKeyDefault this[int index]
        {
            get
            {
                return (UserDefinedKeyDefault)(List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Reads folderID.StringValue before ValidateECM, so a null folderID fails with
        /// NullReferenceException ahead of the ECMNotSet check. FolderID is recorded before the ECM
        /// call, so if that call throws, FolderID already holds the new value while Loaded keeps
        /// its old one.
        /// </summary>
        public void LoadFromECM(ECMObjectID folderID)
        {
            ECMAPILog.LogEntry();
            string folderIDValue = folderID.StringValue;
            this.ValidateECM();
            this.m_folderID = folderID;
            // Passes this collection to ECM, which fills it; Loaded is set only once that call
            // returns.
            this.m_ecm.internalGetUDKDefaultsForFolder(folderIDValue, this);
            this._Loaded = true;
            ECMAPILog.LogExit();
        }

        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            this.SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            XmlNode thisNode = doc.SelectSingleNode("UserDefinedKeyDefaults");
            if (null != thisNode)
            {
                this.LoadFromDOM(thisNode);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Writes CLASSVERSION, Loaded ("True" or "False" from bool.ToString) and FolderID, then
        /// one UserDefinedKeyDefault child per item in list order.
        /// </summary>
        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            XmlNode thisNode = doc.CreateNode(XmlNodeType.Element, "UserDefinedKeyDefaults", "");
            if (null == parentNode)
            {
                doc.AppendChild(thisNode);
            }
            else
            {
                parentNode.AppendChild(thisNode);
            }

            CMiscUtil.AddChildElement(doc, thisNode, "CLASSVERSION", UserDefinedKeyDefaults.CLASSVERSION.ToString());

            // Simple member data elements
            CMiscUtil.AddChildElement(doc, thisNode, "Loaded", this.Loaded.ToString());
            CMiscUtil.AddChildElement(doc, thisNode, "FolderID", this.FolderID.StringValue);

            // composite member data elements
            foreach (UserDefinedKeyDefault item in this)
            {
                item.SaveToDOM(doc, thisNode);
            }

            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Items are appended to whatever the collection already holds, so loading the same XML
        /// twice leaves each default in the list twice.
        /// </summary>
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32 version = 0;
            string val;

            XmlNode thisNode = node.SelectSingleNode("CLASSVERSION");
            if (null == thisNode) throw new Exception("Expected CLASSVERSION missing");
            val = thisNode.InnerText;
            version = Convert.ToUInt32(val);
            if (version > UserDefinedKeyDefaults.CLASSVERSION) throw new Exception("Attempted to load unsupported version");

            if (node.HasChildNodes)
            {
                XmlNodeList nodeList = node.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlNode child_node = nodeList[i];
                    switch (child_node.Name)
                    {
                        case "Loaded":
                            val = child_node.InnerText.ToLower();
                            // After lower-casing, only "true" gives true. The "True" written by
                            // SaveToDOM therefore round-trips, while any other text, including
                            // "1", gives false.
                            this._Loaded = (val == "true" ? true : false);
                            break;

                        case "FolderID":
                            val = child_node.InnerText;
                            this._FolderID = new ECMObjectID(val);
                            break;

                        case "UserDefinedKeyDefault":
                            // Each item is built with this collection's ECM instance, which is
                            // null if none was set.
                            UserDefinedKeyDefault item = new UserDefinedKeyDefault(this.m_ecm);
                            item.LoadFromDOM(child_node);
                            this.Add(item);
                            break;

                    }
                }
            }


            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Guards ECM calls. When ECMInstance is null, it looks up the ECMNotSet code and message
        /// with ECMResource.GetInfo and raises them through ECMException.DoThrow.
        /// </summary>
        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            if (this.ECMInstance == null)
            {
                int error_num = 0;
                string error_msg = "";
                ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref error_num, ref error_msg);
                ECMException.DoThrow(new ECMException(error_num, error_msg));
            }
            ECMAPILog.LogExit();
        }

        Type IUserDefinedKeyDefaults_api.GetType()
        {
            return base.GetType();
        }
    }

    // UserDefinedKeys, UserDefinedKey Collection
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.UserDefinedKeys")]
    [System.Runtime.InteropServices.Guid("347372E3-2067-462a-91FB-55F0582D7603")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class UserDefinedKeys : CollectionBase, IUserDefinedKeys, IUserDefinedKeys_api
    {
        internal const UInt32 CLASSVERSION = 1;

        // private member variables
        private ECM m_ecm;
        private bool m_loadedFromECM;
        private ECMObjectID m_fileID = new ECMObjectID();
        /// <summary>
        /// True by default, so SaveToECM checks keys against the system list unless
        /// ValidateOnSave(false) is called first. It is not written to or read from XML.
        /// </summary>
        private bool m_validateOnSave = true;

        // read-access properties
        public bool Loaded
        { get { return m_loadedFromECM; } }

        public ECMObjectID FileID
        { get { return m_fileID; } }

        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }

        // friend property member setters
        internal bool _Loaded { set { m_loadedFromECM = value; } }
        internal ECMObjectID _FileID { set { m_fileID = value; } }

        public bool CustomSet_Loaded(string token, bool value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _Loaded = value;
            return true;
        }

        public bool CustomSet_FileID(string token, IECMObjectID value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _FileID = (ECMObjectID)value;
            return true;
        }

        public IECM ixECMInstance
        {
            get { return this.ECMInstance; }
            set { this.ECMInstance = (ECM)value; }
        }
        
        public IECMObjectID ixFileID
        {
            get { return this.FileID; }
        }
        public void ixLoadFromECM(IECMObjectID fileID)
        {
            this.LoadFromECM((ECMObjectID)fileID);
        }
        

        public int ixCount
        {
            get { return this.Count; }
        }
        

        public void ixAdd(IUserDefinedKey item)
        {
            this.Add((UserDefinedKey)item);
        }
        

        public void ixRemove(IUserDefinedKey item)
        {
            this.Remove((UserDefinedKey)item);
        }
        

        public IUserDefinedKey ixItem(int index)
        {
            return this[index];
        }
        

        /// <summary>
        /// The cast throws InvalidCastException for a foreign IECMObjectID before any save work
        /// starts.
        /// </summary>
        public void ixSaveToECM(IECMObjectID fileID)
        {
            this.SaveToECM((ECMObjectID)fileID);
        }

        public UserDefinedKeys()
        {
            ECMAPILog.LogEntry();
            this.m_ecm = null;
            this.m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        public UserDefinedKeys(ECM ecm)
        {
            ECMAPILog.LogEntry();
            this.m_ecm = ecm;
            this.m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        public void Add(UserDefinedKey item)
        {
            List.Add(item);
        }

        public void Remove(UserDefinedKey item)
        {
            List.Remove(item);
        }

        public UserDefinedKey this[int index]
        {
            get
            {
                return (UserDefinedKey)(List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Unlike the defaults collection, ValidateECM runs before fileID is touched, so a missing
        /// ECM is reported first. The stored ID's string value and this collection are then handed
        /// to ECM, which fills the collection.
        /// </summary>
        public void LoadFromECM(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();
            this.m_fileID = fileID;
            this.m_ecm.internalGetFileUserDefinedKeys(this.m_fileID.StringValue, this);
            this._Loaded = true;
            ECMAPILog.LogExit();

        }

        /// <summary>
        /// Saves in four stages. Every item must have a non-empty Key, or UDKMissingKeyName is
        /// raised. When validation is on, each key must name a system key and the values are
        /// checked. The collection is then sorted by Key, and ECM stores it. A failure in the first
        /// two stages happens before FileID or the item order changes.
        /// </summary>
        public void SaveToECM(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();

            string fileIDValue = fileID.StringValue;

            this.ValidateECM();

            int error_num = 0;
            string error_msg = "";
            foreach (UserDefinedKey item in this)
            {
                // All items are checked before any ECM lookup. A null Key throws
                // NullReferenceException rather than the ECM error.
                if (item.Key.Length == 0)
                {
                    ECMResource.GetInfo(ECMErrorCode.UDKMissingKeyName, ref error_num, ref error_msg);
                    ECMException.DoThrow(new ECMException(error_num, error_msg));
                }
            }

            if (this.m_validateOnSave)
            {
                // Build a parallel keys and values collection
                SystemUDKs keys = new SystemUDKs(this.m_ecm);
                // Fetches the full system key list from ECM on every validating save.
                keys.LoadFromECM();
                SystemUDKs matchingKeys = new SystemUDKs(this.m_ecm);
                UserDefinedKeys matchingValues = new UserDefinedKeys(this.m_ecm);
                // Builds two lists in step: position i of matchingKeys is the system definition
                // for position i of matchingValues. For items with Keys A then B, both lists get
                // two entries in that order. The same UserDefinedKey objects are added, not
                // copies.
                foreach (UserDefinedKey item in this)
                {
                    SystemUDK key_match = keys.FindByName(item.Key);
                    if (key_match == null)
                    {
                        ECMResource.GetInfo(ECMErrorCode.UDKCantFindNamedSUDK, ref error_num, ref error_msg);
                        ECMException.DoThrow(new ECMException(error_num, error_msg));
                    }
                    matchingKeys.Add(key_match);
                    matchingValues.Add(item);
                }

                // An empty collection skips the ECM value check but is still sorted and saved.
                if (matchingKeys.Count > 0)
                {
                    this.m_ecm.internalValidateKeyValues(matchingKeys, matchingValues);
                }

            }

            // internalSaveUDKs receives only the collection, so the target file comes from FileID,
            // which must be assigned before that call.
            this.m_fileID = fileID;
            // Sort by Key before storing
            this.SortByKey();
            // The preceding sort reorders this collection in place, so callers see items in Key
            // order after a save. Loaded becomes true only if internalSaveUDKs returns.
            this.m_ecm.internalSaveUDKs(this);
            this._Loaded = true;
            ECMAPILog.LogExit();

        }

        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            this.SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            XmlNode thisNode = doc.SelectSingleNode("UserDefinedKeys");
            if (null != thisNode)
            {
                this.LoadFromDOM(thisNode);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Affects only the system-key check in SaveToECM; the empty-key check still runs either
        /// way.
        /// </summary>
        public void ValidateOnSave(bool value)
        {
            m_validateOnSave = value;
        }

        /// <summary>
        /// Sorts InnerList directly, bypassing CollectionBase's change hooks. The underlying sort
        /// is not stable, so items with equal Keys may change relative order.
        /// </summary>
        public void SortByKey()
        {
            IComparer sorter = new UDKSortHelper();
            this.InnerList.Sort(sorter);
        }

        /// <summary>
        /// Same layout as the defaults collection, with FileID instead of FolderID and
        /// UserDefinedKey children. Items are written in the current list order, which is Key order
        /// only after SortByKey or SaveToECM.
        /// </summary>
        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            XmlNode thisNode = doc.CreateNode(XmlNodeType.Element, "UserDefinedKeys", "");
            if (null == parentNode)
            {
                doc.AppendChild(thisNode);
            }
            else
            {
                parentNode.AppendChild(thisNode);
            }

            CMiscUtil.AddChildElement(doc, thisNode, "CLASSVERSION", UserDefinedKeys.CLASSVERSION.ToString());

            // Simple member data elements
            CMiscUtil.AddChildElement(doc, thisNode, "Loaded", this.Loaded.ToString());
            CMiscUtil.AddChildElement(doc, thisNode, "FileID", this.FileID.StringValue);

            // composite member data elements
            foreach (UserDefinedKey item in this)
            {
                item.SaveToDOM(doc, thisNode);
            }

            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Like the defaults loader, this appends UserDefinedKey children without clearing the list
        /// and leaves the validate-on-save flag unchanged. Loaded becomes true only for text equal
        /// to "true" after lower-casing.
        /// </summary>
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32 version = 0;
            string val;

            XmlNode thisNode = node.SelectSingleNode("CLASSVERSION");
            if (null == thisNode) throw new Exception("Expected CLASSVERSION missing");
            val = thisNode.InnerText;
            version = Convert.ToUInt32(val);
            if (version > UserDefinedKeys.CLASSVERSION) throw new Exception("Attempted to load unsupported version");

            if (node.HasChildNodes)
            {
                XmlNodeList nodeList = node.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlNode child_node = nodeList[i];
                    switch (child_node.Name)
                    {
                        case "Loaded":
                            val = child_node.InnerText.ToLower();
                            this._Loaded = (val == "true" ? true : false);
                            break;

                        case "FileID":
                            val = child_node.InnerText;
                            this._FileID = new ECMObjectID(val);
                            break;

                        case "UserDefinedKey":
                            UserDefinedKey item = new UserDefinedKey(this.m_ecm);
                            item.LoadFromDOM(child_node);
                            this.Add(item);
                            break;

                    }
                }
            }

            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Same ECMNotSet check as UserDefinedKeyDefaults.ValidateECM; LoadFromECM and SaveToECM
        /// call it before using the ECM instance.
        /// </summary>
        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            if (this.ECMInstance == null)
            {
                int error_num = 0;
                string error_msg = "";
                ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref error_num, ref error_msg);
                ECMException.DoThrow(new ECMException(error_num, error_msg));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Explicit implementation for the COM interface; base.GetType() returns this object's
        /// runtime type.
        /// </summary>
        Type IUserDefinedKeys_api.GetType()
        {
            return base.GetType();
        }
    }

}
