/*
 * Holds a typed list of MetaAttribute objects for one meta category, exposed to COM, filled by the
 * ECM engine or from XML, and saved back to XML. LoadFromECM records the category ID, passes it
 * with the collection to the ECM instance, which fills the list, and then sets Loaded. SaveToDOM
 * writes CLASSVERSION, Loaded and MetaCategoryID before each item's own element. LoadFromDOM reads
 * these back and appends one new MetaAttribute per item element, giving each the collection's ECM.
 * The ix-prefixed members forward COM interface calls to the typed members.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Summary description for MetaAttributes.
    /// </summary>
    [GuidAttribute("D443A193-ABB1-4903-AA3B-F2394F9EDF5B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("Agilent.ECMAPI.MetaAttributes")]
    public class MetaAttributes : System.Collections.CollectionBase, IMetaAttributes, IMetaAttributes_api
    {
        //
        // CLASS VERSION 1.0.0
        //
        internal const UInt32   CLASSVERSION = 1;

        //
        // data members
        //
        private ECM         m_ecm = null;
        /// <summary>
        /// Becomes true after a LoadFromECM call that reaches the engine, or when it is restored
        /// from XML or CustomSet_Loaded.
        /// </summary>
        private bool        m_loadedFromECM = false;
        /// <summary>
        /// Category last passed to a LoadFromECM call that had an ECM, or restored from XML; it is
        /// 0 until then.
        /// </summary>
        private int         m_metaCategoryID = 0;
    
        //
        // properties
        //
        public bool                 Loaded
        {
            get { return (m_loadedFromECM); }
        }
        
        public int                  MetaCategoryID
        {
            get { return (m_metaCategoryID); }
        }
        
        //
        // implement object property: ECMInstance
        public ECM ECMInstance
        {
            set { m_ecm = value; }
            get { return m_ecm; }
        }
                    
        internal bool _Loaded
        {
            set { m_loadedFromECM = value; }
        }

        internal int _MetaCategoryID
        {
            set { m_metaCategoryID = value; }
        }

        /// <summary>
        /// Changes Loaded only when ECM.IsFriend accepts the token; CustomSet_MetaCategoryID
        /// applies the same check before changing the category.
        /// </summary>
        public    bool CustomSet_Loaded(string token, bool value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            this._Loaded=value;
            return true;
        }
    
        public    bool CustomSet_MetaCategoryID(string token, int value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            this._MetaCategoryID=value;
            return true;
        }
    
        //
        // Generated LTWrapper forwarding function
        // implement object property: ECMInstance
        public IECM ixECMInstance
        {
            set  { ECMInstance = (ECM)value ; }
            get { return ( ECMInstance); }
        }

        //
        // Generated LTWrapper forwarding function
        // implement property: MetaCategoryID
        public int ixMetaCategoryID
        {
            get {return (this.MetaCategoryID); }
        }

        //
        // Generated LTWrapper forwarding function
        // implements int  Count
        public    int ixCount
        {
            get { return( this.Count); }
        }

        //
        // Generated LTWrapper forwarding function
        // implements void  Add(IMetaAttribute item)
        public    void ixAdd(IMetaAttribute item)
        {
            // The cast throws InvalidCastException for an IMetaAttribute that is not a
            // MetaAttribute; ixRemove casts the same way.
            this.Add( (MetaAttribute)item );
        }

        //
        // Generated LTWrapper forwarding function
        // implements void  Remove(IMetaAttribute item)
        public    void ixRemove(IMetaAttribute item)
        {
            this.Remove( (MetaAttribute)item );
        }

        //
        // Generated LTWrapper forwarding function
        // implements MetaAttribute  this[int index]
        public    IMetaAttribute ixItem(int index)
        {
            return this[index];
        }
        
        //
        // constructor/destructor
        //
        public MetaAttributes()
        {
            ECMAPILog.LogEntry();
            m_ecm = null;
		    m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        public MetaAttributes(ECM ecm)
        {
            ECMAPILog.LogEntry();
            m_ecm           = ecm;
		    m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        //
        // Default strongly-typed collection members
        //
        public void Add(MetaAttribute item)
        {
            List.Add(item);
        }

        public void Remove(MetaAttribute item)
        {
            List.Remove(item);
        }

        public MetaAttribute this[int index]
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the underlying
            // list.
            get { return( (MetaAttribute) List[index] );  }
            set { List[index] = value;  }
        }


        //
        // LoadFromECM()
        // populates collection by doing query against current instance of ECM engine
        // (using m_ecm, which was set in constructor or is inherited from some other object)
        // 
        //
        public    void LoadFromECM(int metaCategoryID)
        {
            ECMAPILog.LogEntry();
            ECM ecm = ECMInstance;
            // With no ECM the method returns before touching m_metaCategoryID, so MetaCategoryID
            // still shows the previous category and Loaded is unchanged.
            if(ecm == null)
            {
			    ECMAPILog.LogExit();
                return;
            }

            m_metaCategoryID = metaCategoryID;
            // The category is stored before the engine call, so MetaCategoryID reflects the
            // request even if the engine throws; Loaded is set only after the call returns.
            ecm.internalGetMetaAttributes(m_metaCategoryID, this);
            this._Loaded = true;
            ECMAPILog.LogExit();
            return;
        }

        //
        // SaveToXML, LoadFromXML
        //

	    public    string SaveToXML()
        {
            ECMAPILog.LogEntry();
            // A fresh document is used on each call, so the result is rooted at MetaAttributes and
            // holds every item currently in the list.
            System.Xml.XmlDocument  doc = new System.Xml.XmlDocument();
            SaveToDOM( doc, null);
            ECMAPILog.LogExit();
		    return( doc.InnerXml );
        }

        public    void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument  xmlDOM = new System.Xml.XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities.
            xmlDOM.XmlResolver = null;
            xmlDOM.LoadXml(data);
            XmlNode node;
            // Any root other than MetaAttributes is ignored silently, leaving the list, Loaded and
            // the category unchanged.
            node = xmlDOM.SelectSingleNode("MetaAttributes");
            if(node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        //
        // SaveToDOM, LoadFromDOM
        //

        internal    bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            XmlNode   node;
            node=doc.CreateNode(XmlNodeType.Element, "MetaAttributes", "");
            if(parentNode==null)
                doc.AppendChild(node);
            else
                parentNode.AppendChild(node);

            CMiscUtil.AddChildElement( doc, node, "CLASSVERSION", CLASSVERSION.ToString() );
            CMiscUtil.AddChildElement( doc, node, "Loaded", Loaded.ToString() );
            // The category is written under the name MetaCategoryID; LoadFromDOM also accepts
            // MetaAttributeID for the same value.
            CMiscUtil.AddChildElement( doc, node, "MetaCategoryID", MetaCategoryID.ToString() );
            MetaAttribute     oMetaAttribute;
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext()) 
            {
                oMetaAttribute = (MetaAttribute) enumerator.Current;
                // Each item writes a MetaBase element under this node, in list order.
                oMetaAttribute.SaveToDOM( doc, node );
            }

            ECMAPILog.LogExit();
            return( true );
        }

        internal    bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32  version = 0;
            string s;

            // CLASSVERSION is required as a direct child. Empty or non-numeric text throws from
            // Convert.ToUInt32 before the version check.
            XmlNode subNode = node.SelectSingleNode( "CLASSVERSION" );
            if(subNode == null)
            {
                throw new Exception("Expected CLASSVERSION missing");
            }
            s   = subNode.InnerText;
            version = System.Convert.ToUInt32( s );

            // Versions 0 and 1 load; a stored 2 throws before any item is added.
            if(version > CLASSVERSION)
            {
                throw new Exception("Attempted to load unsupported version");
            }
            

            if(node.HasChildNodes)
            {
                System.Xml.XmlNodeList  nodeList = node.ChildNodes;
                for(int i = 0; i < nodeList.Count; i++)
                {
                    System.Xml.XmlNode subnode = nodeList[i];
                    string name = subnode.Name;

                    switch(name)
                    {
                    case "Loaded":
                        // Any text other than true, ignoring case, sets Loaded to false; Save
                        // writes True, which becomes true here.
                        s = subnode.InnerText.ToLower();
                        _Loaded = (s == "true") ? true : false;
                        break;

                    case "MetaAttributeID":
                    case "MetaCategoryID":
                        s = subnode.InnerText;
                        // Empty text is skipped so the current category survives: an empty
                        // MetaCategoryID element leaves 0 on a new collection, while 12 sets it to
                        // 12. Non-numeric text still throws FormatException.
                        if (s.Length > 0)
                        {
                            _MetaCategoryID = System.Convert.ToInt32(s);
                        }
                        break;

                    case "MetaAttribute":
                    case "MetaBase":
                        // MetaAttribute and MetaBase children both become items. Each item gets
                        // this collection's ECM and is appended after any items already in the
                        // list.
                        MetaAttribute     oMetaAttribute = new MetaAttribute(m_ecm);
                        oMetaAttribute.LoadFromDOM( subnode );
                        Add( oMetaAttribute );
                        break;

                    default:
                        break;
                    }
                }
            }

            ECMAPILog.LogExit();
            return( true );
        }

        /// <summary>
        /// Explicit interface implementation returning the object's runtime type through the base
        /// GetType.
        /// </summary>
        System.Type IMetaAttributes_api.GetType()
        {
            return base.GetType();
        }
    }
}
