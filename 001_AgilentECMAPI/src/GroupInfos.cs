using System;
using System.Xml;

namespace Agilent.ECMAPI
{
    //=================================================================
    //! Represents a collection of groups defined for a particular domain.
    /** This class manages a collection of GroupInfo items. It is
      * based on the ArrayList collection so it supports the basic arraylist
      * functions such as Add, Count, Item, and Remove.
      * \see GroupInfo
      */
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.GroupInfos")]
    [System.Runtime.InteropServices.Guid("B4ECBD2F-78FB-4072-A06B-5D6EFEBB1FF0")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GroupInfos : System.Collections.CollectionBase,
                              IGroupInfos,
                              IGroupInfos_api
    {
        // Class version
        internal const uint CLASSVERSION = 1;

        // Protected members
        ECM m_ecm;
        /// <summary>
        /// Set by LoadFromECM or by a Loaded element in XML; false at construction.
        /// </summary>
        bool m_loadedFromECM;
        //
        //! Constructs an instance of GroupInfos. (internal)
        public GroupInfos()
        {
            ECMAPILog.LogEntry();
            m_ecm = null;
            m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        //! Initializes an instance of GroupInfos. (internal)
        public GroupInfos(ECM ecm)
        {
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        /*====[ IGroupInfos API ]===================================*/

        //! Instantiates an XML document and serializes the GroupInfos into it.
        /** \returns A string containing the XML text for the serialized
          *          GroupInfos. This string is suitable for
          *          serialization (as opposed to SaveToDOM which does not
          *          create an XML document).
          *  @see LoadFromXML
          * \throws \DOMException
          */
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        //! Loads a GroupInfos from an XML document.
        /** The data string given is parsed as an XML document.
          * @see SaveToXML
          */
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // Only a root named GroupInfos is read. A match appends to the current items rather
            // than replacing them.
            XmlNode node = doc.SelectSingleNode("GroupInfos");
            if (node != null)
                LoadFromDOM(node);
            ECMAPILog.LogExit();
        }

        //! Loads the collection from the server, for a given domain
        public void LoadFromECM(string domainName)
        {
            ECMAPILog.LogEntry();
            // make sure domain name is upper case as needed
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);
            ECM ecm = this.ECMInstance;
            // With no ECM instance nothing is fetched and Loaded stays false.
            if (ecm == null)
            {
                ECMAPILog.LogExit();
                return;
            }
            // Loaded becomes true only after the server fill returns without throwing.
            ecm.internalGetGroupInfos(this, domainName);
            this._Loaded = true;
            ECMAPILog.LogExit();
        }

        //! True if the GroupInfos has been loaded from the ECM server
        public bool Loaded
        {
            get { return m_loadedFromECM; }
        }
        internal bool _Loaded
        {
            set { m_loadedFromECM = value; }
        }
        public bool CustomSet_Loaded(string token, bool value)
        {//Internal Set
            // A rejected token leaves Loaded unchanged and returns false.
            if (!ECM.IsFriend(token)) return false;
            _Loaded = value;
            return true;
        }

        //! Add a GroupInfo to the collection
        public void Add(GroupInfo item)
        {
            // Null and duplicate items are accepted. FindByID returns the first item whose ID
            // matches.
            base.List.Add(item);
        }
        public void ixAdd(IGroupInfo item)
        {       // Version of method for use via interfaces
            this.Add((GroupInfo)item);
        }

        //! Remove a GroupInfo from the collection
        public void Remove(GroupInfo item)
        {
            // Removes the first equal item. CollectionBase.List.Remove throws ArgumentException if
            // the item is absent.
            base.List.Remove(item);
        }
        public void ixRemove(IGroupInfo item)
        {       // Version of method for use via interfaces
            this.Remove((GroupInfo)item);
        }

        //! Access a specified GroupInfo by its index in the collection
        public GroupInfo this[int index]
        {
            // Index must be 0 to Count-1.
            get { return ((GroupInfo)(base.List[index])); }
            set { base.List[index] = value; }
        }
        public IGroupInfo ixItem(int index)
        {       //Version of method for use via interfaces
            return this[index];
        }

        //! Number of items in the collection
        public int ixCount
        {       //Version of property for use via interfaces
            get { return base.Count; }
        }

        //! Locate an item in the collection by its id

        public GroupInfo FindByID(string id)
        {
            ECMAPILog.LogEntry();
            // This is a linear search in insertion order. Null is returned when nothing matches,
            // including when id is null and no item has a null ID.
            foreach (GroupInfo info in this)
            {
                if (info.ID == id)
                {
                    return info;
                }
            }
            ECMAPILog.LogExit();
            return null;
        }
        public IGroupInfo ixFindByID(string id)
        {       //Version of method for use via interfaces
            return this.FindByID(id);
        }

        //! Instance of ECM (used when this object loads itself from ECM)
        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }
        //Version of property for use from interfaces
        public IECM ixECMInstance
        {
            get { return this.ECMInstance; }
            set { this.ECMInstance = (ECM)value; }
        }

        /*====[ internal methods ]============================================*/

        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            // Create an XmlNode for this classes elements
            XmlNode topNode = doc.CreateNode(XmlNodeType.Element, "GroupInfos", "");
            // Add our node to the parent node (if specified), else to the document
            if (parentNode == null)
                doc.AppendChild(topNode);
            else
                parentNode.AppendChild(topNode);
            // Add our data to our node
            CMiscUtil.AddChildElement(doc, topNode, "CLASSVERSION", CLASSVERSION.ToString());
            // Loaded is written as "True" or "False" and read back case-insensitively.
            CMiscUtil.AddChildElement(doc, topNode, "Loaded", Loaded.ToString());
            // Add nodes for any items we have
            foreach (GroupInfo item in this)
            {
                item.SaveToDOM(doc, topNode);
            }
            ECMAPILog.LogExit();

            return true;
        }
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            uint version = 0;
            string tmp;
            XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
            if (versionNode == null)
                throw new Exception("Expected CLASSVERSION missing");
            tmp = versionNode.InnerText;
            // Non-numeric or negative version text throws before any group is read.
            version = Convert.ToUInt32(tmp);
            if (version > CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");
            if (node.HasChildNodes)
            {
                XmlNodeList nList = node.ChildNodes;
                for (int i = 0; i < nList.Count; i++)
                {
                    XmlNode n = nList[i];
                    switch (n.Name)
                    {
                        case "Loaded":
                            // Only the text "true", in any case, marks the collection as loaded.
                            tmp = n.InnerText.ToLower();
                            this._Loaded = (tmp == "true");
                            break;
                        case "GroupInfo":
                            // Unlike GlobalConfigurations, each loaded group inherits this
                            // collection's ECM instance, which may be null.
                            GroupInfo groupInfo = new GroupInfo(this.m_ecm);
                            // A bad CLASSVERSION in one group throws here. Groups already added
                            // stay in the collection.
                            groupInfo.LoadFromDOM(n);
                            this.Add(groupInfo);
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();

            return true;
        }

        #region IGroupInfos_api Members
        /// <summary>
        /// Explicit implementation that exposes the runtime type through the COM interface.
        /// </summary>
        Type IGroupInfos_api.GetType()
        {
            return this.GetType();
        }
        #endregion
    }
}
