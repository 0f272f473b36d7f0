/*
 * Holds one user's login session as string fields and moves it between three forms. The first is
 * the LoginInfo XML read by SetLoginInfo or SetLoginInfoEx. The second is the class's own
 * CLoginInfo XML, written by SaveToXML/SaveToDOM and read back by LoadFromXML/LoadFromDOM. The
 * third is derived output: a cookie string and a server URL. Parsing overwrites only fields whose
 * element is present, so earlier values survive a partial document. The server URL is cached in
 * its own field once built; that cache is saved and loaded with the XML, and the field setters
 * never touch it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;


namespace Agilent.ECMAPI
{
	/// <summary>
	/// losely mirrors COM CLogin
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class CLoginInfo
	{
		/// <summary>
		/// Written into saved XML; LoadFromDOM throws for data whose version is higher than this
		/// and accepts equal or lower versions.
		/// </summary>
		internal const uint CLASSVERSION = 1;
		private string				m_strLastLoggedIn;
		private string				m_strDomainID;
		private string				m_strDomainName;
		private string				m_strServerName;
		private string				m_strUserID;
		private string				m_strUserName;
		private string				m_strPassword;
		private string				m_strAccountName;
		/// <summary>
		/// SSL flag kept as text; GetServerURL treats "yes" or "1" in any case as SSL and anything
		/// else as plain HTTP.
		/// </summary>
		private string				m_strIsSSL;
		/// <summary>
		/// Port kept as text; empty means no port is added to the URL or the cookie.
		/// </summary>
		private string				m_strPort;
		/// <summary>
		/// Filled from the LicenseID element of login component XML, but saved and loaded under the
		/// element name LoginID in this class's own XML.
		/// </summary>
		private string				m_strLoginID;
		/// <summary>
		/// Login type code, "U" until a LoginType element overrides it; nothing here interprets its
		/// value.
		/// </summary>
		private string				m_strLoginType;
		/// <summary>
		/// Last XML given to SetLoginInfo or SetLoginInfoEx, stored even when parsing that XML
		/// fails.
		/// </summary>
		private string				m_strOrigLoginInfo;
		/// <summary>
		/// Cache behind GetServerURL, where empty means not yet built; SetServerURL and LoadFromDOM
		/// also set it directly.
		/// </summary>
		private	string				m_serverURL = "";

		/// <summary>
		/// Every field starts as empty text rather than null, so the Length checks in GetAsCookie
		/// and GetServerURL work before any XML is loaded.
		/// </summary>
		public CLoginInfo()
		{
			m_strLastLoggedIn = "";
			m_strDomainID = "";
			m_strDomainName = "";
			m_strServerName = "";
			m_strUserID = "";
			m_strUserName = "";
			m_strPassword = "";
			m_strAccountName = "";
			m_strOrigLoginInfo = "";
			m_strIsSSL = "";
			m_strPort = "";
			m_strLoginID = "";
            m_strLoginType = "U";
		}
		/// <summary>
		/// Copies each login field from oFrom except the cached server URL, which this object keeps
		/// as it was; oFrom must not be null.
		/// </summary>
		public void CopyFrom( CLoginInfo oFrom )
		{
			m_strLastLoggedIn = oFrom.m_strLastLoggedIn;
			m_strDomainID = oFrom.m_strDomainID;
			m_strDomainName = oFrom.m_strDomainName;
			m_strServerName = oFrom.m_strServerName;
			m_strUserID = oFrom.m_strUserID;
			m_strUserName = oFrom.m_strUserName;
			m_strPassword = oFrom.m_strPassword;
			m_strAccountName = oFrom.m_strAccountName;
			m_strIsSSL = oFrom.m_strIsSSL;
			m_strPort = oFrom.m_strPort;
			m_strLoginID = oFrom.m_strLoginID;
			m_strOrigLoginInfo = oFrom.m_strOrigLoginInfo;
			m_strLoginType = oFrom.m_strLoginType;
		}
		//---------------------------------------------------------------
		//					Attribute Get/Sets
		//---------------------------------------------------------------
		public string GetLastLoggedIn()
		{
			// These accessors read and write fields with no checks, so a null port or SSL flag
			// passed to a setter makes GetAsCookie and GetServerURL throw.
			return			m_strLastLoggedIn;
		}
		public void SetLastLoggedIn(string val)
		{
			m_strLastLoggedIn = val;
		}
		public string GetDomainID()
		{
			return			m_strDomainID;
		}
		public void SetDomainID(string val)
		{
			m_strDomainID = val;
		}
		public string GetDomainName()
		{
			return			m_strDomainName;
		}
		public void SetDomainName(string val)
		{
			m_strDomainName = val;
		}
		public string GetServerName()
		{
			return			m_strServerName;
		}
		public void SetServerName(string val)
		{
			m_strServerName = val;
		}
		public string GetUserID()
		{
			return			m_strUserID;
		}
		public void SetUserID(string val)
		{
			m_strUserID = val;
		}
		public string GetUserName()
		{
			return			m_strUserName;
		}
		public void SetUserName(string val)
		{
			m_strUserName = val;
		}
		public string GetPassword()
		{
			return			m_strPassword;
		}
		public void SetPassword(string val)
		{
			m_strPassword = val;
		}
		public string GetAccountName()
		{
			return			m_strAccountName;
		}
		public void SetAccountName(string val)
		{
			m_strAccountName = val;
		}
		public string GetIsSSL()
		{
			return			m_strIsSSL;
		}
		public void SetIsSSL(string val)
		{
			m_strIsSSL = val;
		}
		public string GetPort()
		{
			return			m_strPort;
		}
		public void SetPort(string val)
		{
			m_strPort = val;
		}
		public string GetLoginID()
		{
			return			m_strLoginID;
		}
		public void SetLoginID(string val)
		{
			m_strLoginID = val;
		}
		public string GetLoginType()
		{
			return			m_strLoginType;
		}
		public void SetLoginType(string val)
		{
			m_strLoginType = val;
		}
		public string GetOrigLoginXML()
		{
			return			m_strOrigLoginInfo;
		}
		public void SetOrigLoginXML(string val)
		{
			m_strOrigLoginInfo = val;
		}
		//---------------------------------------------------------------
		//					END Attribute Get/Sets
		//---------------------------------------------------------------
		public bool SetLoginInfo(string sXML)
		{
			// Stored before parsing, so GetOrigLoginXML returns this input even when the call
			// returns false.
			m_strOrigLoginInfo = sXML;

			bool b = false;
			try 
			{
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, DTDs or external entities named in the text are not fetched
				// while loading.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(sXML);
				// Searches the whole document, so LoginInfo need not be the root; only the first
				// match is read.
				XmlNodeList loginNodes = xmlDoc.GetElementsByTagName("LoginInfo");
				if(loginNodes.Count > 0)
				{
					XmlNode infoNode = loginNodes.Item(0);
					if(infoNode.HasChildNodes)
					{
						XmlNode childNode;

						string str;

						// Each lookup below matches a direct child by name; a missing element
						// leaves the field's current value, while an empty element clears it.
						childNode = infoNode.SelectSingleNode("LastLoggedIn");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strLastLoggedIn = str;
						}

						childNode = infoNode.SelectSingleNode("DomainID");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strDomainID = str;
						}

						childNode = infoNode.SelectSingleNode("DomainName");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strDomainName = str;
						}

						childNode = infoNode.SelectSingleNode("ServerName");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strServerName = str;
						}

						childNode = infoNode.SelectSingleNode("UserID");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strUserID = str;
						}

						childNode = infoNode.SelectSingleNode("UserName");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strUserName = str;
						}

						childNode = infoNode.SelectSingleNode("Password");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strPassword = str;
						}

						childNode = infoNode.SelectSingleNode("AccountName");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strAccountName = str;
						}

                        childNode = infoNode.SelectSingleNode("LicenseID");
                        if (childNode != null) {
                            str = childNode.InnerText;
                            m_strLoginID = str;
                        }

						childNode = infoNode.SelectSingleNode("IsSSL");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strIsSSL = str;
						}

						childNode = infoNode.SelectSingleNode("Port");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strPort = str;
						}

						childNode = infoNode.SelectSingleNode("LoginType");
						if (childNode != null) {
							str = childNode.InnerText;
							m_strLoginType = str;
						}

						// Reached only when a LoginInfo element with children exists; malformed
						// XML falls into the empty catch and returns false with no detail.
						b = true;
					}
				}
			}
			catch
			{
			}
 
			return b;
		}
		/// <summary>
		/// Joins server, domain and user IDs with ? separators, then adds the port and, only when a
		/// port is present, the SSL flag. Example: server "srv", domain "D1", user "U7", port
		/// "8080" and SSL "1" give SERVERNAME?srv?DOMAINID?D1?USERID?U7?PORT?8080?ISSSL?1.
		/// </summary>
		public string GetAsCookie()
		{
			string s = "SERVERNAME?"+ m_strServerName;
			s = s + "?DOMAINID?" + m_strDomainID;
			s = s + "?USERID?" + m_strUserID;

			if (m_strPort.Length > 0)
			{
				s= s + "?PORT?" + m_strPort;
				if (m_strIsSSL.Length > 0)
				{
					s = s + "?ISSSL?" + m_strIsSSL;
				}										 
			}
			return s;
		}

        /// <summary>
        /// Parses like SetLoginInfo, but first clears the error outputs and reports any exception
        /// as GeneralException with its message. XML that parses but has no LoginInfo element with
        /// children returns false while iErrCode stays 0, so callers must test the return value.
        /// </summary>
        public bool SetLoginInfoEx(string sXML, ref int iErrCode, ref string sErrMsg)
        {
            bool b = false;
            iErrCode = 0;
            sErrMsg = "";
            m_strOrigLoginInfo = sXML;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(sXML);
                XmlNodeList loginNodes = xmlDoc.GetElementsByTagName("LoginInfo");
                if (loginNodes.Count > 0)
                {
                    XmlNode infoNode = loginNodes.Item(0);
                    if (infoNode.HasChildNodes)
                    {
                        XmlNode childNode;

                        string str;

                        childNode = infoNode.SelectSingleNode("LastLoggedIn");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strLastLoggedIn = str;
                        }

                        childNode = infoNode.SelectSingleNode("DomainID");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strDomainID = str;
                        }

                        childNode = infoNode.SelectSingleNode("DomainName");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strDomainName = str;
                        }

                        childNode = infoNode.SelectSingleNode("ServerName");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strServerName = str;
                        }

                        childNode = infoNode.SelectSingleNode("UserID");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strUserID = str;
                        }

                        childNode = infoNode.SelectSingleNode("UserName");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strUserName = str;
                        }

                        childNode = infoNode.SelectSingleNode("Password");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strPassword = str;
                        }

                        childNode = infoNode.SelectSingleNode("AccountName");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strAccountName = str;
                        }

                        childNode = infoNode.SelectSingleNode("LicenseID");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strLoginID = str;
                        }

                        childNode = infoNode.SelectSingleNode("IsSSL");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strIsSSL = str;
                        }

                        childNode = infoNode.SelectSingleNode("Port");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strPort = str;
                        }

                        childNode = infoNode.SelectSingleNode("LoginType");
                        if (childNode != null)
                        {
                            str = childNode.InnerText;
                            m_strLoginType = str;
                        }

                        b = true;
                    }
                }
            }
            catch (Exception ex)
            {
                iErrCode = (int)ECMErrorCode.GeneralException;
                sErrMsg = ex.Message;
            }

            return b;
        }


		public string GetServerURL()
		{
			if (m_serverURL.Length > 0)
          {
            return m_serverURL;
          }
			string url = "";
			if (m_strServerName.Length == 0)
			{
				// An empty server name yields an empty URL and caches nothing, so a later call can
				// still build one.
				return url;
			}
			string svr = m_strServerName.ToLower();
			if (svr.StartsWith("http://") || svr.StartsWith("https://") )
			{
				return m_strServerName;
			}
			if (
				m_strIsSSL.ToLower() == "yes"
				||
				m_strIsSSL.ToLower() == "1"
				)
			{
				url = "https://";
			}
			else
			{
				url = "http://";
			}
			url += m_strServerName;
			if (m_strPort.Length > 0)
			{
				url = url + ":" + m_strPort;
			}
         m_serverURL = url;
       return url;
		}

    /// <summary>
    /// Replaces the cached URL outright; an empty value makes the next GetServerURL rebuild it from
    /// the fields.
    /// </summary>
    public void SetServerURL( string value )
    {
          m_serverURL = value;
    }

    /// <summary>
    /// Writes this object as the root CLoginInfo element of a new document and returns that markup,
    /// which LoadFromXML accepts.
    /// </summary>
    public String SaveToXML()
    {
      ECMAPILog.LogEntry();

      XmlDocument doc = new XmlDocument();
      this.SaveToDOM (doc, null);

      ECMAPILog.LogExit();
      return doc.InnerXml;
     }

    /// <summary>
    /// Expects CLoginInfo as the document root. Any other root loads nothing and raises no error,
    /// while malformed XML or a bad CLASSVERSION throws.
    /// </summary>
    public void LoadFromXML( String data )
    {
      ECMAPILog.LogEntry();

      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      doc.LoadXml( data );

      XmlNode node = doc.SelectSingleNode( "CLoginInfo" );
      if (node != null)
      {
         this.LoadFromDOM( node );
      }
      ECMAPILog.LogExit();
    }

		/// <summary>
		/// Appends a CLoginInfo element holding CLASSVERSION and every field, under parentNode or
		/// as the document root when parentNode is null. The root case needs a document that has no
		/// element yet. Always returns true.
		/// </summary>
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
			ECMAPILog.LogEntry();

			XmlNode objNode = doc.CreateNode(XmlNodeType.Element, "CLoginInfo", "");
			if (parentNode == null)
				doc.AppendChild(objNode);	// root document
			else
				parentNode.AppendChild(objNode);
			// now fill with our attributes

			CMiscUtil.AddChildElement(doc, objNode,"CLASSVERSION",CLASSVERSION.ToString());
			CMiscUtil.AddChildElement(doc, objNode,"LastLoggedIn",m_strLastLoggedIn);
			CMiscUtil.AddChildElement(doc, objNode,"DomainID",m_strDomainID);
			CMiscUtil.AddChildElement(doc, objNode,"DomainName",m_strDomainName);
			CMiscUtil.AddChildElement(doc, objNode,"ServerName",m_strServerName);
			CMiscUtil.AddChildElement(doc, objNode,"UserID",m_strUserID);
			CMiscUtil.AddChildElement(doc, objNode,"UserName",m_strUserName);
			CMiscUtil.AddChildElement(doc, objNode,"Password",m_strPassword);
			CMiscUtil.AddChildElement(doc, objNode,"AccountName",m_strAccountName);
			CMiscUtil.AddChildElement(doc, objNode,"IsSSL",m_strIsSSL);
			CMiscUtil.AddChildElement(doc, objNode,"Port",m_strPort);
			CMiscUtil.AddChildElement(doc, objNode,"LoginID",m_strLoginID);
			CMiscUtil.AddChildElement(doc, objNode,"LoginType",m_strLoginType);
			CMiscUtil.AddChildElement(doc, objNode,"OrigLoginXML",m_strOrigLoginInfo);
			CMiscUtil.AddChildElement(doc, objNode,"ServerURL",m_serverURL);

			ECMAPILog.LogExit();
			return true;
		}

		/// <summary>
		/// Checks CLASSVERSION first: it throws when that element is missing, non-numeric or
		/// negative, or higher than CLASSVERSION. It then walks the direct children by name,
		/// skipping unknown names including CLASSVERSION, and fields without an element keep their
		/// current values.
		/// </summary>
		internal bool LoadFromDOM(XmlNode node)
		{
			ECMAPILog.LogEntry();

			uint dwVersion = 0;
			string sVal;

			XmlNode childNode = node.SelectSingleNode("CLASSVERSION");
			if (childNode == null)
				throw new Exception("Expected CLASSVERSION missing");
			sVal = childNode.InnerText;
			dwVersion = Convert.ToUInt32(sVal);
			if (dwVersion > CLASSVERSION)
				throw new Exception("Attempted to load unsupported version");

			// Get child nodes if any
			if (node.HasChildNodes)
			{
				XmlNodeList childList = node.ChildNodes;

				int cnt = childList.Count;
				for (int count = 0; count < cnt; count++)
				{
					// Read the node's data
					XmlNode child = childList.Item(count);
					string childName = child.Name;

					switch (childName)
					{
						case "LastLoggedIn":
							sVal = child.InnerText;
							m_strLastLoggedIn = sVal;
							break;
						case "DomainID":
							sVal = child.InnerText;
							m_strDomainID = sVal;
							break;
						case "DomainName":
							sVal = child.InnerText;
							m_strDomainName = sVal;
							break;
						case "ServerName":
							sVal = child.InnerText;
							m_strServerName = sVal;
							break;
						case "UserID":
							sVal = child.InnerText;
							m_strUserID = sVal;
							break;
						case "UserName":
							sVal = child.InnerText;
							m_strUserName = sVal;
							break;
						case "Password":
							sVal = child.InnerText;
							m_strPassword = sVal;
							break;
						case "AccountName":
							sVal = child.InnerText;
							m_strAccountName = sVal;
							break;
						case "IsSSL":
							sVal = child.InnerText;
							m_strIsSSL = sVal;
							break;
						case "Port":
							sVal = child.InnerText;
							m_strPort = sVal;
							break;
						// Reads the name SaveToDOM writes, not the LicenseID name used in login
						// component XML.
						case "LoginID":
							sVal = child.InnerText;
							m_strLoginID = sVal;
							break;
						case "LoginType":
							sVal = child.InnerText;
							m_strLoginType = sVal;
							break;
						case "OrigLoginXML":
							sVal = child.InnerText;
							m_strOrigLoginInfo = sVal;
							break;
						// Restores the cached URL, so a loaded object returns the saved URL even
						// if its fields would now build a different one.
						case "ServerURL":
							sVal = child.InnerText;
							m_serverURL = sVal;
							break;
						default:
							break;
					}
				}
			}

			ECMAPILog.LogExit();
			return true;
		}
	}
}
