/*
 * Represents one name/value configuration entry with a source type, exposed to COM and convertible
 * to and from XML. The public setters and the token-checked CustomSet methods write the same
 * fields; CustomSet uses the internal underscore setters only after ECM.IsFriend accepts the
 * token. Copy builds a new instance and fills it through CopyFrom, which copies every field, the
 * ECM reference included. SaveToDOM writes a LocalConfiguration element holding CLASSVERSION,
 * Name, Value and SourceType as an integer. LoadFromDOM reads these back and ignores elements it
 * does not know.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Summary description for LocalConfiguration.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("Agilent.ECMAPI.LocalConfiguration")]
    [GuidAttribute("A7290D2F-2E7C-4312-83EC-C2B3D7B56F1C")]
    public class LocalConfiguration : ILocalConfiguration, ILocalConfiguration_api
    {
        //
        // CLASS VERSION 1.0.0
        //
        internal const UInt32   CLASSVERSION    = 1;


        /// <summary>
        /// Engine reference. It is null after the parameterless constructor, and Copy and CopyFrom
        /// share it rather than cloning it.
        /// </summary>
        private     ECM                         m_ecm = null;
        
        private     string                      m_name;
        private     string                      m_value;
        /// <summary>
        /// Starts as Text. LoadFromDOM keeps the current value when the stored SourceType cannot be
        /// parsed.
        /// </summary>
        private     enumLocalConfigurationType  m_sourceType = enumLocalConfigurationType.Text;

        ///
        /// Implement object property: ECMInstance
        ///
        public ECM ECMInstance
        {
            set { m_ecm = value; }
            get { return m_ecm; }
        }

        ///
        /// Implement object property: Name
        ///
        public string Name
        {
            set { m_name = value; }
            get { return(m_name); }
        }

        ///
        /// Implement object property: Value
        ///
        public string Value
        {
            set { m_value = value; }
            get { return m_value; }
        }

        ///
        /// Implement object property: SourceType
        ///
        public enumLocalConfigurationType SourceType
        {
            set { m_sourceType = value; }
            get { return m_sourceType; }
        }

        internal string _Name
        {
            set { m_name = value; }
        }

        internal string _Value
        {
            set { m_value = value; }
        }

        internal enumLocalConfigurationType _SourceType
        {
            set { m_sourceType = value; }
        }

        /// <summary>
        /// Returns false and leaves Name unchanged when ECM.IsFriend rejects the token.
        /// CustomSet_Value and CustomSet_SourceType follow the same rule for their fields.
        /// </summary>
        public    bool CustomSet_Name(string token, string value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            this._Name=value;
            return true;
        }
    
        public    bool CustomSet_Value(string token, string value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            this._Value=value;
            return true;
        }
    
        public    bool CustomSet_SourceType(string token, enumLocalConfigurationType value)
        {
            if(!ECM.IsFriend(token))
            {
                return false;
            }
            this._SourceType=value;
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
        // implement object property: Name
        public string ixName
        {
            set  { Name = value; }
            get { return (Name); }
        }

        //
        // Generated LTWrapper forwarding function
        // implement object property: Value
        public string ixValue
        {
            set  { Value = value; }
            get { return ( Value); }
        }

        //
        // Generated LTWrapper forwarding function
        // implement object property: SourceType
        public enumLocalConfigurationType ixSourceType
        {
            set  { SourceType = value; }
            get { return ( SourceType); }
        }

        //
        // Generated LTWrapper forwarding function
        // implements ILocalConfiguration  Copy()
        public ILocalConfiguration ixCopy()
        {
            return Copy();
        }
        
        //
        // Generated LTWrapper forwarding function
        // implements void  CopyFrom(ILocalConfiguration oLocalConfiguration)
        public void ixCopyFrom(ILocalConfiguration oLocalConfiguration)
        {
            // The cast throws InvalidCastException for an ILocalConfiguration that is not a
            // LocalConfiguration.
            this.CopyFrom((LocalConfiguration)oLocalConfiguration);
        }
        
        //
        // constructor/destructor
        //
        public LocalConfiguration()
        {
            ECMAPILog.LogEntry();
            m_ecm = null;
            
            ECMAPILog.LogExit();            
        }

        public LocalConfiguration(ECM oECM)
        {
            ECMAPILog.LogEntry();
            m_ecm=oECM;
            
            ECMAPILog.LogExit();            
        }

        //
        // SaveToXML, LoadFromXML
        //

	    public    string SaveToXML()
        {
            ECMAPILog.LogEntry();
            // A new document is created on each call, so the string holds only this entry, rooted
            // at LocalConfiguration.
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
            // Only a root named LocalConfiguration is loaded; any other root is ignored without
            // error, and the fields stay as they were.
            node = xmlDOM.SelectSingleNode("LocalConfiguration");
            if(node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        //
        // Copy(), CopyFrom()
        //
        public    LocalConfiguration Copy()
        {
            // The new object starts without an ECM, but CopyFrom then overwrites m_ecm with this
            // instance's reference.
            LocalConfiguration  oLocalConfiguration = new LocalConfiguration();
            oLocalConfiguration.CopyFrom(this);
            return( oLocalConfiguration );
        }
        
        public    void        CopyFrom(LocalConfiguration localConfiguration)
        {
            // Field references are copied, so both objects point at the same ECM. A null argument
            // throws NullReferenceException here, before any field changes.
            m_ecm = localConfiguration.m_ecm;
            m_name = localConfiguration.m_name;
            m_value = localConfiguration.m_value;
            m_sourceType = localConfiguration.m_sourceType;

        }
        
        //
        // SaveToDOM, LoadFromDOM
        //

        internal    bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            XmlNode   node;
            node=doc.CreateNode(XmlNodeType.Element, "LocalConfiguration", "");
            // With no parent the element becomes the document root, as SaveToXML needs; otherwise
            // it nests under a LocalConfigurations element or another parent.
            if(parentNode==null)
                doc.AppendChild(node);
            else
                parentNode.AppendChild(node);

            CMiscUtil.AddChildElement( doc, node, "CLASSVERSION", CLASSVERSION.ToString() );
            CMiscUtil.AddChildElement( doc, node, "Name", Name );
            CMiscUtil.AddChildElement( doc, node, "Value", Value );
            // SourceType is stored as its integer value, not its name, so renaming enum members
            // leaves the XML unchanged but renumbering them changes its meaning.
            CMiscUtil.AddChildElement( doc, node, "SourceType", ((int)SourceType).ToString() );

            ECMAPILog.LogExit();
            return( true );
        }

        internal    bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();

            UInt32  version = 0;
            string s;

            // CLASSVERSION must be a direct child. Empty text throws FormatException and negative
            // text throws OverflowException from Convert.ToUInt32.
            XmlNode subNode = node.SelectSingleNode( "CLASSVERSION" );
            if(subNode == null)
            {
                throw new Exception("Expected CLASSVERSION missing");
            }
            s   = subNode.InnerText;
            version = System.Convert.ToUInt32( s );

            // Stored versions 0 and 1 load; 2 or higher throws before any field is read.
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
                    // Name and Value go through the public setters; an empty element yields an
                    // empty string.
                    case "Name":
                        s = subnode.InnerText;
                        Name = s;
                        break;

                    case "Value":
                        s = subnode.InnerText;
                        Value = s;
                        break;

                    case "SourceType":
                        s = subnode.InnerText;
                        // Unparsable text such as abc is swallowed, and SourceType keeps its prior
                        // value, which is Text for a new object. A number with no matching enum
                        // member is cast without a check, so 7 is stored as 7.
                        try
                        {
                            SourceType =  (enumLocalConfigurationType) System.Convert.ToInt32( s );
                        }
                        catch
                        {
                        }
                        break;

                    // CLASSVERSION and unknown elements are ignored here. Fields with no element
                    // in the XML keep their current values.
                    default:
                        break;
                    }
                }
            }

            ECMAPILog.LogExit();
            return( true );
        }
    }
}
