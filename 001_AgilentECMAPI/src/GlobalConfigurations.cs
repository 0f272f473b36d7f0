using System;
using System.Xml;

namespace Agilent.ECMAPI
{
    //=================================================================
    //! Represents a collection of global (aka domainless) ECM Configuration items.
    /** This class manages a collection of GlobalConfiguration items. It is
      * based on the ArrayList collection so it supports the basic arraylist
      * unctions such as Add, Count, Item, and Remove.
      * \see       GlobalConfiguration
      */
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.GlobalConfigurations")]
    [System.Runtime.InteropServices.Guid("B7B0BDDF-CAC3-4ecc-B3D7-23EE1A20E8F3")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GlobalConfigurations : System.Collections.CollectionBase,
                                        IGlobalConfigurations,
                                        IGlobalConfigurations_api
    {
        // Class version
        internal const uint CLASSVERSION = 1;

        // Protected members
        ECM m_ecm;
        /// <summary>
        /// False until LoadFromECM completes, or until a Loaded element with the text "true" is
        /// read from XML.
        /// </summary>
        bool m_loadedFromECM;
        //
        //! Constructs an instance of GlobalConfigurations. (internal)
        public GlobalConfigurations()
        {
            ECMAPILog.LogEntry();
            m_ecm = null;
            m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        //! Initializes an instance of GlobalConfigurations. (internal)
        public GlobalConfigurations(ECM ecm)
        {
            ECMAPILog.LogEntry();
            // Only the ECM reference is stored; the collection starts empty and not loaded.
            m_ecm = ecm;
            m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        /*====[ IGlobalConfigurations API ]===================================*/

        //! Instantiates an XML document and serializes the GlobalConfigurations into it.
        /** \returns A string containing the XML text for the serialized
          *          GlobalConfigurations. This string is suitable for
          *          serialization (as opposed to SaveToDOM which does not
          *          create an XML document).
          *  @see LoadFromXML
          * \throws \DOMException
          */
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            // A null parent makes the GlobalConfigurations element the document root, which is the
            // element LoadFromXML selects.
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        //! Loads a GlobalConfigurations from an XML document.
        /** The data string given is parsed as an XML document.
          * @see SaveToXML
          */
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // Only a root named GlobalConfigurations is read; any other root leaves the collection
            // unchanged.
            XmlNode node = doc.SelectSingleNode("GlobalConfigurations");
            if (node != null)
                LoadFromDOM(node);
            ECMAPILog.LogExit();
        }

        //! Load the collection from the ECM server
        public void LoadFromECM()
        {
            ECMAPILog.LogEntry();
            ECM ecm = this.ECMInstance;
            // With no ECM instance this returns quietly and Loaded stays false. Callers can tell
            // the two outcomes apart only through Loaded.
            if (ecm == null)
            {
                ECMAPILog.LogExit();
                return;
            }
            // The ECM object fills this collection. Loaded is set only after that call returns, so
            // an exception leaves Loaded unchanged.
            ecm.internalGetGlobalConfigurations(this);
            this._Loaded = true;
            ECMAPILog.LogExit();
        }

        //! True if the GlobalConfigurations has been loaded from the ECM server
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

        //! Add a GlobalConfiguration to the collection
        public void Add(GlobalConfiguration item)
        {
            // Items go through CollectionBase.List, so a null or duplicate item is stored like any
            // other item.
            base.List.Add(item);
        }
        public void ixAdd(IGlobalConfiguration item)
        {       // Version of method for use via interfaces
            // Only GlobalConfiguration instances can be added through COM; other implementations
            // throw InvalidCastException.
            this.Add((GlobalConfiguration)item);
        }

        //! Remove a GlobalConfiguration from the collection
        public void Remove(GlobalConfiguration item)
        {
            // Removal uses the list's equality check, which removes the first match. If the item
            // is not present, CollectionBase.List.Remove throws ArgumentException.
            base.List.Remove(item);
        }
        public void ixRemove(IGlobalConfiguration item)
        {       // Version of method for use via interfaces
            this.Remove((GlobalConfiguration)item);
        }

        //! Access a specified GlobalConfiguration by its index in the collection
        public GlobalConfiguration this[int index]
        {
            // Index must be in the range 0 to Count-1, otherwise ArgumentOutOfRangeException is
            // thrown.
            get { return ((GlobalConfiguration)(base.List[index])); }
            set { base.List[index] = value; }
        }
        public IGlobalConfiguration ixItem(int index)
        {       //Version of method for use via interfaces
            return this[index];
        }

        //! Number of items in the collection
        public int ixCount
        {       //Version of property for use via interfaces
            get { return base.Count; }
        }

        //! Instance of ECM (used when this object loads itself from ECM)
        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }
        //Version of property for use from interfaces
        public IECM ixECMInstance //usually would be an explicit interface implementation
        {
            get { return this.ECMInstance; }
            // The cast requires a real ECM instance; null passes through unchanged.
            set { this.ECMInstance = (ECM)value; }
        }

        /*====[ internal methods ]============================================*/

        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            // Create an XmlNode for this classes elements
            XmlNode topNode = doc.CreateNode(XmlNodeType.Element, "GlobalConfigurations", "");
            // Add our node to the parent node (if specified), else to the document
            if (parentNode == null)
                doc.AppendChild(topNode);
            else
                parentNode.AppendChild(topNode);
            // Add our data to our node
            CMiscUtil.AddChildElement(doc, topNode, "CLASSVERSION", CLASSVERSION.ToString());
            // Bool.ToString writes "True" or "False". LoadFromDOM lowercases the text before
            // comparing, so both cases round-trip.
            CMiscUtil.AddChildElement(doc, topNode, "Loaded", Loaded.ToString());
            // Add nodes for any items we have
            foreach (GlobalConfiguration item in this)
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
            // SelectSingleNode looks only at direct children here, so the CLASSVERSION of a nested
            // item is not picked up.
            XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
            if (versionNode == null)
                throw new Exception("Expected CLASSVERSION missing");
            tmp = versionNode.InnerText;
            // Non-numeric or negative version text throws before anything is loaded.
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
                            // Only the text "true" (in any case) counts as loaded. Any other text,
                            // including an empty value, sets Loaded to false.
                            tmp = n.InnerText.ToLower();
                            this._Loaded = (tmp == "true");
                            break;
                        case "GlobalConfiguration":
                            // Items loaded from XML get no ECM instance. ECMInstance must be
                            // assigned on each item before any server operation that relies on it.
                            GlobalConfiguration item = new GlobalConfiguration();
                            // If an item has a missing or newer CLASSVERSION, this throws part way
                            // through. Items already added stay in the collection.
                            item.LoadFromDOM(n);
                            this.Add(item);
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }

        #region IGlobalConfigurations_api Members
        /// <summary>
        /// Explicit implementation that exposes the runtime type through the COM interface.
        /// </summary>
        Type IGlobalConfigurations_api.GetType()
        {
            return this.GetType();
        }
        #endregion
    }
}
