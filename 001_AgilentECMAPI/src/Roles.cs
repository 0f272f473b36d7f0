using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Collection of Role objects. Inherited from CollectionBase.
    /// </summary>
    [GuidAttribute("220FAEA7-1531-49a0-898D-B1512A57A09C"), ProgIdAttribute("Agilent.ECMAPI.Roles"), ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class Roles : System.Collections.CollectionBase, IRoles, IRoles_api
    {
        /// <summary>
        /// Version stamped into every saved Roles element; LoadFromDOM rejects any document whose
        /// CLASSVERSION is greater than this, so raise it only when the format changes in a way
        /// older readers cannot handle.
        /// </summary>
        internal static readonly UInt32 CLASSVERSION = 1;

        /// <summary>
        /// An ECM object
        /// </summary>
        private ECM m_ecm;

        /// <summary>
        /// Specifies if the collection of object is loaded.
        /// </summary>
        private Boolean m_loadedFromECM = false;

        /// <summary>
        /// Determines if all objects are loaded
        /// </summary>
        public bool Loaded
        {
            get { return m_loadedFromECM; }
        }

        /// <summary>
        /// Gets or sets an ECM to provide a context for activities performed by this class.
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
            // Only callers holding a token that ECM.IsFriend accepts may change the loaded flag;
            // any other token leaves the flag untouched and returns false.
            if (!ECM.IsFriend(token))
            {
                return false;
            }
            _Loaded = value;
            return true;
        }

        // interface wrappers
        public IECM ixECMInstance { get { return ECMInstance; } set { ECMInstance = (ECM)value; } }
        public int ixCount { get { return Count; } }
        public void ixAdd(IRole item) { Add((Role)item); }
        public void ixRemove(IRole item) { Remove((Role)item); }
        public IRole ixItem(int index) { return this[index]; }
        public IRoles ixCopy() { return Copy(); }
        public void ixCopyFrom(IRoles roles) { CopyFrom((Roles)roles); }

        /// <summary>
        /// Constructor
        /// </summary>
        public Roles()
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
        public Roles(ECM ecm)
        {
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Adds a Role object to the collection.
        /// </summary>
        /// <param name="item">An item object to be added to the collection.</param>
        public void Add(Role item)
        {
            List.Add(item);
        }

        /// <summary>
        /// Removes a Role object from the collection.
        /// </summary>
        /// <param name="item">An item object to be removed from the collection.</param>
        public void Remove(Role item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// Gets or sets a Role object based on an index.
        /// </summary>
        /// <param name="index">A positive int value.</param>
        public new Role this[int index]
        {
            get { return ((Role)List[index]); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Populates the collection with all available Role objects from the ECM.  All Role objects are created new each time so 
        /// this method should be used as sparingly as possible.
        /// </summary>
        public void LoadFromECM() 
        {
            ECMAPILog.LogEntry();
            ECM localEcm = ECMInstance;
            // With no ECM set, loading is silently skipped and Loaded stays unchanged, unlike
            // SystemUDKs, which throws in this case.
            if (localEcm == null)
            {
                ECMAPILog.LogExit();
                return;
            }

            // The server call fills this same collection in place; nothing here clears it first,
            // so calling twice without Clear can leave earlier entries in place.
            localEcm.internalGetRoles(this);
            // Set only after the fill returns, so an exception from the server call leaves Loaded
            // at its previous value.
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
            // With no resolver, external entities and DTDs referenced by the input are not fetched
            // while parsing.
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // The XPath is relative to the document, so this only matches when Roles is the root
            // element; any other root leaves the collection unchanged without an error.
            System.Xml.XmlNode node = doc.SelectSingleNode("Roles");
            if (node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Allows you to create a new copy of the current Roles structure.
        /// </summary>
        /// <returns>A new copy of the structure.</returns>
        public Roles Copy()
        {
            Roles roles = new Roles();
            roles.CopyFrom(this);
            return roles;
        }

        /// <summary>
        /// Transfers the contents of the current structure to the calling structure.
        /// </summary>
        /// <param name="oRoles">The structure that contains the information to be transfered.</param>
        public void CopyFrom(Roles oRoles)
        {
            // The target is emptied first so the result holds only the source's items, not a
            // merge.
            Clear();

            // The ECM reference is shared with the source, while each Role is deep-copied through
            // Role.Copy.
            m_ecm = oRoles.m_ecm;
            m_loadedFromECM = oRoles.m_loadedFromECM;

            foreach (Role role in oRoles)
            {
                Add(role.Copy());
            }
        }

        /// <summary>
        /// Internal API use.
        /// </summary>
        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Roles", "");
            if (parentNode == null)
            {
                doc.AppendChild(rootNode);
            }
            else
            {
                parentNode.AppendChild(rootNode);
            }
            CMiscUtil.AddChildElement(doc, rootNode, "CLASSVERSION", Roles.CLASSVERSION.ToString());
            // Written as "True" or "False"; the reader lowercases before comparing, so either case
            // is accepted back.
            CMiscUtil.AddChildElement(doc, rootNode, "Loaded", Loaded.ToString());

            foreach (Role role in this)
            {
                role.SaveToDOM(doc, rootNode);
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
            // A Roles element without CLASSVERSION is refused outright rather than assumed to be
            // version 1.
            if (verNode == null) { throw new System.Exception("Expected CLASSVERSION missing"); }
            s = verNode.InnerText;
            // Convert.ToUInt32 throws on empty, negative or non-numeric text, so a malformed
            // version fails the load before any child is read.
            classVersion = System.Convert.ToUInt32(s);
            if (classVersion > Roles.CLASSVERSION) { throw new System.Exception("Attempted to load unsupported version"); }
            if (node.HasChildNodes)
            {
                System.Xml.XmlNodeList cnodes = node.ChildNodes;
                for (int j = 0; j < cnodes.Count; j++)
                {
                    System.Xml.XmlNode cnode = cnodes[j];
                    // String.IsInterned returns the interned instance or null; element names that
                    // are not interned yield null and match no case, so they are skipped like
                    // unknown elements.
                    switch (String.IsInterned(cnode.Name))
                    {
                        case "Loaded":
                            s = cnode.InnerText.ToLower();
                            // Anything other than "true" after lowercasing, including an empty
                            // element, becomes false.
                            _Loaded = s == "true" ? true : false;
                            break;
                        case "Role":
                            {
                                // Each loaded Role gets this collection's ECM, not one from the
                                // XML. Loaded items are appended, so loading into a non-empty
                                // collection keeps existing items.
                                Role role = new Role(m_ecm);
                                role.LoadFromDOM(cnode);
                                Add(role);
                            }
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Explicit implementation so COM callers of IRoles_api get the runtime type of this
        /// object.
        /// </summary>
        Type IRoles_api.GetType()
        {
            return base.GetType();
        }
    }
}
