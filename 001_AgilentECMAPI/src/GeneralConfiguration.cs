/*
 * Holds the configuration values for one connection to an ECM server and moves them between
 * objects and XML. Public properties read and write the values. The underscore-prefixed internal
 * setters and the token-checked CustomSet_ methods let other ECMAPI assemblies set them too,
 * including IsActivityLogEnabled, which has no public setter. Copy and CopyFrom duplicate every
 * field, the ECM reference included. SaveToXML and LoadFromXML wrap SaveToDOM and LoadFromDOM,
 * which write and read one element per value under a GeneralConfiguration node that carries a
 * CLASSVERSION element.
 */
using System;
using System.Xml;

using System.Runtime.InteropServices;


namespace Agilent.ECMAPI
{
	/// <summary>
	/// The fixed Guid and ProgId let COM clients create this class, and ClassInterfaceType.None
	/// exposes it to them only through the interfaces it implements, so a member COM callers need
	/// must appear on one of those interfaces.
	/// </summary>
	[Guid("65C4C430-1E90-42cd-9673-514EF4211FB4")]
	[ProgId("Agilent.ECMAPI.GeneralConfiguration")]
	[ClassInterface(ClassInterfaceType.None)]
	
	/// <summary>
	/// A GeneralConfiguration object holds the configuration values for a connection to an ECM server.
	/// </summary>
	public class GeneralConfiguration : IGeneralConfiguration, IGeneralConfiguration_api
	{
		/// <summary>
		/// Written into every saved XML and checked on load. LoadFromDOM rejects data whose
		/// CLASSVERSION is greater than this, so raising it makes code holding the old value refuse
		/// the new format, while this code still reads version 1 or lower.
		/// </summary>
		internal const uint CLASSVERSION = 1;
		/// <summary>
		/// Until set, the strings are null and the numbers and booleans are 0 and false. Neither
		/// constructor fills them, so they come from the setters, CopyFrom or LoadFromDOM.
		/// </summary>
		private string m_domainID;
		private string m_userID;
		private int m_autoLogoutMinutes;
		private bool m_requireReason;
		private string m_sysAdminEmail;
		private string m_archiveAdminEmail;
		private int m_minPasswordLength;
		private int m_maxLoginAttempts;
		private bool m_isActivityLogEnabled;
		private string m_serverName;
		private string m_applicationName;
		private string m_FTClusterName;
		private string m_FTProtocol;

		/// <summary>
		/// SaveToDOM does not write this and LoadFromDOM does not read it, so after LoadFromXML it
		/// keeps whatever reference the object already had. Copy shares the same ECM object rather
		/// than creating one.
		/// </summary>
		internal ECM m_ecm = null;

		/// <summary>
		/// Leaves m_ecm null. Copy uses this constructor and then overwrites every field, the ECM
		/// reference included.
		/// </summary>
		public GeneralConfiguration()
		{
			ECMAPILog.LogEntry();
			ECMAPILog.LogExit();
		}

		public GeneralConfiguration(ECM oECM)
		{
			ECMAPILog.LogEntry();
			m_ecm = oECM;
			ECMAPILog.LogExit();
		}

		public ECM ECMInstance
		{
			get { return m_ecm; }
			set { m_ecm = value; }
		}

		public string DomainID
		{
			get { return m_domainID; }
			set { m_domainID = value; }
		}

		public string UserID
		{
			get { return m_userID; }
			set { m_userID = value; }
		}

		public int AutoLogoutMinutes
		{
			get { return m_autoLogoutMinutes; }
			set { m_autoLogoutMinutes = value; }
		}

		public bool RequireReason
		{
			get { return m_requireReason; }
			set { m_requireReason = value; }
		}

		public string SysAdminEmail
		{
			get { return m_sysAdminEmail; }
			set { m_sysAdminEmail = value; }
		}

		public string ArchiveAdminEmail
		{
			get { return m_archiveAdminEmail; }
			set { m_archiveAdminEmail = value; }
		}

		public int MinPasswordLength
		{
			get { return m_minPasswordLength; }
			set { m_minPasswordLength = value; }
		}

		public int MaxLoginAttempts
		{
			get { return m_maxLoginAttempts; }
			set { m_maxLoginAttempts = value; }
		}

		/// <summary>
		/// Read-only in public. The value changes only through _IsActivityLogEnabled,
		/// CustomSet_IsActivityLogEnabled, CopyFrom or LoadFromDOM.
		/// </summary>
		public bool IsActivityLogEnabled
		{
			get { return m_isActivityLogEnabled; }
		}

		public string ServerName
		{
			get { return m_serverName; }
			set { m_serverName = value; }
		}

		public string ApplicationName
		{
			get { return m_applicationName; }
			set { m_applicationName = value; }
		}

		public string FTClusterName
		{
			get { return m_FTClusterName; }
			set { m_FTClusterName = value; }
		}

		public string FTProtocol
		{
			get { return m_FTProtocol; }
			set { m_FTProtocol = value; }
		}

		/// <summary>
		/// These write-only internal setters assign their fields directly with no checks. The
		/// CustomSet_ methods call them, and _IsActivityLogEnabled is the only setter for that
		/// value in this class.
		/// </summary>
		internal string _DomainID
		{
			set { m_domainID = value; }
		}

		internal string _UserID
		{
			set { m_userID = value; }
		}

		internal int _AutoLogoutMinutes
		{
			set { m_autoLogoutMinutes = value; }
		}

		internal bool _RequireReason
		{
			set { m_requireReason = value; }
		}

		internal string _SysAdminEmail
		{
			set { m_sysAdminEmail = value; }
		}

		internal string _ArchiveAdminEmail
		{
			set { m_archiveAdminEmail = value; }
		}

		internal int _MinPasswordLength
		{
			set { m_minPasswordLength = value; }
		}

		internal int _MaxLoginAttempts
		{
			set { m_maxLoginAttempts = value; }
		}

		internal bool _IsActivityLogEnabled
		{
			set { m_isActivityLogEnabled = value; }
		}

		internal string _ServerName
		{
			set { m_serverName = value; }
		}

		internal string _ApplicationName
		{
			set { m_applicationName = value; }
		}

		internal string _FTClusterName
		{
			set { m_FTClusterName = value; }
		}

		internal string _FTProtocol
		{
			set { m_FTProtocol = value; }
		}

		/// <summary>
		/// Internal accessor to permit calls to internal set property
		/// from other ECMAPI assemblies.  Token is a known token that
		/// must be passed to indicate friend accessor.
		/// </summary>
		/// <seealso cref="ECM.IsFriend"/>
		public bool CustomSet_DomainID(string token, string value)
		{
			// A false return means the token was rejected and the field is untouched. No exception
			// is thrown, so callers must check the result. Every CustomSet_ method below follows
			// this same check-then-assign pattern.
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._DomainID = value;
			return true;
		}
		public bool CustomSet_UserID(string token, string value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._UserID = value;
			return true;
		}
		public bool CustomSet_AutoLogoutMinutes(string token, int value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._AutoLogoutMinutes = value;
			return true;
		}
		public bool CustomSet_RequireReason(string token, bool value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._RequireReason = value;
			return true;
		}
		public bool CustomSet_SysAdminEmail(string token, string value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._SysAdminEmail = value;
			return true;
		}
		public bool CustomSet_ArchiveAdminEmail(string token, string value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._ArchiveAdminEmail = value;
			return true;
		}
		public bool CustomSet_MinPasswordLength(string token, int value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._MinPasswordLength = value;
			return true;
		}
		public bool CustomSet_MaxLoginAttempts(string token, int value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._MaxLoginAttempts = value;
			return true;
		}
		public bool CustomSet_IsActivityLogEnabled(string token, bool value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._IsActivityLogEnabled = value;
			return true;
		}
		public bool CustomSet_ServerName(string token, string value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._ServerName = value;
			return true;
		}
		public bool CustomSet_ApplicationName(string token, string value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._ApplicationName = value;
			return true;
		}
		/// <summary>
		/// Internal accessor to permit calls to internal set property
		/// from other ECMAPI assemblies.  Token is a known token that
		/// must be passed to indicate friend accessor.
		/// </summary>
		/// <seealso cref="ECM.IsFriend"/>
		public bool CustomSet_FTClusterName(string token, string value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._FTClusterName = value;
			return true;
		}
		/// <summary>
		/// Internal accessor to permit calls to internal set property
		/// from other ECMAPI assemblies.  Token is a known token that
		/// must be passed to indicate friend accessor.
		/// </summary>
		/// <seealso cref="ECM.IsFriend"/>
		public bool CustomSet_FTProtocol(string token, string value)
		{
			if(!ECM.IsFriend(token))
			{
				return false;
			}
			this._FTProtocol = value;
			return true;
		}

		/// <summary>
		/// The cast to ECM throws InvalidCastException for an IECM implemented by another type. A
		/// null value passes the cast and clears the reference.
		/// </summary>
		public IECM ixECMInstance
		{
			get { return ECMInstance; }
			set { ECMInstance = (ECM)value; }
		}

		/// <summary>
		/// Create a new GeneralConfiguration instance populated with copied values
		/// </summary>
		/// <returns>
		/// New GeneralConfiguration instance.
		/// </returns>
		public IGeneralConfiguration ixCopy()
		{
			// Returns the concrete copy made by Copy, typed as the COM-facing interface.
			return Copy();
		}

		/// <summary>
		/// Copy the input operand into this object.
		/// </summary>
		public void ixCopyFrom(
			[In, MarshalAs(UnmanagedType.IDispatch)]
			IGeneralConfiguration oGeneralConfiguration)
		{
			// The cast needs a GeneralConfiguration instance. A null argument reaches CopyFrom and
			// throws there when it reads the source's fields.
			CopyFrom((GeneralConfiguration)oGeneralConfiguration);
		}

		/// <summary>
		/// Convert this object to XML.
		/// </summary>
		/// <returns>This object as XML.</returns>
		public string SaveToXML()
		{
			ECMAPILog.LogEntry();
			XmlDocument gXmlDoc = new XmlDocument();

			// A null parent makes SaveToDOM append the GeneralConfiguration element as the
			// document root, so InnerXml holds just this object.
			SaveToDOM(gXmlDoc, null);
			ECMAPILog.LogExit();
			return gXmlDoc.InnerXml;
		}

		/// <summary>
		/// Load this object from XML.
		/// </summary>
		public void LoadFromXML(string data)
		{
			ECMAPILog.LogEntry();
			XmlDocument gXmlDoc = new XmlDocument();

			// With XmlResolver cleared, LoadXml does not fetch external DTDs or entities that the
			// data refers to. Malformed XML still throws from LoadXml before any field is changed.
			gXmlDoc.XmlResolver = null;
			gXmlDoc.LoadXml(data);
			XmlNode gRootNode = gXmlDoc.SelectSingleNode("GeneralConfiguration");		// base class
			// If the root element is not named GeneralConfiguration, nothing is loaded and no
			// error is raised, and every field keeps its value.
			if(gRootNode != null)
				LoadFromDOM(gRootNode);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Create a GeneralConfiguration instance and copy this object to it.
		/// </summary>
		/// <returns>
		/// New GeneralConfiguration instance.
		/// </returns>
		public GeneralConfiguration Copy()
		{
			// CopyFrom assigns all fourteen fields, so the new object shares only the ECM
			// reference with this one. Strings are immutable, so sharing them cannot let one
			// object change the other.
			GeneralConfiguration generalConfiguration = new GeneralConfiguration();

			generalConfiguration.CopyFrom(this);
			return generalConfiguration;
		}

		/// <summary>
		/// Copy the input operand into this object.
		/// </summary>
		public void CopyFrom(
			[In, MarshalAs(UnmanagedType.IDispatch)]
			GeneralConfiguration GeneralConfiguration)
		{
			// Fields are copied directly rather than through the properties, which is how the
			// read-only IsActivityLogEnabled gets copied too.
			m_ecm = GeneralConfiguration.m_ecm;
			m_domainID = GeneralConfiguration.m_domainID;
			m_userID = GeneralConfiguration.m_userID;
			m_autoLogoutMinutes = GeneralConfiguration.m_autoLogoutMinutes;
			m_requireReason = GeneralConfiguration.m_requireReason;
			m_sysAdminEmail = GeneralConfiguration.m_sysAdminEmail;
			m_archiveAdminEmail = GeneralConfiguration.m_archiveAdminEmail;
			m_minPasswordLength = GeneralConfiguration.m_minPasswordLength;
			m_maxLoginAttempts = GeneralConfiguration.m_maxLoginAttempts;
			m_isActivityLogEnabled = GeneralConfiguration.m_isActivityLogEnabled;
			m_serverName = GeneralConfiguration.m_serverName;
			m_applicationName = GeneralConfiguration.m_applicationName;
			m_FTClusterName = GeneralConfiguration.m_FTClusterName;
			m_FTProtocol = GeneralConfiguration.m_FTProtocol;
		}

		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
			ECMAPILog.LogEntry();
			XmlNode node = doc.CreateNode(XmlNodeType.Element, "GeneralConfiguration", "");
			if(parentNode == null)
				doc.AppendChild(node);		// potential root
			else

				parentNode.AppendChild(node);

			// CLASSVERSION is written first. LoadFromDOM looks it up by name, so the order of the
			// other elements does not matter to the loader.
			CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());

			CMiscUtil.AddChildElement(doc, node, "DomainID", this.DomainID);
			CMiscUtil.AddChildElement(doc, node, "UserID", this.UserID);
			CMiscUtil.AddChildElement(doc, node, "AutoLogoutMinutes", this.AutoLogoutMinutes.ToString());
			// Booleans are written as True or False. Convert.ToBoolean in LoadFromDOM reads either
			// case, so a saved document loads back the same values.
			CMiscUtil.AddChildElement(doc, node, "RequireReason", this.RequireReason.ToString());
			CMiscUtil.AddChildElement(doc, node, "SysAdminEmail", this.SysAdminEmail);
			CMiscUtil.AddChildElement(doc, node, "ArchiveAdminEmail", this.ArchiveAdminEmail);
			CMiscUtil.AddChildElement(doc, node, "MinPasswordLength", this.MinPasswordLength.ToString());
			CMiscUtil.AddChildElement(doc, node, "MaxLoginAttempts", this.MaxLoginAttempts.ToString());
			CMiscUtil.AddChildElement(doc, node, "IsActivityLogEnabled", this.IsActivityLogEnabled.ToString());
			CMiscUtil.AddChildElement(doc, node, "ServerName", this.ServerName);
			CMiscUtil.AddChildElement(doc, node, "ApplicationName", this.ApplicationName);
			CMiscUtil.AddChildElement(doc, node, "FTClusterName", this.FTClusterName);
			CMiscUtil.AddChildElement(doc, node, "FTProtocol", this.FTProtocol);

			ECMAPILog.LogExit();
			return true;
		}

		internal bool LoadFromDOM(XmlNode node)
		{
			ECMAPILog.LogEntry();
			uint classVersion = 0;
			string propertyText;

			// Check the class version number to make sure we can load this data
			// Force attempted loads of blank DOMs to blow up
			XmlNode nodeCLASSVERSION = node.SelectSingleNode("CLASSVERSION");
			// A missing CLASSVERSION throws, so an empty or unrelated element cannot load silently
			// as a blank configuration.
			if(nodeCLASSVERSION == null)
			{
				throw new Exception("Expected CLASSVERSION missing");
			}

			propertyText = nodeCLASSVERSION.InnerText;
			// Convert.ToUInt32 throws FormatException for text such as "abc" and OverflowException
			// for "-1", so a bad version stops the load before any field is changed.
			classVersion = Convert.ToUInt32(propertyText);
			if(classVersion > CLASSVERSION)
				throw new Exception("Attempted to load unsupported version");

			if(node.HasChildNodes)
			{
				// Get all child nodes
				XmlNodeList Children = node.ChildNodes;
				int loop;
				// Each child is matched by element name. Unknown names, CLASSVERSION included,
				// fall through the switch. An absent element leaves its field unchanged, and if a
				// name repeats, the last one wins.
				for(loop=0; loop < Children.Count; ++loop)
				{
					XmlNode childNode = Children[loop];
					string childNodeName = childNode.Name;
					switch (childNodeName)
					{
						case "DomainID":
							// String values are taken as they are, so an empty element sets an
							// empty string rather than null.
							propertyText = childNode.InnerText;
							this.DomainID = propertyText;
							break;
						case "UserID":
							propertyText = childNode.InnerText;
							this.UserID = propertyText;
							break;
						case "AutoLogoutMinutes":
							propertyText = childNode.InnerText;
							// A value that does not parse is ignored and the field keeps its old
							// value. For example, an empty AutoLogoutMinutes element makes
							// Convert.ToInt32("") throw FormatException, which this catch
							// swallows. The other numeric and boolean cases work the same way.
							try
							{
								this.AutoLogoutMinutes = Convert.ToInt32(propertyText);
							}
							catch
							{
							}
							break;
						case "RequireReason":
							propertyText = childNode.InnerText;
							try
							{
								// Convert.ToBoolean accepts only true or false in any case, so
								// text such as 1 or yes is swallowed and the old value stays.
								this.RequireReason = Convert.ToBoolean(propertyText);
							}
							catch
							{
							}
							break;
						case "SysAdminEmail":
							propertyText = childNode.InnerText;
							this.SysAdminEmail = propertyText;
							break;
						case "ArchiveAdminEmail":
							propertyText = childNode.InnerText;
							this.ArchiveAdminEmail = propertyText;
							break;
						case "MinPasswordLength":
							propertyText = childNode.InnerText;
							try
							{
								this.MinPasswordLength = Convert.ToInt32(propertyText);
							}
							catch
							{
							}
							break;
						case "MaxLoginAttempts":
							propertyText = childNode.InnerText;
							try
							{
								this.MaxLoginAttempts = Convert.ToInt32(propertyText);
							}
							catch
							{
							}
							break;
						case "IsActivityLogEnabled":
							propertyText = childNode.InnerText;
							try
							{
								// Uses the internal setter because the public IsActivityLogEnabled
								// property has no setter.
								this._IsActivityLogEnabled = Convert.ToBoolean(propertyText);
							}
							catch
							{
							}
							break;
						case "ServerName":
							propertyText = childNode.InnerText;
							this.ServerName = propertyText;
							break;
						case "ApplicationName":
							propertyText = childNode.InnerText;
							this.ApplicationName = propertyText;
							break;
						case "FTClusterName":
							propertyText = childNode.InnerText;
							this.FTClusterName = propertyText;
							break;
						case "FTProtocol":
							propertyText = childNode.InnerText;
							this.FTProtocol = propertyText;
							break;
					}
				}
			}
			ECMAPILog.LogExit();
			return true;
		}
	}
}
