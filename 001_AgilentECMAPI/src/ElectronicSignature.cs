/*
 * Holds the details of one electronic signature (date, user, title, location and reason) and
 * round-trips them through XML. SaveToXML and LoadFromXML wrap SaveToDOM and LoadFromDOM, which
 * write and read an ElectronicSignature element versioned by CLASSVERSION. Loading sets values
 * through the underscore setters, while outside callers use the CustomSet methods, which apply a
 * change only when ECM.IsFriend accepts the token. Title is held in memory only; the XML methods
 * neither write nor read it.
 */
using System;
using System.Xml;

namespace Agilent.ECMAPI
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.ElectronicSignature")]
	[System.Runtime.InteropServices.Guid("CBF113F5-F3F3-43c7-B5B2-E1504D6DD224")]
	public class ElectronicSignature : IElectronicSignature, IElectronicSignature_api
	{
		/// <summary>
		/// Written as the CLASSVERSION element; LoadFromDOM accepts version numbers up to this
		/// value and throws above it.
		/// </summary>
		internal const uint CLASSVERSION		= 1;

		ECM m_ecm;
		string m_signatureDate;
		string m_user;
		string m_title;
		string m_location;
		string m_reason;

        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public string SignatureDate { get { return m_signatureDate; } }
        public string User { get { return m_user; } }
        public string Location { get { return m_location; } }
        public string Reason { get { return m_reason; } }
        /// <summary>
        /// Internal write-only setters used by LoadFromDOM; no check is made on the values.
        /// </summary>
        internal string _SignatureDate { set { m_signatureDate = value; } }
        internal string _User { set { m_user = value; } }
        internal string _Location { set { m_location = value; } }
        internal string _Reason { set { m_reason = value; } }
        //-----------------------------------------------
        
        
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public bool CustomSet_SignatureDate(string token, string value)
		{ 
            // Each CustomSet method changes its field only when ECM.IsFriend accepts the token,
            // and otherwise returns false with the field unchanged.
            if (!ECM.IsFriend(token))
				return false;
			m_signatureDate = value;
			return true; 
		}
		//-----------------------------------------------


        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public bool CustomSet_User(string token, string value)
		{ 
            if (!ECM.IsFriend(token))
				return false;
			m_user = value;
			return true; 
		}
		//-----------------------------------------------


        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public bool CustomSet_Location(string token, string value)
		{ 
            if (!ECM.IsFriend(token))
				return false;
			m_location = value;
			return true; 
		}
		//-----------------------------------------------


        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public bool CustomSet_Reason(string token, string value)
		{ 
            if (!ECM.IsFriend(token))
				return false;
			m_reason = value;
			return true; 
		}
		//-----------------------------------------------


        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public bool CustomSet_Title(string token, string value)
		{ 
            if (!ECM.IsFriend(token))
				return false;
			// Goes through the internal Title property rather than the field; the effect is the
			// same.
			Title = value;
			return true; 
		}
		//-----------------------------------------------

        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        internal string Title
		{
			get { return m_title; }
			set { m_title = value; }
		}
		//-----------------------------------------------

        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public ElectronicSignature()
		{
            ECMAPILog.LogEntry();
			// No ECM object here; every string starts empty rather than null, so a new object has
			// no null fields.
			m_ecm = null;
			m_signatureDate	= "";
			m_user			= "";
			m_title			= "";
			m_location		= "";
			m_reason		= "";

            ECMAPILog.LogExit();
        }
        //-----------------------------------------------
		
		
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public ElectronicSignature(ECM ecm)
		{
            ECMAPILog.LogEntry();
            m_ecm = ecm;
			m_signatureDate	= "";
			m_user			= "";
			m_title			= "";
			m_location		= "";
			m_reason		= "";
            ECMAPILog.LogExit();
        }
        //-----------------------------------------------


        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public string SaveToXML()
		{
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// A null parent makes the signature element the root of the fresh document.
			this.SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            // The document holds only that element and no declaration, so InnerXml is just the
            // element's markup.
            return doc.InnerXml;
		}
		//-----------------------------------------------
		
		
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        public void LoadFromXML(string data)
		{
            ECMAPILog.LogEntry();
            XmlDocument doc = new System.Xml.XmlDocument();
			// With XmlResolver null, external DTDs and entities in data are not fetched.
			doc.XmlResolver = null;
			// Malformed data throws XmlException here, and the fields stay as they were.
			doc.LoadXml(data);
			// The root element must be ElectronicSignature; any other root returns without changes
			// and without an error.
			XmlNode nodeElectronicSignature = doc.SelectSingleNode("ElectronicSignature");
			if (nodeElectronicSignature == null)
			{
                ECMAPILog.LogExit();
				return;
			}
			LoadFromDOM(nodeElectronicSignature);
            ECMAPILog.LogExit();
		}
		//-----------------------------------------------

        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        internal bool SaveToDOM(System.Xml.XmlDocument doc, XmlNode parentNode)
		{
            ECMAPILog.LogEntry();
            // Create our top-level node.
			XmlNode nodeElectronicSignature = doc.CreateNode(XmlNodeType.Element, "ElectronicSignature", "");
			// The node is either appended under the parent, or becomes the
			// root of the document...
			if (parentNode == null)
			{
				// XmlDocument allows a single root element, so with a null parent the document
				// must still be empty or AppendChild throws.
				doc.AppendChild(nodeElectronicSignature);
			}
			else
			{
				parentNode.AppendChild(nodeElectronicSignature);
			}
			
			// Add the info we want
			CMiscUtil.AddChildElement(doc, nodeElectronicSignature, "CLASSVERSION", CLASSVERSION.ToString());
			// The version goes first, followed by four fields; LoadFromDOM finds each element by
			// name, so their order does not matter to it.
			CMiscUtil.AddChildElement(doc, nodeElectronicSignature, "SignatureDate", SignatureDate);
			CMiscUtil.AddChildElement(doc, nodeElectronicSignature, "User", User);
			CMiscUtil.AddChildElement(doc, nodeElectronicSignature, "Location", Location);
			CMiscUtil.AddChildElement(doc, nodeElectronicSignature, "Reason", Reason);
			ECMAPILog.LogExit();
			return true;
		}
		//-----------------------------------------------

        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        //-----------------------------------------------
        internal bool LoadFromDOM(XmlNode node)
		{
            ECMAPILog.LogEntry();
            uint iVersion = 0;
			string sTemp;
			// SelectSingleNode takes the first CLASSVERSION child; a missing one throws before any
			// field is changed.
			XmlNode childNode = node.SelectSingleNode("CLASSVERSION");
			// We must have a version number
			if (childNode == null)
			{
				throw new System.Exception("Expected CLASSVERSION missing");
			}
			sTemp = childNode.InnerText;
			// Non-numeric or negative text makes ToUInt32 throw (FormatException or
			// OverflowException), also before any field changes.
			iVersion = System.Convert.ToUInt32(sTemp);
			// Versions 0 and 1 are accepted; 2 or more throws.
			if (iVersion > CLASSVERSION)
			{
				throw new System.Exception("Attempted to load unsupported version");
			}
			// Loop through and get our "stuff"
			if (node.HasChildNodes)
			{
				XmlNodeList nodeListChildren = node.ChildNodes;
				// Every child is matched by name: unknown names, including CLASSVERSION itself,
				// are skipped, a missing element leaves its field unchanged, and a repeated name
				// keeps the last value.
				for(int i=0;i<nodeListChildren.Count;i++)
				{
					XmlNode childNode2 = nodeListChildren[i];
					string sNodeName = childNode2.Name;
					switch (sNodeName)
					{
						case "SignatureDate":
						{
							sTemp = childNode2.InnerText;
							_SignatureDate	= sTemp;
						}
							break;
						case "User":
						{
							sTemp = childNode2.InnerText;
							_User = sTemp;
						}
							break;
						case "Location":
						{
							sTemp = childNode2.InnerText;
							_Location = sTemp;
						}
							break;
						case "Reason":
						{
							sTemp = childNode2.InnerText;
							_Reason = sTemp;
						}
							break;
					}
				}
			}

			ECMAPILog.LogExit();
			return true;
		}
        //-----------------------------------------------
	}
}
