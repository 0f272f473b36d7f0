using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Collection of SystemUDK objects.
    /// </summary>
    [GuidAttribute("2EEC4710-C45F-4eab-926E-959A355099CB"), ProgIdAttribute("Agilent.ECMAPI.SystemUDKs"), ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class SystemUDKs : System.Collections.CollectionBase, ISystemUDKs, ISystemUDKs_api
    {
        /// <summary>
        /// Version stamped into the saved SystemUDKs element; loading refuses any higher number.
        /// </summary>
        internal static readonly UInt32 CLASSVERSION = 1;

        /// <summary>
        /// The ECM instance.
        /// </summary>
        private ECM m_ecm;

        /// <summary>
        /// Specifies whether the collection of SystemUDK is loaded.
        /// </summary>
        private Boolean m_loadedFromECM = false;

        /// <summary>
        /// Determines whether the collection of SystemUDK is loaded.
        /// </summary>
        public bool Loaded
        {
            get { return m_loadedFromECM; }
        }

        /// <summary>
        /// Gets or sets the instance of an ECM object that allows activities to be performed in context.
        /// </summary>
        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        internal bool _Loaded
        {
            set { m_loadedFromECM = value; }
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        public bool CustomSet_Loaded(string token, bool value)
        {
            // Without a token accepted by ECM.IsFriend the flag is left unchanged and false is
            // returned.
            if (!ECM.IsFriend(token))
            {
                return false;
            }
            _Loaded = value;
            return true;
        }

        // interface wrappers
        public IECM ixECMInstance { get { return ECMInstance; } set { ECMInstance = (ECM)value; } }
        public ISystemUDK ixFindByID(int id) { return FindByID(id); }
        public ISystemUDK ixFindByName(string name) { return FindByName(name); }
        public int ixCount { get { return Count; } }
        public void ixAdd(ISystemUDK item) { Add((SystemUDK)item); }
        public void ixRemove(ISystemUDK item) { Remove((SystemUDK)item); }
        public ISystemUDK ixItem(int index) { return this[index]; }

        /// <summary>
        /// Constructor
        /// </summary>
        public SystemUDKs()
        {
            ECMAPILog.LogEntry();
            m_ecm = null;
            m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ecm"></param>
        public SystemUDKs(ECM ecm)
        {
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Allows you to search the collection for the specified item object.
        /// </summary>
        /// <param name="id">The id of the item.</param>
        /// <returns>A children object. Null if the item is not found.</returns>
        public SystemUDK FindByID(int id)
        {
            ECMAPILog.LogEntry();
            // Linear scan that returns the first match, so with duplicate IDs the later items are
            // never found.
            foreach (SystemUDK item in this)
            {
                if (item.AttributeID == id)
                {
                    ECMAPILog.LogExit();
                    return item;
                }
            }
            ECMAPILog.LogExit();
            return null;
        }

        /// <summary>
        /// Allows you to search the collection for the specified item object.
        /// </summary>
        /// <param name="name">The name of the item.</param>
        /// <returns>A children object. Null if the item is not found.</returns>
        public SystemUDK FindByName(string name)
        {
            ECMAPILog.LogEntry();
            foreach (SystemUDK item in this)
            {
                // Case-sensitive, ordinal comparison returning the first match; an item whose
                // AttributeName is null throws here.
                if (item.AttributeName.Equals(name))
                {
                    ECMAPILog.LogExit();
                    return item;
                }
            }
            ECMAPILog.LogExit();
            return null;
        }

        /// <summary>
        /// Adds a SystemUDK object to the collection.
        /// </summary>
        /// <param name="item">A SystemUDK object to be added.</param>
        public void Add(SystemUDK item)
        {
            List.Add(item);
        }

        /// <summary>
        /// Removes a SystemUDK object from the collection.
        /// </summary>
        /// <param name="item">A SystemUDK object to be removed.</param>
        public void Remove(SystemUDK item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// Gets or sets a SystemUDK object based on an index.
        /// </summary>
        /// <param name="index">A positive int value.</param>
        public new SystemUDK this[int index]
        {
            get { return ((SystemUDK)List[index]); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Populates the collection with all available SystemUDK from the ECM.  All SystemUDK objects are created new each time so 
        /// this method should be used as sparingly as possible.
        /// </summary>
        public void LoadFromECM() 
        {
            ECMAPILog.LogEntry();
            // Throws an ECMException with the ECMNotSet code when no ECM is set, unlike
            // Roles.LoadFromECM, which returns quietly.
            ValidateECM();
            // Fills this collection in place without clearing it first; Loaded is set only if this
            // call returns.
            m_ecm.internalGetSystemUDKs(this);
            _Loaded = true;
            ECMAPILog.LogExit();
        }    

        /// <summary>
        /// Writes the contents of the collection to XML.  Format of XML is specific to the ECMAPI.
        /// </summary>
        /// <returns>A string containing the XML.</returns>
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new XmlDocument();
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();

            return doc.InnerXml;
        }

        /// <summary>
        /// Loads the collection contents from XML. Format of XML is specific to ECMAPI.
        /// </summary>
        /// <param name="data">A string containing XML.</param>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // Only a document whose root element is SystemUDKs is loaded; other roots are ignored
            // without error.
            System.Xml.XmlNode node = doc.SelectSingleNode("SystemUDKs");
            if (node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Internal API use.
        /// </summary>
        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "SystemUDKs", "");
            if (parentNode == null)
            {
                doc.AppendChild(rootNode);
            }
            else
            {
                parentNode.AppendChild(rootNode);
            }
            CMiscUtil.AddChildElement(doc, rootNode, "CLASSVERSION", SystemUDKs.CLASSVERSION.ToString());
            CMiscUtil.AddChildElement(doc, rootNode, "Loaded", Loaded.ToString());

            foreach (SystemUDK systemUDK in this)
            {
                systemUDK.SaveToDOM(doc, rootNode);
            }
            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Internal API use.
        /// </summary>
        internal bool LoadFromDOM(System.Xml.XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32 classVersion = 0;
            string s;
            System.Xml.XmlNode verNode = node.SelectSingleNode("CLASSVERSION");
            if (verNode == null) { throw new System.Exception("Expected CLASSVERSION missing"); }
            s = verNode.InnerText;
            classVersion = System.Convert.ToUInt32(s);
            // Older or equal versions are accepted; only a version newer than this class is
            // refused.
            if (classVersion > SystemUDKs.CLASSVERSION) { throw new System.Exception("Attempted to load unsupported version"); }
            if (node.HasChildNodes)
            {
                System.Xml.XmlNodeList cnodes = node.ChildNodes;
                for (int j = 0; j < cnodes.Count; j++)
                {
                    System.Xml.XmlNode cnode = cnodes[j];
                    // Names that String.IsInterned cannot find yield null and fall through as
                    // unknown elements.
                    switch (String.IsInterned(cnode.Name))
                    {
                        case "Loaded":
                            s = cnode.InnerText.ToLower();
                            // Any text other than "true" after lowercasing, including empty,
                            // clears the flag.
                            _Loaded = s == "true" ? true : false;
                            break;
                        case "SystemUDK":
                            {
                                // Each child is built with this collection's ECM and appended, so
                                // existing items are kept.
                                SystemUDK systemUDK = new SystemUDK(m_ecm);
                                systemUDK.LoadFromDOM(cnode);
                                Add(systemUDK);
                            }
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Internal validation code
        /// </summary>
        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            if (ECMInstance == null)
            {
                int errCode = 0;
                string errDesc = "";
                // Fills the code and text for ECMNotSet so the thrown ECMException carries the
                // library's standard message for this error.
                Agilent.ECMAPI.ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref errCode, ref errDesc);
                ECMException.DoThrow(new ECMException(errCode, errDesc));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Explicit implementation so COM callers of ISystemUDKs_api get the runtime type of this
        /// object.
        /// </summary>
        Type ISystemUDKs_api.GetType()
        {
            return base.GetType();
        }
    }
}
