/*
 * Holds a typed list of LocalConfiguration entries exposed to COM, filled by the ECM engine or
 * from XML, and saved back to XML. LoadFromECM gives the collection to its ECM instance to
 * populate and then sets Loaded. The ix-prefixed members forward COM interface calls to the typed
 * Add, Remove, indexer and Count, casting interface arguments to the concrete class. SaveToDOM
 * nests each entry's element under a LocalConfigurations element after CLASSVERSION and Loaded,
 * and LoadFromDOM appends one new entry for each LocalConfiguration child.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;

namespace Agilent.ECMAPI
{
	/// <summary>
	/// Summary description for LocalConfigurations.
	/// </summary>
    [GuidAttribute("C6F88F91-4525-4f9e-8141-A00BEAD3B650")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("Agilent.ECMAPI.LocalConfigurations")]
    public class LocalConfigurations : System.Collections.CollectionBase, ILocalConfigurations, ILocalConfigurations_api
    {
        //
        // CLASS VERSION 1.0.0
        //
        internal const UInt32   CLASSVERSION    = 1;

        private ECM             m_ecm;
        /// <summary>
        /// Becomes true after a LoadFromECM call that reaches the engine, or when it is restored
        /// from XML or CustomSet_Loaded; both constructors start it false.
        /// </summary>
        private bool		    m_loadedFromECM;   

        public bool             Loaded
        {
            get { return m_loadedFromECM; }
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

        /// <summary>
        /// Changes Loaded only when ECM.IsFriend accepts the token; otherwise it returns false and
        /// leaves the flag as it was.
        /// </summary>
        public    bool CustomSet_Loaded(string token, bool value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            _Loaded = value;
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
        // implements int  Count
        public    int ixCount
        {
            get { return( this.Count); }
        }

        //
        // Generated LTWrapper forwarding function
        // implements void  Add(ILocalConfiguration item)
        public    void ixAdd(ILocalConfiguration item)
        {
            // The cast throws InvalidCastException if the item is not a LocalConfiguration;
            // ixRemove casts the same way.
            this.Add( (LocalConfiguration)item );
        }

        //
        // Generated LTWrapper forwarding function
        // implements void  Remove(ILocalConfiguration item)
        public    void ixRemove(ILocalConfiguration item)
        {
            this.Remove( (LocalConfiguration)item );
        }

        //
        // Generated LTWrapper forwarding function
        // implements LocalConfiguration  this[int index]
        public    ILocalConfiguration ixItem(int index)
        {
            return this[index];
        }
        
        //
        // constructor/destructor
        //
        public LocalConfigurations()
        {
            ECMAPILog.LogEntry();
            m_ecm           = null;
		    m_loadedFromECM = false;
            
            ECMAPILog.LogExit();            
        }

        public LocalConfigurations(ECM ecm)
        {
            ECMAPILog.LogEntry();
            m_ecm           = ecm;
		    m_loadedFromECM = false;
            
            ECMAPILog.LogExit();            
        }

	    public    string SaveToXML()
        {
            ECMAPILog.LogEntry();
            // A fresh document is used on each call, so the result is rooted at
            // LocalConfigurations and holds every entry currently in the list.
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
            // Any root other than LocalConfigurations is ignored silently, leaving the list and
            // Loaded unchanged.
            node = xmlDOM.SelectSingleNode("LocalConfigurations");
            if(node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        //
        // LoadFromECM()
        // populates collection by doing query against current instance of ECM engine
        // (using m_ecm, which was set in constructor or is inherited from some other object)
        // 
        //
        public    void LoadFromECM()
        {
            ECMAPILog.LogEntry();

            ECM ecm = ECMInstance;
            // With no ECM the method returns without touching the list or Loaded, logging the exit
            // first so entry and exit stay paired.
            if(ecm == null)
            {
			    ECMAPILog.LogExit();
                return;
            }
            
            // The engine fills this collection in place. Loaded is set only after the call
            // returns, so an exception leaves it unchanged.
            ecm.internalGetLocalConfigurations(this);
            _Loaded= true;

            ECMAPILog.LogExit();
            return;
        }
        
        //
        // Default strongly-typed collection members
        //
        public void Add(LocalConfiguration item)
        {
            List.Add(item);
        }

        public void Remove(LocalConfiguration item)
        {
            List.Remove(item);
        }

        public LocalConfiguration this[int index]
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the underlying
            // list.
            get { return( (LocalConfiguration) List[index] );  }
            set { List[index] = value;  }
        }

        //
        // SaveToDOM, LoadFromDOM
        //

        internal    bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            XmlNode   node;
            node=doc.CreateNode(XmlNodeType.Element, "LocalConfigurations", "");
            // Without a parent this element becomes the document root; with one it nests inside
            // the caller's document.
            if(parentNode==null)
                doc.AppendChild(node);
            else
                parentNode.AppendChild(node);

            CMiscUtil.AddChildElement( doc, node, "CLASSVERSION", CLASSVERSION.ToString() );
            // Written as True or False, which LoadFromDOM lower-cases before comparing with true.
            CMiscUtil.AddChildElement( doc, node, "Loaded", Loaded.ToString() );
            LocalConfiguration     oLocalConfiguration;
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext()) 
            {
                oLocalConfiguration = (LocalConfiguration) enumerator.Current;
                oLocalConfiguration.SaveToDOM( doc, node );
            }

            ECMAPILog.LogExit();
            return( true );
        }

        internal    bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32  version = 0;
            string s;

            // CLASSVERSION is required as a direct child. Empty or non-numeric text throws
            // FormatException before the version check.
            XmlNode subNode = node.SelectSingleNode( "CLASSVERSION" );
            if(subNode == null)
            {
                throw new Exception("Expected CLASSVERSION missing");
            }
            s   = subNode.InnerText;
            version = System.Convert.ToUInt32( s );
        
            // Only versions 0 and 1 are accepted; a higher value throws before any entry is added.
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
                        // Any text other than true, ignoring case, clears Loaded.
                        s = subnode.InnerText.ToLower();
                        _Loaded = (s == "true") ? true : false;
                        break;
                        
                    case "LocalConfiguration":
                        // Entries rebuilt here get no ECM reference, so their ECMInstance stays
                        // null until it is set. New entries are appended after any already in the
                        // list.
                        LocalConfiguration     oLocalConfiguration = new LocalConfiguration();
                        oLocalConfiguration.LoadFromDOM( subnode );
                        Add( oLocalConfiguration );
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
        System.Type ILocalConfigurations_api.GetType()
        {
            return base.GetType();
        }
    }
}
