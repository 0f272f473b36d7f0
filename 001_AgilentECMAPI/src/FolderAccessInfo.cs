using System;
using System.Xml;

namespace Agilent.ECMAPI
{
	/// <summary>
	/// Access info class
	/// </summary>
	[	System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.FolderAccessInfo") ]
	[	System.Runtime.InteropServices.Guid("5482340C-B290-485b-AD04-9B9706FC6797") ]
	[	System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None) ]
	public class FolderAccessInfo : IFolderAccessInfo, IFolderAccessInfo_api
	{
		private ECM m_ecm = null;
		
		/// <summary>
		/// Defaults to User, and stays as it was when a loaded Type element is empty or cannot be
		/// parsed.
		/// </summary>
		private enumFolderAccessInfoType m_type = enumFolderAccessInfoType.User;
		private string m_id = "";
		private string m_domainID = "";
		
		private string m_userID = "";
		private string m_groupID = "";
		private string m_userName = "";
		private string m_groupName = "";
		private string m_roleID = "";
		private string m_roleName = "";
		private string m_domainName = "";
		
		/// <summary>
		/// Starts non-null. LoadFromDOM writes FolderID through StringValue on this object instead
		/// of replacing it.
		/// </summary>
		private ECMObjectID m_folderID = new ECMObjectID();

		
		/*
		 * Internal constants
		 *
		 */
		internal const uint CLASSVERSION = 1;
		private const string m_magic = "71B847E1-4CD7-4759-BA11-4256FE313EE3";
		
		/*
		 * Properties
		 *
		 */
		public enumFolderAccessInfoType Type
		{
			get
			{
				return m_type;
			}
		}
		
		public string ID
		{
			get
			{
				return m_id;
			}
		}
		public string DomainID
		{
			get
			{
				return m_domainID;
			}
		}
		public string UserID
		{
			get
			{
				return m_userID;
			}
		}
		public string GroupID
		{
			get
			{
				return m_groupID;
			}
		}
		public string UserName
		{
			get
			{
				return m_userName;
			}
		}
		public string GroupName
		{
			get
			{
				return m_groupName;
			}
		}
		public string RoleID
		{
			get
			{
				return m_roleID;
			}
		}
		public string RoleName
		{
			get
			{
				return m_roleName;
			}
		}
		public string DomainName
		{
			get
			{
				return m_domainName;
			}
		}
		public ECMObjectID FolderID
		{
			get
			{
				return m_folderID;
			}
		}
		/// <summary>
		/// Property to set the ECM instance
		/// </summary>
		public ECM ECMInstance
		{
			get
			{
				return m_ecm;
			}
			set
			{
				// Routed through InitWithECM, so this setter and the ECM constructor share one
				// path.
				InitWithECM(value);
			}
		}
		
		/*
		 * Hack : Setters for the ECM object to set values
		 * which are not directly exposed via the API
		 */
		
		internal enumFolderAccessInfoType _Type
		{
			// These internal setters let this assembly fill the read-only public properties.
			// Callers outside it use the CustomSet_ methods.
			set
			{
				m_type = value;
			}
		}
		
		internal string _ID
		{
			set
			{
				m_id = value;
			}
		}
		
		internal string _DomainID
		{
			set
			{
				m_domainID = value;
			}
		}
		
		internal string _UserID
		{
			set
			{
				m_userID = value;
			}
		}
		
		internal string _GroupID
		{
			set
			{
				m_groupID = value;
			}
		}
		
		internal string _UserName
		{
			set
			{
				m_userName = value;
			}
		}
		
		internal string _GroupName
		{
			set
			{
				m_groupName = value;
			}
		}
		
		internal string _RoleID
		{
			set
			{
				m_roleID = value;
			}
		}
		
		internal string _RoleName
		{
			set
			{
				m_roleName = value;
			}
		}
		
		internal string _DomainName
		{
			set
			{
				m_domainName = value;
			}
		}
		
		internal ECMObjectID _FolderID
		{
			set
			{
				m_folderID = value;
			}
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_Type(string token, enumFolderAccessInfoType value)
		{
			// Every CustomSet_ method returns false and leaves its field unchanged when
			// ECM.IsFriend rejects the token. No exception is raised.
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_Type = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_ID(string token, string value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_ID = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_DomainID(string token, string value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_DomainID = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_UserID(string token, string value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_UserID = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_GroupID(string token, string value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_GroupID = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_UserName(string token, string value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_UserName = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_GroupName(string token, string value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_GroupName = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_RoleID(string token, string value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_RoleID = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_RoleName(string token, string value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_RoleName = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_DomainName(string token, string value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			_DomainName = value;
			
			return true;
		}
		/// <summary>
		/// Allow access to internal set
		/// </summary>
		/// <param name="token"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CustomSet_FolderID(string token, IECMObjectID value)
		{
			if (ECM.IsFriend(token) == false) 
			{
				return false;
			}
			
			// Throws InvalidCastException when value is an IECMObjectID that is not an
			// ECMObjectID. A null value passes the cast.
			_FolderID = (ECMObjectID)value;
			
			return true;
		}
		/*
		 * Interface methods
		 *
		 */
		// Implement interface properties
		public IECM ixECMInstance
		{
			get { return ECMInstance; }
			// A null value passes the cast. Any IECM that is not an ECM throws
			// InvalidCastException.
			set { ECMInstance = (ECM)value; }
		}
		
		public IECMObjectID ixFolderID
		{
			get { return FolderID; }
		}
		
		/*
		 * Constructors
		 *
		 */
		
		/// <summary>
		/// General constructor
		/// </summary>
		public FolderAccessInfo()
		{
			// Leaves m_ecm null, so ValidateECM throws until ECMInstance is set.
			ECMAPILog.LogEntry();
			
			ECMAPILog.LogExit();
			
			return ;
		}
		
		/// <summary>
		/// Constructor that takes an ECM instance
		/// </summary>
		/// <param name="ecm"></param>
		public FolderAccessInfo(ECM ecm)
		{
			ECMAPILog.LogEntry();
			
			// Set defaults and init with ECM
			InitWithECM(ecm);
			
			ECMAPILog.LogExit();
		}
		/*
		 * Interface methods
		 *
		 */
		
		/// <summary>
		/// Save to xml
		/// </summary>
		/// <returns></returns>
		public string SaveToXML()
		{
			ECMAPILog.LogEntry();
			
			XmlDocument doc = new XmlDocument();
			
			SaveToDOM(doc, null);
			
			ECMAPILog.LogExit();
			
			return doc.InnerXml;
		}
		/// <summary>
		/// Load from xml.
		/// </summary>
		/// <param name="data"></param>
		public void LoadFromXML(string data)
		{
			ECMAPILog.LogEntry();
			
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(data);
			
			XmlNode node = doc.SelectSingleNode("FolderAccessInfo");
			
			if (node != null) 
			{
				LoadFromDOM(node);
			}
			
			ECMAPILog.LogExit();
		}
		
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
			ECMAPILog.LogEntry();
			
			XmlNode node = doc.CreateNode(XmlNodeType.Element, "FolderAccessInfo", "");
			
			if (parentNode == null) 
			{
				doc.AppendChild(node);
			}
			else 
			{
				parentNode.AppendChild(node);
			}
			
			// Save the class version
			CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());
			
			// Here is where the good stuff happens...
			// We have to save the folder access info in DOM format.
			
			// First, let's save off all the member objects
			CMiscUtil.AddChildElement(doc, node, "Type", this.Type.ToString());
			CMiscUtil.AddChildElement(doc, node, "ID", this.ID);
			CMiscUtil.AddChildElement(doc, node, "DomainID", this.DomainID);
			CMiscUtil.AddChildElement(doc, node, "UserID", this.UserID);
			CMiscUtil.AddChildElement(doc, node, "GroupID", this.GroupID);
			CMiscUtil.AddChildElement(doc, node, "UserName", this.UserName);
			CMiscUtil.AddChildElement(doc, node, "GroupName", this.GroupName);
			CMiscUtil.AddChildElement(doc, node, "RoleID", this.RoleID);
			CMiscUtil.AddChildElement(doc, node, "RoleName", this.RoleName);
			CMiscUtil.AddChildElement(doc, node, "DomainName", this.DomainName);
			// The folder ID is stored as its StringValue text and read back into StringValue.
			CMiscUtil.AddChildElement(doc, node, "FolderID", this.FolderID.StringValue);
			
			ECMAPILog.LogExit();
			
			return true;
		}
		
		internal bool LoadFromDOM(XmlNode node)
		{
			ECMAPILog.LogEntry();
			
			uint version = 0;
			
			// Check the class version
			string data;
			XmlNode node2 = node.SelectSingleNode("CLASSVERSION");
			if (node2 == null) 
			{
				throw new System.Exception("Expected CLASSVERSION missing");
			}
			
			data = node2.InnerText;
			// Non-numeric text throws FormatException and a negative value throws
			// OverflowException. Versions up to CLASSVERSION are accepted.
			version = Convert.ToUInt32(data);
			
			// Check to see if the class version is supported
			if (version > CLASSVERSION) 
			{
				throw new System.Exception("Attempted to load unsupported version");
			}
			
			// Ok, this is where the good stuff happens...
			// Now that we have verified the version, let's load up
			// the folder access info in DOM format
			// First traverse the DOM, check which sub-objects need to be loaded
			if (node.HasChildNodes) 
			{
				XmlNodeList nodeList = node.ChildNodes;
				int index;
				for (index = 0; index < nodeList.Count; index++) 
				{
					XmlNode realNode = nodeList[index];
					// Names are matched exactly and case-sensitively. Unknown elements,
					// CLASSVERSION included, fall through the switch untouched.
					string name = realNode.Name;
					int enumData;
					// This loop will look for specific nodes in the DOM
					// that it understands.
					switch(name)
					{
					case "Type":
						data = realNode.InnerText;
						if (data.Length > 0) 
						{
							try
							{
								// Enum.Parse takes the member name SaveToDOM writes, such as
								// "User", or a numeric string, even one with no defined member.
								// Any failure is swallowed and keeps the previous Type.
								enumData = Convert.ToInt32(Enum.Parse(typeof(enumFolderAccessInfoType), data));
								this._Type = (enumFolderAccessInfoType) enumData;
							}
							catch (Exception)
							{
							}
						}
						break;
					case "ID":
						data = realNode.InnerText;
						this._ID = data;
						break;
					case "DomainID":
						data = realNode.InnerText;
						this._DomainID = data;
						break;
					case "UserID":
						data = realNode.InnerText;
						this._UserID = data;
						break;
					case "GroupID":
						data = realNode.InnerText;
						this._GroupID = data;
						break;
					case "UserName":
						data = realNode.InnerText;
						this._UserName = data;
						break;
					case "GroupName":
						data = realNode.InnerText;
						this._GroupName = data;
						break;
					case "RoleID":
						data = realNode.InnerText;
						this._RoleID = data;
						break;
					case "RoleName":
						data = realNode.InnerText;
						this._RoleName = data;
						break;
					case "DomainName":
						data = realNode.InnerText;
						this._DomainName = data;
						break;
					case "FolderID":
						data = realNode.InnerText;
						// Sets the text on the current FolderID object rather than assigning a new
						// one.
						this.m_folderID.StringValue = data;
						break;
					}
				}
			}
			
			ECMAPILog.LogExit();
			
			return true;
		}
		/// <summary>
		/// Loads an instance of the ECM interface
		/// </summary>
		/// <param name="oECM"></param>
		internal void InitWithECM(ECM oECM)
		{
			ECMAPILog.LogEntry();
			m_ecm = oECM;
			ECMAPILog.LogExit();
		}
		/// <summary>
		///  Verfies that the ECM object has been initialized
		/// </summary>
		internal void ValidateECM()
		{
			ECMAPILog.LogEntry();
			// Throws through ECMException.DoThrow with the ECMNotSet code and its resource text
			// when no instance is set.
			if (this.ECMInstance == null) 
			{
				int iHR = 0;
				string strError = "";
				ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref iHR, ref strError);
				ECMException.DoThrow(new ECMException(iHR, strError));
			}
			ECMAPILog.LogExit();
		}
	}
}
