using System;
using System.Xml;


namespace Agilent.ECMAPI
{

	/// <summary>
	/// Wrapper for ECM File the state API
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class FileStateInfo : IFileStateInfo, IFileStateInfo_api
	{
		/*
		 * Internal constants
		 *
		 */
		internal const uint CLASSVERSION = 1;
		
		/*
		 *
		 *	Properties
		 *
		 */
		public string FileID 
		{ 
			get 
			{ 
				return m_strFileID; 
			}
			set 
			{ 
				m_strFileID = value; 
			}
		}
		
		public int CheckedOutState 
		{ 
			get 
			{ 
				return m_iCheckedOutState; 
			}
			set 
			{ 
				m_iCheckedOutState = value; 
			}
		}
		
		public int UndoCheckOutState 
		{ 
			get 
			{ 
				return m_iUndoCheckOutState; 
			}
			set 
			{ 
				m_iUndoCheckOutState = value; 
			}
		}
		
		/*
		 *
		 *	Data members
		 *
		 */
		
		private string m_strFileID = "";
		/// <summary>
		/// Both states default to 0 and keep their current value when the loaded element is missing
		/// or empty.
		/// </summary>
		private int m_iCheckedOutState = 0;
		private int m_iUndoCheckOutState = 0;
		
		/*
		 *
		 *	Constructors
		 *
		 */
		
		/// <summary>
		///  Normal constructor called by COM etc.
		/// </summary>
		public FileStateInfo()
		{
			ECMAPILog.LogEntry();
			
			ECMAPILog.LogExit();
			
			return;
		}
		
		/*
		 *
		 *	Public methods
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
		/// Method to load from XML
		/// </summary>
		/// <param name="sData"></param>
		public void LoadFromXML(string sData)
		{
			ECMAPILog.LogEntry();
			
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(sData);
			
			// The root must be exactly FileStateInfo. Any other root leaves every property
			// unchanged without error.
			XmlNode node = doc.SelectSingleNode("FileStateInfo");
			
			if (node != null) 
			{
				LoadFromDOM(node);
			}
			
			ECMAPILog.LogExit();
		}
		
		/*
		 *
		 * Internal services
		 *
		 */
		
		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
		{
			ECMAPILog.LogEntry();
			
			XmlNode node = doc.CreateNode(XmlNodeType.Element, "FileStateInfo", "");
			
			if (parentNode == null) 
			{
				doc.AppendChild(node);
			}
			else 
			{
				parentNode.AppendChild(node);
			}
			
			CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());
			// The states are written as decimal integers, which LoadFromDOM reads back with
			// Convert.ToInt32.
			CMiscUtil.AddChildElement(doc, node, "FileID", FileID);
			CMiscUtil.AddChildElement(doc, node, "CheckedOutState", CheckedOutState.ToString());
			CMiscUtil.AddChildElement(doc, node, "UndoCheckOutState", UndoCheckOutState.ToString());
			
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
			// the file state info in DOM format
			// First traverse the DOM, check which sub-objects need to be loaded
			if (node.HasChildNodes) 
			{
				XmlNodeList nodeList = node.ChildNodes;
				int index;
				for (index = 0; index < nodeList.Count; index++) 
				{
					XmlNode realNode = nodeList[index];
					
					string name = realNode.Name;
					
					// This loop will look for specific nodes in the DOM
					// that it understands.
                    if (name == "FileID")
					{
						// An empty element is taken as is and replaces the current ID with an
						// empty string.
						data = realNode.InnerText;
						FileID = data;
					}
                    else if (name == "CheckedOutState")
					{
						data = realNode.InnerText;
						// Empty text keeps the current value. Non-numeric text throws
						// FormatException, leaving earlier fields already set.
						if (data.Length > 0) 
						{
							CheckedOutState = Convert.ToInt32(data);
						}
					}
                    else if (name == "UndoCheckOutState")
					{
						data = realNode.InnerText;
						if (data.Length > 0) 
						{
							UndoCheckOutState = Convert.ToInt32(data);
						}
					}
				}
			}
			
			ECMAPILog.LogExit();
			
			return true;
		}
	}
}
