/*
 * A COM-visible typed collection of FileGroupInfo items that can be filled in two ways.
 * LoadFromECM asks the ECM for a file's group associations as XML and builds one FileGroupInfo per
 * group, each holding FileInfo children. SaveToXML/LoadFromXML and the internal DOM methods
 * round-trip the collection in its own XML form. The ix-prefixed members expose the same
 * operations through interface types by casting to the concrete classes. ECMInstance must be set
 * before LoadFromECM, and the Loaded flag records whether population finished.
 */
using System;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	[GuidAttribute("200C740F-2DE2-453a-8949-C8F9F9F777B4"),
	ProgId("Agilent.ECMAPI.FileGroupInfos"),
	ClassInterfaceAttribute(ClassInterfaceType.None)]
	public class FileGroupInfos : System.Collections.CollectionBase, IFileGroupInfos, IFileGroupInfos_api
	{
		internal const UInt32 CLASSVERSION = 1;
	
		private ECM m_ecm;
		
		private bool m_loadedFromECM;
		
		private string m_fileID;

		#region ECM Property Layer
		
		public ECM ECMInstance
		{
			get
			{
				return m_ecm;
			}
			set
			{
				m_ecm = value;
			}
		}

		public bool Loaded
		{	
			get
			{
				return m_loadedFromECM;
			}
		}

		public bool _Loaded
		{
			set
			{
				m_loadedFromECM = value;
			}
		}
		
		/// <summary>
		/// The flag changes only when ECM.IsFriend accepts the token; otherwise it returns false
		/// and leaves Loaded as it was.
		/// </summary>
		public bool CustomSet_Loaded (string token, bool value)
		{
			bool retVal;

			if (ECM.IsFriend(token) == false)
			{
				retVal = false;
			}
			else
			{
				retVal = true;
				_Loaded = value;
			}

			return retVal;
		}

		#endregion


		public IECM ixECMInstance
		{
			get
			{
				return ECMInstance;
			}
			set
			{
				// The cast throws InvalidCastException if the IECM is implemented by a class other
				// than ECM.
				ECMInstance = (ECM)value;
			}
		}

		public void ixLoadFromECM(IECMObjectID fileID)
		{
			LoadFromECM((ECMObjectID)fileID);
		}
		
		public int ixCount 
		{
			get 
			{
				return base.Count;
			}
		}

		public void ixAdd(IFileGroupInfo item) 
		{
			Add ((FileGroupInfo)item);
		}
		
		public void ixRemove(IFileGroupInfo item) 
		{
			Remove ((FileGroupInfo)item);
		}
		
		public IFileGroupInfo ixItem(int index) 
		{
			return this[index];
		}


		/// <summary>
		/// With no ECM set, LoadFromECM fails in ValidateECM until ECMInstance is assigned.
		/// </summary>
		public FileGroupInfos() : base()
		{
			ECMAPILog.LogEntry();
			m_ecm = null;
			m_loadedFromECM = false;
			ECMAPILog.LogExit();
		}


		public FileGroupInfos(ECM ecm) : base()
		{
			ECMAPILog.LogEntry();
			m_ecm = ecm;
			m_loadedFromECM = false;
			ECMAPILog.LogExit();
		}


		public void Add(FileGroupInfo item) 
		{
			List.Add(item);
		}
		

		public void Remove(FileGroupInfo item) 
		{
			List.Remove(item);
		}
		

		public FileGroupInfo this[int index]  
		{
			get 
			{
				return((FileGroupInfo) List[index]);
			}
			set  {
				List[index] = value;
			}
		}


		public void LoadFromECM(ECMObjectID fileID)
		{
			ECMAPILog.LogEntry();
			string origFileID = fileID.StringValue;

			// Make sure we're in good shape and can do the work.
			ValidateECM();
			// Everything's okay, get the data from the ECM.
			m_fileID = origFileID;
			// Clearing comes after validation, so a missing ECM leaves existing items intact. An
			// exception while fetching or parsing after this point leaves the collection empty
			// with Loaded false.
			Clear();
			// First clear the flag indicating that this collection is populated.
			m_loadedFromECM = false;

			// Convert the XML to an CAssObjectList and populate ourself matching that.
			string FileAssociationsXML = "";
			m_ecm.internalGetFileAssociationsAsXML(m_fileID, ref FileAssociationsXML);
			// An empty result means the file has no group associations: the collection stays empty
			// but is still marked loaded.
			if (FileAssociationsXML.Length > 0)
			{
				CAssObjectList objList = new CAssObjectList();
				objList.LoadFromXML(FileAssociationsXML);

				// Okay, it looks good. Now put the data into the collection.
				foreach (CAssObject obj in objList)
				{
					string groupID   = obj.GetGroupID();
					string groupName = obj.GetGroupName();

					// Create a new file group info for the group that has the specified file.
					FileGroupInfo newFGI = new FileGroupInfo(m_ecm);
					// Each group item is given only its ID here; its file list is filled through
					// GetFileInfos below.
					newFGI.ID.StringValue = groupID;
					Add(newFGI);

					// Get the file infos of the new file group.
					FileInfos fi = newFGI.GetFileInfos();

					// Load up the file info associated with this file group.
					CAssFileObjectList  assFiles = obj.GetAssFileObjectList();

					foreach (CAssFileObject assFile in assFiles)
					{
						string assFileID = assFile.FileID;
						string fileName  = assFile.FileName;

						// File entries get only an ID and a display name, sharing this
						// collection's ECM.
						FileInfo newFI = new FileInfo(m_ecm);
						newFI.ID.StringValue = assFileID;
						newFI._DisplayName   = fileName;
						fi.Add(newFI);
					}
				}
			}

			// Okay, now we're in a good state.
			m_loadedFromECM = true;
			ECMAPILog.LogExit();
		}


		public string SaveToXML()
		{
			ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			this.SaveToDOM(doc, null);
			ECMAPILog.LogExit();

			return doc.InnerXml;
		}
		

		public void LoadFromXML(string data)
		{
			ECMAPILog.LogEntry();
			XmlDocument doc = new XmlDocument();
			// With a null resolver, external DTDs and entities referenced by the input are not
			// fetched during parsing.
			doc.XmlResolver = null;
			doc.LoadXml(data);

			// If the root element is not FileGroupInfos, nothing is loaded and no error is raised.
			// Existing items are not cleared, so loading appends to them.
			XmlNode node = doc.SelectSingleNode("FileGroupInfos");

			if (node != null)
			{
			    this.LoadFromDOM(node);
			}
			ECMAPILog.LogExit();
		}


		internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode) 
		{ 
			ECMAPILog.LogEntry();
			// The element holds CLASSVERSION, then Loaded, then one child written by each item's
			// SaveToDOM.
			XmlNode node = doc.CreateNode(XmlNodeType.Element, "FileGroupInfos", "");

			if (parentNode == null) 
			{
				doc.AppendChild(node);
			}
			else
			{ 
				parentNode.AppendChild(node);
			}

			CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());

			CMiscUtil.AddChildElement(doc, node, "Loaded", this.Loaded.ToString());

			foreach (FileGroupInfo fgi in this)
			{
				fgi.SaveToDOM(doc, node);
			}
			ECMAPILog.LogExit();

			return true;
		}


		internal bool LoadFromDOM(XmlNode node) 
		{
			ECMAPILog.LogEntry();
			UInt32 inputVersion = 0;

			string sVersion;
			XmlNode childNode = node.SelectSingleNode("CLASSVERSION");
			if (childNode == null)
			{
				throw new Exception("Expected CLASSVERSION missing");
			}
			else
			{
				sVersion = childNode.InnerText;
				inputVersion = Convert.ToUInt32(sVersion);
				// Stored versions up to the current one are accepted: 1 loads and 2 throws.
				// Non-numeric text makes Convert.ToUInt32 throw.
				if (inputVersion > CLASSVERSION)
				{
					throw new Exception("Attempted to load unsupported version");
				}

			}

			if (node.HasChildNodes) 
			{
				XmlNodeList cNodes = node.ChildNodes;

				for (int i=0; i<cNodes.Count; i++) 
				{
					XmlNode childwalkNode = cNodes[i];

					switch (childwalkNode.Name) 
					{
						case "Loaded":
							// Lower-casing lets bool.ToString output "True" round-trip; any other
							// text gives false.
							sVersion = childwalkNode.InnerText.ToLower();
							_Loaded = (sVersion == "true");
							break;
					  
						// Other child names, including CLASSVERSION, fall through the switch and
						// are ignored.
						case "FileGroupInfo":
							// Loaded items get this collection's ECM, which may still be null.
							FileGroupInfo fgi = new FileGroupInfo(m_ecm);
							fgi.LoadFromDOM(childwalkNode);
							Add(fgi);
							break;
					} // switch
				} // for
			} // if

			ECMAPILog.LogExit();

			return true;
		}


		internal void ValidateECM()
		{
			ECMAPILog.LogEntry();
			if (ECMInstance == null)
			{
				int error_number = 0;
				string error_string = "";
				// The error number and text come from the ECMNotSet resource entry and are passed
				// to ECMException.DoThrow.
				ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref error_number, ref error_string);
				ECMException.DoThrow(new ECMException(error_number, error_string));
			}
			ECMAPILog.LogExit();
		}


		/// <summary>
		/// Explicit implementation so the interface can report the object's runtime type.
		/// </summary>
		Type IFileGroupInfos_api.GetType()
		{
			return this.GetType();
		}
	}
}
