/*
 * Represents one metadata attribute with an integer ID, a name and an integer datatype, exposed to
 * COM and convertible to and from XML. Callers can only read the three values; they change through
 * the internal underscore setters, the token-checked CustomSet methods, or LoadFromDOM. Setting
 * ECMInstance and the ECM constructor both route through InitWithECM, and ValidateECM raises an
 * ECMException when no engine is attached. SaveToDOM names its element MetaBase rather than
 * MetaAttribute.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Summary description for MetaAttribute.
    /// </summary>
    [GuidAttribute("CF5C4ACD-D10A-4e12-8418-90759346EAF0")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("Agilent.ECMAPI.MetaAttribute")]
    public class MetaAttribute : IMetaAttribute, IMetaAttribute_api
    {
        //
        // CLASS VERSION 1.0.0
        //
        internal const UInt32   CLASSVERSION = 1;
        //
        // data members
        //
        private ECM        m_ecm = null;
                
        //
        // properties
        //
        int     m_id = 0;
        /// <summary>
        /// Defaults are ID 0, an empty name and datatype 0 until the values are loaded or set
        /// through the internal setters.
        /// </summary>
        string  m_name = "";
        int     m_datatype = 0; 
    
        //
        // implement object property: ECMInstance
        // Should get the InitWithECM method functionality.
        //
        public ECM ECMInstance
        {
            // Goes through InitWithECM, so the property and the ECM constructor attach the engine
            // the same way.
            set  { InitWithECM(value);}  
            get { return(m_ecm); }
        }

        ///
        /// Implement object property: ID
        ///
        public int ID
        {
            get { return m_id; }
        }
        
        ///
        /// Implement object property: Name
        ///
        public string Name
        {
            get { return m_name; }
        }

        ///
        /// Implement object property: Datatype
        ///
        public int Datatype
        {
            get { return m_datatype; }
        }

        internal int _ID
        {
            set { m_id = value; }
        }

        internal string _Name
        {
            set { m_name = value; }
        }

        internal int _Datatype
        {
            set { m_datatype = value; }
        }

        /// <summary>
        /// Returns false and leaves the ID unchanged when ECM.IsFriend rejects the token;
        /// CustomSet_Name and CustomSet_Datatype follow the same rule.
        /// </summary>
        public    bool CustomSet_ID(string token, int value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            this._ID=value;
            return true;
        }
    
        public    bool CustomSet_Name(string token, string value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            this._Name=value;
            return true;
        }
    
        public    bool CustomSet_Datatype(string token, int value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            this._Datatype=value;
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
        // constructor/destructor
        //
        public MetaAttribute()
        {
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
        }

        public MetaAttribute(ECM oECM)
        {
            ECMAPILog.LogEntry();
            InitWithECM(oECM);
            ECMAPILog.LogExit();
        }

        //
        // SaveToXML, LoadFromXML
        //

	    public    string SaveToXML()
        {
            ECMAPILog.LogEntry();
            // A new document is built on each call, so the result holds only this attribute,
            // rooted at MetaBase.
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
            // This accepts a root named "MetaAttribute" or "MetaBase", the name SaveToDOM writes.
            node = xmlDOM.SelectSingleNode("MetaAttribute");
            if(node == null)
            {
                node = xmlDOM.SelectSingleNode("MetaBase");
            }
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
            // The element is named MetaBase, not MetaAttribute; MetaAttributes.LoadFromDOM accepts
            // either name for its child items.
            node=doc.CreateNode(XmlNodeType.Element, "MetaBase", "");
            if(parentNode==null)
                doc.AppendChild(node);
            else
                parentNode.AppendChild(node);

            CMiscUtil.AddChildElement( doc, node, "CLASSVERSION", CLASSVERSION.ToString() );
            // ID and Datatype are written as decimal text by ToString, and LoadFromDOM parses them
            // back with Convert.ToInt32.
            CMiscUtil.AddChildElement( doc, node, "ID", ID.ToString() );
            CMiscUtil.AddChildElement( doc, node, "Name", Name );
            CMiscUtil.AddChildElement( doc, node, "Datatype", Datatype.ToString() );

            ECMAPILog.LogExit();
            return( true );
        }

        internal    bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32  version = 0;
            string s;

            // CLASSVERSION must be a direct child. Empty or non-numeric text throws from
            // Convert.ToUInt32 before the version check.
            XmlNode subNode = node.SelectSingleNode( "CLASSVERSION" );
            if(subNode == null)
            {
                throw new Exception("Expected CLASSVERSION missing");
            }
            s   = subNode.InnerText;
            version = System.Convert.ToUInt32( s );
        
            // Versions 0 and 1 load; a stored 2 throws before any value is changed.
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
                    case "ID":
                        s = subnode.InnerText;
                        // Empty or non-numeric text throws FormatException here, whereas
                        // MetaAttributes skips an empty category ID.
                        _ID= System.Convert.ToInt32( s );
                        break;

                    case "Name":
                        s = subnode.InnerText;
                        _Name=s;
                        break;

                    case "Datatype":
                        s = subnode.InnerText;
                        _Datatype= System.Convert.ToInt32( s );
                        break;

                    // Unknown elements and CLASSVERSION are ignored. Values with no element keep
                    // their current contents.
                    default:
                        break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return( true );
        }

        //
        // InitWithECM, ValidateECM
        //
    
        internal void InitWithECM(ECM oECM)
        {
            ECMAPILog.LogEntry();
            m_ecm = oECM;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Returns quietly when an ECM is attached; otherwise it raises the ECMNotSet error through
        /// ECMException.DoThrow.
        /// </summary>
        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            if(this.ECMInstance == null)
            {
                // ECMResource.GetInfo fills the numeric code and the detail text for ECMNotSet,
                // which are then wrapped in an ECMException.
                int ECMError=0;
                string ErrorDetails="";
                ECMResource.GetInfo(ECMErrorCode.ECMNotSet,ref ECMError,ref ErrorDetails);
                ECMException.DoThrow(new ECMException(ECMError,ErrorDetails));
            }
            ECMAPILog.LogExit();
        }
    }
}
