/*
 * Models file keys: FileKey is a single named value with a data type and key type, and FileKeySet
 * is a collection of FileKey carrying its own index, key type and filter. Each field is read-only
 * in public. It changes through internal setters, through CustomSet methods that first check a
 * friend token with ECM.IsFriend, or when loaded from XML. Each class serializes to its own XML
 * element led by CLASSVERSION, and loading rejects versions above 1. FileKeySet's XML holds only
 * its Index, KeyType and Filter; the FileKey items it contains are neither written nor read there.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;



namespace Agilent.ECMAPI
{
    [Guid("DAE860FA-8120-43c4-8D7A-7E6F9AA97EEF")]
    [ProgId("Agilent.ECMAPI.FileKey")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FileKey : IFileKey, IFileKey_api
    {
        /// <summary>
        /// Written into every saved FileKey element. LoadFromDOM refuses data stamped with a higher
        /// number.
        /// </summary>
        internal const uint CLASSVERSION = 1;

        string m_name;
        string m_value;
        /// <summary>
        /// The constructor sets this to Unknown. SetDataTypeFromXMLType, CustomSet_DataType and
        /// LoadFromDOM can change it.
        /// </summary>
        enumFileKeyDataType m_datatype;
        /// <summary>
        /// The constructor leaves this null, unlike name and value, which start as empty strings.
        /// </summary>
        string m_keyType;

        public string Name { get { return m_name; } }
        public string Value { get { return m_value; } }
        public enumFileKeyDataType DataType { get { return m_datatype; } }

        public string KeyType { get { return m_keyType; } }


        internal string _Name
        {
            set
            {
                m_name = value;
            }
        }

        internal string _Value
        {
            set
            {
                m_value = value;
            }
        }

        internal enumFileKeyDataType _DataType
        {
            set
            {
                m_datatype = value;
            }
        }

        internal string _KeyType
        {
            set
            {
                m_keyType = value;
            }
        }

        /// <summary>
        /// Each CustomSet method returns false and leaves the key unchanged when the token fails
        /// ECM.IsFriend. Otherwise it applies the value and returns true.
        /// </summary>
        public bool CustomSet_Name(string token, String value)
        {
            if (!ECM.IsFriend(token)) return false;
            _Name = value;
            return true;
        }
        public bool CustomSet_Value(string token, String value)
        {
            if (!ECM.IsFriend(token)) return false;
            _Value = value;
            return true;
        }
        public bool CustomSet_DataType(string token, enumFileKeyDataType value)
        {
            if (!ECM.IsFriend(token)) return false;
            _DataType = value;
            return true;
        }

        public bool CustomSet_KeyType(string token, String value)
        {
            if (!ECM.IsFriend(token)) return false;
            _KeyType = value;
            return true;
        }


        /// <summary>
        /// Lower-cases the XML type name before matching, so "DateTime" becomes Datetime. Both
        /// "boolean" and "float" map to Number, "string" maps to String, and any other name gives
        /// Unknown. A null argument throws on ToLower. This setter is public and has no token
        /// check.
        /// </summary>
        public void SetDataTypeFromXMLType(string sXMLType)
        {
            sXMLType = sXMLType.ToLower();
            switch (sXMLType)
            {
                case "boolean":
                    m_datatype = enumFileKeyDataType.Number;
                    break;

                case "string":
                    m_datatype = enumFileKeyDataType.String;
                    break;

                case "datetime":
                    m_datatype = enumFileKeyDataType.Datetime;
                    break;

                case "float":
                    m_datatype = enumFileKeyDataType.Number;
                    break;

                default:
                    m_datatype = enumFileKeyDataType.Unknown;
                    break;
            }
        }

        public FileKey()
        {
            ECMAPILog.LogEntry();
            m_name = "";
            m_value = "";
            m_datatype = enumFileKeyDataType.Unknown;
            ECMAPILog.LogExit();

        }

   
        /// <summary>
        /// Returns the enum's name as text. Any value outside the three named types, including an
        /// unnamed integer restored from XML, gives "Unknown".
        /// </summary>
        public string DataTypeAsString()
        {
            ECMAPILog.LogEntry();
            string str="";
            switch (m_datatype)
            {
                case enumFileKeyDataType.String:
                   str= "String";
                    break;
                case enumFileKeyDataType.Number:
                   str= "Number";
                    break;
                case enumFileKeyDataType.Datetime:
                   str= "Datetime";
                    break;
                case enumFileKeyDataType.Unknown:
                default:
                   str= "Unknown";
                    break;
            }
            ECMAPILog.LogExit();
            return str;
        }


        /// <summary>
        /// Builds a fresh document whose root is the FileKey element and returns its markup.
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
        /// Reads only a root element named FileKey; any other root leaves the key as it was.
        /// Elements missing from the XML also keep their current values.
        /// </summary>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            XmlNode paramsNode = doc.SelectSingleNode("FileKey");
            if (paramsNode != null)
                this.LoadFromDOM(paramsNode);
        
            ECMAPILog.LogExit();
        }


        /// <summary>
        /// DataType is stored as its integer value, not as its name, so saved XML depends on the
        /// enum's numeric values. LoadFromDOM casts that integer back.
        /// </summary>
        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "FileKey", "");
            if (parentNode == null)
                doc.AppendChild(root);
            else
                parentNode.AppendChild(root);

            CMiscUtil.AddChildElement(doc, root, "CLASSVERSION", CLASSVERSION.ToString());
            CMiscUtil.AddChildElement(doc, root, "Name", Name);
            CMiscUtil.AddChildElement(doc, root, "Value", Value);
            CMiscUtil.AddChildElement(doc, root, "DataType", ((int)DataType).ToString());
            CMiscUtil.AddChildElement(doc, root, "KeyType", KeyType);

            ECMAPILog.LogExit();
            return true;
        }


        /// <summary>
        /// Example: a DataType element holding "2" becomes (enumFileKeyDataType)2. The cast accepts
        /// any integer, while non-numeric text makes Convert.ToInt32 throw. Name, Value and KeyType
        /// are taken as raw inner text, and unknown elements are skipped.
        /// </summary>
        internal bool LoadFromDOM(System.Xml.XmlNode node)
        {
            ECMAPILog.LogEntry();

            uint version = 0;
            string txt;

            XmlNode clnode = node.SelectSingleNode("CLASSVERSION");
            if (clnode == null)
                throw new System.Exception("Expected CLASSVERSION missing");

            txt = clnode.InnerText;
            version = Convert.ToUInt32(txt);

            // Ensure I know what version this is
            if (version > CLASSVERSION)
                throw new System.Exception("Attempted to load unsupported version");

            if (node.HasChildNodes)
            {
                XmlNodeList nodes = node.ChildNodes;
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode nd = nodes[i];
                    string name = nd.Name;
                    switch (name)
                    {
                        case "Name":
                            {
                                txt = nd.InnerText;
                                _Name= txt;
                                break;
                            }
                        case "Value":
                            {
                                txt = nd.InnerText;
                                _Value = txt;
                                break;
                            }
                        case "DataType":
                            {
                                txt = nd.InnerText;
                                // An empty DataType element keeps the current type instead of
                                // failing the conversion.
                                if (txt.Length > 0)
                                    _DataType = (enumFileKeyDataType)(Convert.ToInt32(txt));
                                break;
                            }
                        case "KeyType":
                            {
                                txt = nd.InnerText;
                                _KeyType = txt;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }

            ECMAPILog.LogExit();

            return true;
        }
        
    }



    /// <summary>
    /// A collection of FileKey items with three scalar properties that travel with it in XML. The
    /// items are added and removed through the typed or ix members.
    /// </summary>
    [Guid("74564B66-AD07-4447-A30E-3EC184F4C557")]
    [ProgId("Agilent.ECMAPI.FileKeySet")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FileKeySet : System.Collections.CollectionBase, IFileKeySet, IFileKeySet_api
    {
        internal const uint CLASSVERSION = 1;

        /// <summary>
        /// Stored and serialized only; nothing in this class reads it to choose items.
        /// </summary>
        int m_index;
        string m_keyType;
        string m_filter;


        public int Index { get { return m_index; } }
        public string KeyType { get { return m_keyType; } }
        public string Filter { get { return m_filter; } }
        
        internal int _Index
        {
            set
            {
                m_index = value;
            }
        }

        internal string _KeyType
        {
            set
            {
                m_keyType = value;
            }
        }

        internal string _Filter
        {
            set
            {
                m_filter = value;
            }
        }

        public bool CustomSet_Index(string token, int value)
        {
            if (!ECM.IsFriend(token)) return false;
            _Index = value;
            return true;
        }
        public bool CustomSet_KeyType(string token, String value)
        {
            if (!ECM.IsFriend(token)) return false;
            _KeyType = value;
            return true;
        }
        /// <summary>
        /// Sets Filter behind the same friend-token check as the other CustomSet methods.
        /// </summary>
        public bool CustomSet(string token, string value)
        {
            if (!ECM.IsFriend(token)) return false;
            _Filter = value;
            return true;
        }

        /// <summary>
        /// Interface members cast IFileKey to the concrete FileKey, so other implementations fail
        /// the cast.
        /// </summary>
        public int ixCount
        {
            get
            {
                return base.Count;
            }
        }

        public void ixAdd(IFileKey item)
        {
            Add((FileKey)item);
        }

        public void ixRemove(IFileKey item)
        {
            Remove((FileKey)item);
        }


        public IFileKey ixItem(int index)
        {
            return this[index];
        }


        /// <summary>
        /// Starts with index 0 and empty key type and filter strings.
        /// </summary>
        public FileKeySet()
        {
            ECMAPILog.LogEntry();
            m_index = 0;
            m_keyType = "";
            m_filter= "";
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// CollectionBase's list accepts duplicates. Remove takes out the first equal item and
        /// ignores absent ones.
        /// </summary>
        public void Add(FileKey item)
        {
            List.Add(item);
        }

        public void Remove(FileKey item)
        {
            List.Remove(item);
        }
        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the underlying
        /// list.
        /// </summary>
        public FileKey this[int index]
        {
            get { return (FileKey)List[index]; }
            set { List[index] = value; }
        }

        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            this.SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        /// <summary>
        /// Reads only a root element named FileKeySet and leaves the current items untouched.
        /// </summary>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            XmlNode fksEl = doc.SelectSingleNode("FileKeySet");
            if (fksEl != null)
                this.LoadFromDOM(fksEl);

            ECMAPILog.LogExit();
        }

  

        /// <summary>
        /// Writes CLASSVERSION, Index, KeyType and Filter under parentNode, or as the document root
        /// when parentNode is null. It adds no FileKey elements, so a save followed by a load gives
        /// back an empty set with the same three values.
        /// </summary>
        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "FileKeySet", "");
            if (parentNode == null)
                doc.AppendChild(root);
            else
                parentNode.AppendChild(root);


            CMiscUtil.AddChildElement(doc, root, "CLASSVERSION", CLASSVERSION.ToString());
            CMiscUtil.AddChildElement(doc, root, "Index", Index.ToString());
            CMiscUtil.AddChildElement(doc, root, "KeyType", KeyType);
            CMiscUtil.AddChildElement(doc, root, "Filter", Filter);
     
            ECMAPILog.LogExit();
            return true;
        }


        /// <summary>
        /// Applies the same version check as FileKey. An empty Index keeps the current value, and
        /// non-numeric text throws. Child elements other than the three scalars, including FileKey,
        /// are ignored.
        /// </summary>
        internal bool LoadFromDOM(System.Xml.XmlNode node)
        {
            ECMAPILog.LogEntry();

            uint version = 0;
            string txt;

            XmlNode clnode = node.SelectSingleNode("CLASSVERSION");
            if (clnode == null)
                throw new System.Exception("Expected CLASSVERSION missing");

            txt = clnode.InnerText;
            version = Convert.ToUInt32(txt);

            // Ensure I know what version this is
            if (version > CLASSVERSION)
                throw new System.Exception("Attempted to load unsupported version");

            if (node.HasChildNodes)
            {
                XmlNodeList nodes = node.ChildNodes;
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode nd = nodes[i];
                    string name = nd.Name;
                    switch (name)
                    {
                        case "Index":
                            {
                                txt = nd.InnerText;
                                if (txt.Length > 0)
                                    _Index = Convert.ToInt32(txt);
                                break;
                            }

                        case "KeyType":
                            {
                                txt = nd.InnerText;
                                _KeyType = txt;
                                break;
                            }

                        case "Filter":
                            {
                                txt = nd.InnerText;
                                _Filter = txt;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }

            ECMAPILog.LogExit();

            return true;
        }

        /// <summary>
        /// Gives interface callers the runtime type of the object.
        /// </summary>
        System.Type IFileKeySet_api.GetType() { return base.GetType(); }
    }

}
