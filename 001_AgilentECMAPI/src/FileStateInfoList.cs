using System;
using System.Xml;
using System.Collections;


namespace Agilent.ECMAPI
{

	/// <summary>
	///   This class makes it easier to use the FileStateInfo class,
	///   by providing implementation for Add, Remove and Item.
	///   FileStateInfo objects can be iterated through, starting from 0
	///   till Count (exclusive). Eg. of usage:
	///   foreach (FileStateInfo oInfo in oFileStateInfoList)
	///   {
	///   }
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class FileStateInfoList : System.Collections.CollectionBase, IFileStateInfoList, IFileStateInfoList_api
	{
		/*
		 * Internal constants
		 *
		 */
		internal const uint CLASSVERSION = 1;
		
		/*
		 *
		 * Interface properties and methods
		 *
		 */
		public void ixAddItem(IFileStateInfo pItem) 
		{ 
			AddItem((FileStateInfo)(pItem));
		}
		public IFileStateInfo ixFindInfoByFileID(string pszFileID) 
		{ 
			return FindInfoByFileID(pszFileID); 
		}

		// Collection support
		public int ixCount { get { return base.Count; } }
		/// <summary>
		/// The cast throws InvalidCastException for any IFileStateInfo other than FileStateInfo.
		/// Unlike ixAddItem, this path skips the logging in AddItem.
		/// </summary>
		public void ixAdd(IFileStateInfo item) { base.List.Add((FileStateInfo)item); }
		public void ixRemove(IFileStateInfo item) { base.List.Remove((FileStateInfo)item); }
		public IFileStateInfo ixItem(int index) { return this[index]; }
		/*
		 *
		 * Constructors
		 *
		 */
		public FileStateInfoList()
		{
			ECMAPILog.LogEntry();
			
			ECMAPILog.LogExit();
			
			return;
		}
		/*
		 *
		 * Interface
		 *
		 */
		
		/// <summary>
		/// Add FileStateInfo to the collection
		/// </summary>
		/// <param name="pItem"></param>
		public void AddItem(FileStateInfo pItem)
		{
			ECMAPILog.LogEntry();
			
			Add(pItem);
			
			ECMAPILog.LogExit();
		}
		
		/// <summary>
		/// Find by FileID
		/// </summary>
		/// <param name="pszFileID"></param>
		/// <returns></returns>
		public FileStateInfo FindInfoByFileID(string pszFileID)
		{
			ECMAPILog.LogEntry();
			
			// Linear scan with exact, case-sensitive string equality. The first match in list
			// order is returned. Duplicate FileIDs are allowed, so later entries with the same ID
			// are never found here. A null argument matches only an item whose FileID is null.
			for (int iIndex = 0; iIndex < base.Count; iIndex++) 
			{
				FileStateInfo oInfo = this[iIndex];
				string strFileID = oInfo.FileID;
				
				if (strFileID == pszFileID) 
				{
					return oInfo;
				}
			} // for
			
			ECMAPILog.LogExit();
			
			// failed to find the item
			return null;
		}
		/// <summary>
		/// If the CollectionBase class doesn't accept a FileStateInfo object, 
		/// add would not be easily usable.
		/// </summary>
		/// <param name="item"></param>
		public void Add(FileStateInfo item)
		{
			base.List.Add(item);
		}
		
		/// <summary>
		/// 	Removes a FileStateInfo object from the internal collection.
		/// </summary>
		/// <param name="item"></param>
		public void Remove(FileStateInfo item)
		{
			base.List.Remove(item);
		}
		
		/// <summary>
		/// Provides an array like object, that returns FileStateInfo
		/// objects, starting index 0 till Count (exclusive).
		/// </summary>
		/// <param name="index"></param>
		public FileStateInfo this[int index]
		{
			get
			{
				return (FileStateInfo) base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}
		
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
		/// Load from xml
		/// </summary>
		/// <param name="sData"></param>
		public void LoadFromXML(string sData)
		{
			ECMAPILog.LogEntry();
			
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(sData);
			
			// The root must be exactly FileStateInfoList, otherwise nothing loads. Loaded entries
			// are appended, so existing entries stay.
			XmlNode node = doc.SelectSingleNode("FileStateInfoList");
			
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
			
			XmlNode node = doc.CreateNode(XmlNodeType.Element, "FileStateInfoList", "");
			
			if (parentNode == null) 
			{
				doc.AppendChild(node);
			}
			else 
			{
				parentNode.AppendChild(node);
			}
			
			CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());
			
			// Each entry writes its own FileStateInfo element under this node, in list order.
			// LoadFromDOM adds them back in that same order.
			foreach (FileStateInfo oOneInfo in this)
			{
				oOneInfo.SaveToDOM(doc, node);
			}
			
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
			// OverflowException. Any version up to CLASSVERSION is accepted.
			version = Convert.ToUInt32(data);
			
			// Check to see if the class version is supported
			if (version > CLASSVERSION) 
			{
				throw new System.Exception("Attempted to load unsupported version");
			}
			
			// Ok, this is where the good stuff happens...
			// Now that we have verified the version, let's load up
			// the file state info list in DOM format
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
                    if (name == "FileStateInfo")
					{
						// FileStateInfo.LoadFromDOM throws on a missing or newer CLASSVERSION.
						// Entries added before the throw stay in the list.
						FileStateInfo oInfo = new FileStateInfo();
						oInfo.LoadFromDOM(realNode);
						AddItem(oInfo);
					}
				}
			}
			ECMAPILog.LogExit();
			return true;
		}
		
		System.Type IFileStateInfoList_api.GetType()
		{
			return base.GetType();
		}
	}
}
