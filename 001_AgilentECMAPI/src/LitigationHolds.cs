/*
 * Holds a typed list of LitigationHold objects exposed to COM, filled either by the ECM engine or
 * from XML, and written back to XML. LoadFromECM hands the collection to the ECM instance it
 * carries, which fills it in place, and then marks it Loaded. SaveToDOM and LoadFromDOM nest each
 * item's own XML under a LitigationHolds element that also carries CLASSVERSION and the Loaded
 * flag. The ix-prefixed members forward COM interface calls to the typed members, casting
 * interface arguments to the concrete classes. Items rebuilt from XML receive the collection's ECM
 * reference.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;

#pragma warning disable 1591

namespace Agilent.ECMAPI
{
	/// <summary>
	/// Summary description for LitigationHolds.
	/// </summary>
    [GuidAttribute("1B638518-2CB1-467d-AC44-A14FBE5FCED8")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("Agilent.ECMAPI.LitigationHolds")]
    public class LitigationHolds : System.Collections.CollectionBase, ILitigationHolds, ILitigationHolds_api
    {
        /// <summary>
        /// Format version written by SaveToDOM; LoadFromDOM rejects any stored version above this
        /// value, so XML saved with a higher number fails to load here.
        /// </summary>
        internal const UInt32   CLASSVERSION    = 1;
        private ECM             m_ecm;
        /// <summary>
        /// Becomes true once LoadFromECM has run against a non-null ECM, or when it is restored
        /// from a Loaded element or set by CustomSet_Loaded; both constructors start it false.
        /// </summary>
        private bool            m_loadedFromECM;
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
        /// Sets Loaded only when ECM.IsFriend accepts the token; otherwise nothing changes and the
        /// method returns false.
        /// </summary>
        public    bool CustomSet_Loaded(string token, bool value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            this._Loaded = value;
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
        // implements void  LoadFromECM(IECMObjectID fileID )
        public    void ixLoadFromECM(IECMObjectID fileID )
        {
            // The cast throws InvalidCastException if the caller passes an IECMObjectID that is
            // not an ECMObjectID; ixAdd and ixRemove cast their arguments the same way.
            this.LoadFromECM( (ECMObjectID)fileID );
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
        // implements void  Add(ILitigationHold item)
        public    void ixAdd(ILitigationHold item)
        {
            this.Add( (LitigationHold)item );
        }

        //
        // Generated LTWrapper forwarding function
        // implements void  Remove(ILitigationHold item)
        public    void ixRemove(ILitigationHold item)
        {
            this.Remove( (LitigationHold)item );
        }

        //
        // Generated LTWrapper forwarding function
        // implements LitigationHold  this[int index]
        public    ILitigationHold ixItem(int index)
        {
            return this[index];
        }
        
        //
        // constructor/destructor
        //
        public LitigationHolds()
        {
            ECMAPILog.LogEntry();
            m_ecm           = null;
		    m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        public LitigationHolds(ECM ecm)
        {
            ECMAPILog.LogEntry();
            m_ecm           = ecm;
		    m_loadedFromECM = false;
            ECMAPILog.LogExit();
        }

        //
        // Default strongly-typed collection members
        //
        public void Add(LitigationHold item)
        {
            List.Add(item);
        }

        public void Remove(LitigationHold item)
        {
            List.Remove(item);
        }

        public LitigationHold this[int index]
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the underlying
            // CollectionBase list.
            get { return( (LitigationHold) List[index] );  }
            set { List[index] = value;  }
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
            // With no ECM attached the call returns silently and Loaded keeps its old value, so
            // callers must read Loaded to learn whether anything was fetched. Each early return
            // logs the exit first, keeping LogEntry and LogExit paired.
            if(ecm == null)
            {
			    ECMAPILog.LogExit();
                return;
            }
            
            // The engine fills this collection in place; Loaded is set only after that call
            // returns, so an exception from the engine leaves Loaded unchanged.
            ecm.internalGetLitigationHolds(this);
            this._Loaded = true;
            ECMAPILog.LogExit();
            return;
        }
        

        //
        // LoadFromECM(fileObjectID)
        // populates collection by doing query against current instance of ECM engine
        // (using m_ecm, which was set in constructor or is inherited from some other object)
        // 
        //
        public    void LoadFromECM(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            // fileID is dereferenced before the ECM check, so a null fileID throws
            // NullReferenceException even when no ECM is attached.
            string propValue = fileID.StringValue;
            ECM ecm = ECMInstance;
            if(ecm == null)
            {
			    ECMAPILog.LogExit();
                return;
            }
            
            // Passes fileID along with this collection to the engine; as in the other overload,
            // Loaded is set only if that call returns.
            ecm.internalGetLitigationHoldsForFile(this, fileID);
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
            // A fresh document is built on each call, so the returned string holds only this
            // collection, with LitigationHolds as its root element and no XML declaration.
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
            // Matches only a root element named LitigationHolds; any other root leaves the
            // collection untouched without an error. Malformed input has already thrown
            // XmlException from LoadXml.
            node = xmlDOM.SelectSingleNode("LitigationHolds");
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
            node=doc.CreateNode(XmlNodeType.Element, "LitigationHolds", "");
            // With no parent the element becomes the document root, which SaveToXML relies on;
            // otherwise it is nested inside a larger document.
            if(parentNode==null)
                doc.AppendChild(node);
            else
                parentNode.AppendChild(node);

            CMiscUtil.AddChildElement( doc, node, "CLASSVERSION", CLASSVERSION.ToString() );
            // bool.ToString writes True or False, which LoadFromDOM lower-cases before comparing.
            CMiscUtil.AddChildElement( doc, node, "Loaded", Loaded.ToString() );
            LitigationHold     oLitigationHold;
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext()) 
            {
                oLitigationHold = (LitigationHold) enumerator.Current;
                // Each item appends its own element under this node, in list order.
                oLitigationHold.SaveToDOM( doc, node );
            }

            ECMAPILog.LogExit();
            return( true );
        }

        internal    bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32  version = 0;
            string s;

            // CLASSVERSION must be a direct child. Its text is parsed as an unsigned integer, so
            // empty text throws FormatException and a negative value throws OverflowException
            // before the version check runs.
            XmlNode subNode = node.SelectSingleNode( "CLASSVERSION" );
            if(subNode == null)
            {
                throw new Exception("Expected CLASSVERSION missing");
            }
            s   = subNode.InnerText;
            version = System.Convert.ToUInt32( s );
        
            // Versions 0 and 1 load. A stored 2, for example, throws here before any item is
            // added.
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
                        // Any text other than true, in any letter case, sets Loaded to false; for
                        // example 1 or yes both give false.
                        s = subnode.InnerText.ToLower();
                        _Loaded = (s == "true") ? true : false;
                        break;
                        
                    case "LitigationHold":
                        // Each rebuilt item receives this collection's ECM reference. Items are
                        // appended to the existing list, so loading into a non-empty collection
                        // keeps the old items.
                        LitigationHold     oLitigationHold = new LitigationHold( m_ecm );
                        oLitigationHold.LoadFromDOM( subnode );
                        Add( oLitigationHold );
                        break;

                    // CLASSVERSION, which was already checked, and any unknown element are
                    // skipped.
                    default:
                        break;
                    }
                }
            }

            ECMAPILog.LogExit();
            return( true );
        }

        /// <summary>
        /// Explicit interface implementation that returns the runtime type of this object through
        /// the base GetType.
        /// </summary>
        System.Type ILitigationHolds_api.GetType()
        {
            return base.GetType();
        }
    }
}
