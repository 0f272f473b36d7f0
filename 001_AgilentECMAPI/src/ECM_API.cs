using System;

namespace Agilent.ECMAPI
{
	public partial class ECM : Agilent.ECMAPI.IECM, IECM_api
	{
		#region internal Factory methods
		public IFileKeySet Factory_IFileKeySet()
		{
			return new FileKeySet();
		}
		public IFileKeySets Factory_IFileKeySets()
		{
			return new FileKeySets(this);
		}
		public IFolderInfo Factory_IFolderInfo()
		{
			return new FolderInfo(this);
		}
		public IFolderInfos Factory_IFolderInfos()
		{
			return new FolderInfos(this);
		}
		public IUserConfigurations Factory_IUserConfigurations()
		{
			return new UserConfigurations();
		}
		public IUserConfiguration Factory_IUserConfiguration()
		{
			return new UserConfiguration();
		}
		public IUserDefinedKey Factory_IUserDefinedKey()
		{
			return new UserDefinedKey(this);
		}
		public IUserDefinedKeyDefault Factory_IUserDefinedKeyDefault()
		{
			return new UserDefinedKeyDefault(this);
		}
		public IUserDefinedKeyDefaults Factory_IUserDefinedKeyDefaults()
		{
			return new UserDefinedKeyDefaults(this);
		}
		public IUserDefinedKeys Factory_IUserDefinedKeys()
		{
			return new UserDefinedKeys(this);
		}
		public IFileStateInfo Factory_IFileStateInfo()
		{
			return new FileStateInfo();
		}
		public IFileStateInfoList Factory_IFileStateInfoList()
		{
			return new FileStateInfoList();
		}
		public IECMResource Factory_IECMResource()
		{
			return new ECMResource();
		}
		public IMetaAttribute Factory_IMetaAttribute()
		{
			return new MetaAttribute();
		}
		public IMetaAttributes Factory_IMetaAttributes()
		{
			return new MetaAttributes();
		}
		public IMetaBase Factory_IMetaBase()
		{
			return new MetaBase();
		}
		public IMetaBases Factory_IMetaBases()
		{
			return new MetaBases();
		}
		public IMetaCategory Factory_IMetaCategory()
		{
			return new MetaCategory();
		}
		public IMetaCategories Factory_IMetaCategories()
		{
			return new MetaCategories();
		}
		public IRole Factory_IRole()
		{
			return new Role(this);
		}
		public IRoles Factory_IRoles()
		{
			return new Roles(this);
		}
		public IPrivilege Factory_IPrivilege()
		{
			return new Privilege(this);
		}
		public IPrivileges Factory_IPrivileges()
		{
			return new Privileges(this);
		}
		public IPrivilegeID Factory_IPrivilegeID()
		{
			return new PrivilegeID();
		}
		public IUserGroupInfo Factory_IUserGroupInfo()
		{
			return new UserGroupInfo();
		}
		public IUserGroupInfos Factory_IUserGroupInfos()
		{
			return new UserGroupInfos();
		}
		public IGroupInfo Factory_IGroupInfo()
		{
			return new GroupInfo(this);
		}
		public IGroupInfos Factory_IGroupInfos()
		{
			return new GroupInfos(this);
		}
		public ILocalConfigurations Factory_ILocalConfigurations()
		{
			return new LocalConfigurations();
		}
		public ILocalConfiguration Factory_ILocalConfiguration()
		{
			return new LocalConfiguration();
		}
		public IGlobalConfigurations Factory_IGlobalConfigurations()
		{
			return new GlobalConfigurations();
		}
		public IGlobalConfiguration Factory_IGlobalConfiguration()
		{
			return new GlobalConfiguration();
		}
		public IGeneralConfiguration Factory_IGeneralConfiguration()
		{
			return new GeneralConfiguration();
		}
		public ISystemUDK Factory_ISystemUDK()
		{
			return new SystemUDK(this);
		}
		public ISystemUDKs Factory_ISystemUDKs()
		{
			return new SystemUDKs(this);
		}
		public IUserInfo Factory_IUserInfo()
		{
			return new UserInfo(this);
		}
		public IUserInfos Factory_IUserInfos()
		{
			return new UserInfos(this);
		}
		public IFolderAccessInfo Factory_IFolderAccessInfo()
		{
			return new FolderAccessInfo(this);
		}
		public IFolderAccessInfos Factory_IFolderAccessInfos()
		{
			return new FolderAccessInfos(this);
		}
		public ILitigationHold Factory_ILitigationHold()
		{
			return new LitigationHold(this);
		}

		public ILitigationHolds Factory_ILitigationHolds()
		{
			return new LitigationHolds(this);
		}
		public ISearchXML Factory_ISearchXML()
		{
			return new SearchXML();
		}
		#endregion internal Factory methods

		/// <summary>
		/// Get collection of root FolderInfo objects by querying ECM.
		/// If folders have already been loaded, returns the folders that
		/// were loaded previously without querying ECM (call ClearFolderInfos()
		/// first to force querying ECM). 
		/// Unlike older C++ API GetFolderInfos, if paging is enabled does NOT load all chunks.
		/// Check IsMoreDataAvailable() and call LoadNextChunk() to load next chunk.
		/// </summary>
		/// <returns></returns>
		public FolderInfos GetFolderInfos()
		{
			// With paging on (ChunkSize above zero) only the first chunk is fetched here; callers
			// load the rest through LoadNextChunk. With paging off the whole root list is loaded
			// at once. Either way a collection that is already loaded is returned without asking
			// the server again.
			ECMAPILog.LogEntry();
	
			if  (m_folders.ChunkSize > 0)
			{
				if (!m_folders.Loaded)
				{
					m_folders.LoadNextChunk();
				}
			}
			else if (!m_folders.Loaded)
			{
				// An empty object ID asks for the root level, which holds the items shown at the
				// top of the tree.
				m_folders.LoadFromECM(new ECMObjectID(""), null);
			}

			ECMAPILog.LogExit();
			return m_folders;
		}

		/// <summary>
		/// Returns previously loaded collection of root FolderInfo objects.
		/// If dontLoadFromECM is true, will not throw exception if no data is already
		/// loaded; just returns null.
		/// If dontLoadFromECM is false, behaves just like GetFolderInfos().
		/// </summary>
		/// <param name="dontLoadFromECM"></param>
		/// <returns></returns>
		public FolderInfos GetFolderInfos(bool dontLoadFromECM)
		{
			ECMAPILog.LogEntry();

			// When dontLoadFromECM is false this behaves exactly like the overload without
			// arguments, so both paths share the same caching rules.
			if (!dontLoadFromECM)
			{
				FolderInfos folderInfos = GetFolderInfos();
				ECMAPILog.LogExit();
				return folderInfos;
			}

			ECMAPILog.LogExit();
			// Returned as it stands, so the collection may be empty or unloaded if nothing has
			// fetched it yet.
			return m_folders;
		}

		/// <summary>
		/// Clears out any cached data for the root FolderInfos, as returned by GetFolderInfos().
		/// </summary>
		public void ClearFolderInfos()
		{
			ECMAPILog.LogEntry();
			// All three resets are needed so the next GetFolderInfos call starts from the first
			// chunk again. If only the items were cleared, the Loaded flag would stop the reload.
			// If the chunk index were left alone, a paged reload would resume partway through the
			// list.
			m_folders.Clear();
			m_folders._Loaded = false;
			m_folders.ResetNextChunkIndex();
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Creates a new folder.
		/// </summary>
		/// <param name="parentID">parentID can be an ECMObjectID containing a folder ID, a drawer ID, a cabinet ID, an empty string or null. 
		/// If parentID is empty or null, will create a top-level folder (which would be listed by GetFolderInfos).
		/// If parentID represents a drawer, will create a new Folder as described above.
		/// If parentID represents a cabinet, will create a new Drawer that contains a new Folder as described above.
		/// If parentID represents a location, will create a new Cabinet that contains a new Drawer that contains a new Folder as described above.
		/// </param>
		/// <param name="name">The name of the folder to create.</param>
		/// <returns>A FolderInfo corresponding to the newly-created folder.</returns>
		public FolderInfo AddFolder(ECMObjectID parentID, string name)
		{
			ECMAPILog.LogEntry();

			// check for null or empty folder name
			int nErrorCode = 0;
			string bstrError = "";
			// A name made only of whitespace counts as empty and is rejected before any server
			// call is made.
			if (name == null || name.Trim().Length == 0)
			{
				ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
				// Logging the exit and returning null here only matter if DoThrow returns without
				// throwing.
				ECMAPILog.LogExit();
				return null;
			}

			// getting parentID.StringValue will thow an exception if the ID is not valid
			string parentIDString = "";
			if (parentID != null)
			{
				// This is read only when parentID is not null. A null parent and an empty ID both
				// lead to the top-level branch below.
				parentIDString = parentID.StringValue;
			}

			FolderInfo newFolder = null;
			int whatToAdd = -1;
			// whatToAdd selects the server call: 0 adds a location, 1 a cabinet, 2 a drawer, 3 a
			// folder. The level of the parent decides which container is created one level below
			// it.
			if (parentIDString == null || parentIDString.Length == 0)
			{
				whatToAdd = (int)ECMObjectType.Location; // location
			}
			else
			{
				// parentID not empty; determine whether it refers to a folder 
				// (add folder to this folder), a drawer (add folder to new drawer
				// under this drawer), a cabinet (add folder to new drawer under
				// new cabinet under this cabinet), or a location (add folder
				// to new drawer under new cabinet under this location).
				int objectType = -1;
				// objectType stays at -1 if the ID cannot be classified. That value falls to the
				// default branch and raises UnknownObjectType.
				internalDetermineObjectTypeFromID(parentIDString, ref objectType);
				switch (objectType)
				{
					case (int)ECMObjectType.Location:
						whatToAdd = (int)ECMObjectType.Cabinet; // add cabinet under location
						break;
					case (int)ECMObjectType.Cabinet:
						whatToAdd = (int)ECMObjectType.Drawer; // add drawer under cabinet
						break;
					// Drawers and folders both take a plain AddFolder call, so the drawer case has
					// no break and falls through to the folder case.
					case (int)ECMObjectType.Drawer: // fall thru to folder
					case (int)ECMObjectType.Folder:
						whatToAdd = (int)ECMObjectType.Folder; // add folder under drawer or folder
						break;
					default:
						ECMResource.GetInfo(ECMErrorCode.UnknownObjectType, ref nErrorCode, ref bstrError);
						ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
						ECMAPILog.LogExit();
						return null;
				}
			}

			// pass all the right parameters to ecm_api_interface methods
			bool bSuccess = true;
			string folderID = "";
			// whatToAdd is always between 0 and 3 when this switch is reached, because every other
			// path has already thrown or returned.
			switch (whatToAdd)
			{
				case (int)ECMObjectType.Location:
					{
						IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("AddLocation");
						bSuccess = ecmInterface.AddLocation(m_magic, m_connection.DomainID, m_connection.UserID,
							name, ref folderID, ref nErrorCode, ref bstrError);
						break;
					}
				case (int)ECMObjectType.Cabinet:
					{
						IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("AddCabinet");
						bSuccess = ecmInterface.AddCabinet(m_magic, m_connection.DomainID, m_connection.UserID,
							parentIDString, name, ref folderID, ref nErrorCode, ref bstrError);
						break;
					}
				case (int)ECMObjectType.Drawer:
					{
						IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("AddDrawer");
						bSuccess = ecmInterface.AddDrawer(m_magic, m_connection.DomainID, m_connection.UserID,
							parentIDString, name, ref folderID, ref nErrorCode, ref bstrError);
						break;
					}
				case (int)ECMObjectType.Folder:
					{
						IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("AddFolder");
						bSuccess = ecmInterface.AddFolder(m_magic, m_connection.DomainID, m_connection.UserID,
							parentIDString, name, ref folderID, ref nErrorCode, ref bstrError);
						break;
					}
			}
			// SetErrorDefaults fills in the code or message if the server left either one empty,
			// so the thrown exception always carries something.
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
				// Don't need return here
			}
			else
			{
				newFolder = new FolderInfo(this);
				// Only the new ID comes back from the server. GetDetails fetches the rest, which
				// costs one more round trip before the folder is returned.
				newFolder.ID.StringValue = folderID;
				newFolder.GetDetails();
			}
			ECMAPILog.LogExit();
			return newFolder;
		}

		/// <summary>
		/// Deletes the given folder.
		/// </summary>
		/// <param name="id">The ECMObjectID of the folder to delete.</param>
		/// <param name="reason">Reason for deletion.</param>
		/// <param name="mode">Indicates whether to delete (Deep) or just mark as deleted (Shallow).</param>
		public void DeleteFolder(ECMObjectID id, string reason, enumDeleteFolderMode mode)
		{
			ECMAPILog.LogEntry();
			string folderID = id.StringValue;
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("DeleteFolder");
			int nErrorCode = 0;
			string bstrError = "";
			bool bSuccess = false;
			// Any mode other than Shallow or Deep makes no call at all. bSuccess stays false, so
			// such a mode ends in an error.
			if (mode == enumDeleteFolderMode.Shallow)
			{
				bSuccess = ecmInterface.DeleteFolder(m_magic, m_connection.DomainID, m_connection.UserID,
					folderID, reason, ref nErrorCode, ref bstrError);
			}
			else if (mode == enumDeleteFolderMode.Deep) // Deep
			{
				bSuccess = ecmInterface.DeleteFolderDeep(m_magic, m_connection.DomainID, m_connection.UserID,
												folderID, reason, ref nErrorCode, ref bstrError);
			}

			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Renames the given folder.
		/// </summary>
		/// <param name="id">The ECMObjectID of the folder to rename.</param>
		/// <param name="newName">The new name of the folder.</param>
		public void RenameFolder(ECMObjectID id, String newName)
		{
			ECMAPILog.LogEntry();
			string folderID = id.StringValue;
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("RenameFolder");
			int nErrorCode = 0;
			string bstrError = "";

			bool bSuccess = ecmInterface.RenameFolder(m_magic, m_connection.DomainID, m_connection.UserID,
													folderID, newName, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Deletes the given file.
		/// </summary>
		/// <param name="id">File ID</param>
		/// <param name="reason">Reason for deletion</param>
		public void DeleteFile(ECMObjectID id, string reason)
		{
			ECMAPILog.LogEntry();
			string fileID = id.StringValue;
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("DeleteFile");
			string domainID = m_connection.DomainID;
			string userID = m_connection.UserID;
			bool isError = false;
			int nErrorCode = 0;
			string bstrError = "";
			// Any exception thrown by the interface is turned into an UnknownError carrying the
			// exception's message.
			try
			{
				bool bSuccess = ecmInterface.DeleteFile(m_magic, domainID, userID, fileID, reason, ref nErrorCode, ref bstrError);

				// A non-zero error code counts as failure even when the call reports success.
				if (!bSuccess || nErrorCode != 0)
				{
					ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
					isError = true;
				}
			}
			catch (System.Exception e)
			{
				nErrorCode = (int)ECMErrorCode.UnknownError;
				bstrError = e.Message;
				isError = true;
			}

			// The throw is placed outside the try block so that the catch above cannot catch the
			// ECMException and rewrap it as UnknownError.
			if (isError)
			{
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}

			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Deletes the given files.
		/// </summary>
		/// <param name="fileIDs">ECMObjectID's of files to delete</param>
		/// <param name="reason">Reason for deletion</param>
		public void DeleteFiles(ECMObjectID[] fileIDs, string reason)
		{
			ECMAPILog.LogEntry();
			string[] fileIDStrings = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("DeleteFiles");
			string domainID = m_connection.DomainID;
			string userID = m_connection.UserID;
			bool isError = false;
			int nErrorCode = 0;
			string bstrError = "";
			try
			{
				// All IDs go to the server in a single call. A failure is reported once for the
				// whole batch, not for each file.
				bool bSuccess = ecmInterface.DeleteFiles(m_magic, domainID, userID, fileIDStrings, reason, ref nErrorCode, ref bstrError);

				if (!bSuccess || nErrorCode != 0)
				{
					ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
					isError = true;
				}
			}
			catch (System.Exception e)
			{
				nErrorCode = (int)ECMErrorCode.UnknownError;
				bstrError = e.Message;
				isError = true;
			}

			// As in DeleteFile, the throw sits outside the try block so the catch does not swallow
			// it.
			if (isError)
			{
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}

			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Returns default domain name for a given serverURL.
		/// </summary>
		/// <param name="serverURL">serverURL</param>
		/// <returns>default domain name</returns>
		public string GetDefaultDomainName(string serverURL)
		{
			ECMAPILog.LogEntry();
			bool isError = false;
			int nErrorCode = 0;
			string bstrError = "";
			string domainName = "";
			try
			{
				// This builds an interface for the given serverURL instead of using the current
				// connection, so it works before any login. Only m_magic is carried over from this
				// instance.
				IECMInterface ecmInterface = CreateECMInterfaceForMethodAndInit("GetDefaultDomainName", serverURL, ref nErrorCode, ref bstrError);
				if (ecmInterface == null || nErrorCode != 0)
				{
					isError = true;
					// If the init step failed without setting a code or a message,
					// FailedToInitAPIWithServerURL supplies whichever is missing.
					if (nErrorCode == 0)
					{
						nErrorCode = (int)ECMErrorCode.FailedToInitAPIWithServerURL;
					}
					if (bstrError.Length == 0)
					{
						bstrError = ECMResource.GetString(ECMErrorCode.FailedToInitAPIWithServerURL);
					}
				}
				else
				{
					ecmInterface.GetDefaultDomainName(m_magic, ref domainName, ref nErrorCode, ref bstrError);
					// Only the error code is tested here, because this call's return value is not
					// read.
					if (nErrorCode != 0)
					{
						isError = true;
						if (bstrError.Length == 0)
						{
							bstrError = ECMResource.GetString(ECMErrorCode.UnknownError);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				nErrorCode = (int)ECMErrorCode.UnknownError;
				bstrError = e.Message;
				isError = true;
			}
			if (isError)
			{
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
			return domainName;
		}

		/// <summary>
		/// Get domain name for a given document.
		/// </summary>
		/// <param name="serverURL">serverURL</param>
		/// <param name="id">document id</param>
		/// <returns>domain name</returns>
		public string GetDomainName(string serverURL, ECMObjectID id)
		{
			ECMAPILog.LogEntry();
			// StringValue is read before the try block, so an invalid ID fails here with its own
			// exception and is not wrapped as UnknownError.
			string fileID = id.StringValue;
			bool isError = false;
			int nErrorCode = 0;
			string bstrError = "";
			string domainName = "";
			try
			{
				IECMInterface ecmInterface = CreateECMInterfaceForMethodAndInit("GetDomainName", serverURL, ref nErrorCode, ref bstrError);
				if (ecmInterface == null || nErrorCode != 0)
				{
					isError = true;
					if (nErrorCode == 0)
					{
						nErrorCode = (int)ECMErrorCode.FailedToInitAPIWithServerURL;
					}
					if (bstrError.Length == 0)
					{
						bstrError = ECMResource.GetString(ECMErrorCode.FailedToInitAPIWithServerURL);
					}
				}
				else
				{
					ecmInterface.GetDomainName(m_magic, fileID, ref domainName, ref nErrorCode, ref bstrError);
					if (nErrorCode != 0)
					{
						isError = true;
						if (bstrError.Length == 0)
						{
							bstrError = ECMResource.GetString(ECMErrorCode.UnknownError);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				nErrorCode = (int)ECMErrorCode.UnknownError;
				bstrError = e.Message;
				isError = true;
			}
			if (isError)
			{
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
			return domainName;
		}

		/// <summary>
		/// Get domain names for a given serverURL.
		/// </summary>
		/// <param name="serverURL">serverURL</param>
		/// <param name="excludeDefault">true if the default domain should not be included in the list of domains returned.</param>
		/// <returns>domain names</returns>
		public string[] GetDomainNames(string serverURL, bool excludeDefault)
		{
			ECMAPILog.LogEntry();
			bool isError = false;
			int nErrorCode = 0;
			string bstrError = "";
			String[] domains = null;
			try
			{
				// The interface is created under the method name GetDomainName, not
				// GetDomainNames.
				IECMInterface ecmInterface = CreateECMInterfaceForMethodAndInit("GetDomainName", serverURL, ref nErrorCode, ref bstrError);
				if (ecmInterface == null || nErrorCode != 0)
				{
					isError = true;
					if (nErrorCode == 0)
					{
						nErrorCode = (int)ECMErrorCode.FailedToInitAPIWithServerURL;
					}
					if (bstrError.Length == 0)
					{
						bstrError = ECMResource.GetString(ECMErrorCode.FailedToInitAPIWithServerURL);
					}
				}
				else
				{
						// domains stays null if the server call leaves it unset. Callers may get
						// null back even when no error is raised.
						ecmInterface.GetDomainNames(m_magic, excludeDefault, ref domains, ref nErrorCode, ref bstrError);
						if (nErrorCode != 0)
						{
							ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
							isError = true;
						}
				}
			}
			catch (System.Exception e)
			{
				nErrorCode = (int)ECMErrorCode.UnknownError;
				bstrError = e.Message;
				isError = true;
			}
			if (isError)
			{
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}

			ECMAPILog.LogExit();
			return domains;
		}

		/// <summary>
		/// Add one or more files to ECM database. A FileInfos object of the corresponding
		/// newly added files is returned. Even if only one file is added, a FileInfos
		/// object is returned. The collection will have one FileInfo object.
		/// If there is an exception after some files are added successfully, those files will
		/// be added, and return value will be the collection of those added successfully.
		/// Typically the collection will contain on FileInfo object when only one file is added.
		/// You can check each FileInfo object's RevisionID or ObjectCreated() to verify that it is
		/// a newly added file and not an existing file.
		/// If you need to set metadata, use the collection returned to make changes
		/// to each FileInfo, collect the changes in an array, then call SetMetaData.
		/// </summary>
		/// <param name="localFilePaths">a vector of full paths of files.</param>
		/// <param name="targetFolderID">a vector of newly created document's ID.</param>
		/// <returns></returns>
		public FileInfos AddFiles(string[] localFilePaths, ECMObjectID targetFolderID)
		{
			ECMAPILog.LogEntry();
			string targetFolder = targetFolderID.StringValue;
			int nErrorCode = 0;
			string bstrError = "";
			FileInfos fileInfos = null;
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("AddFile");
			// Files are added one at a time. If one fails, the files added before it stay on the
			// server, and none of the later paths are tried.
			foreach (string localFilePath in localFilePaths)
			{
				string documentID = "";
				// nErrorCode and bstrError are shared across iterations, so a value set by an
				// earlier call can still be present when a later call runs.
				bool bSuccess = ecmInterface.AddFile(m_magic, m_connection.DomainID, m_connection.UserID,
					localFilePath, targetFolder, ref documentID, ref nErrorCode, ref bstrError);
				if (!bSuccess)
				{
					ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
					ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
					// We don't need the return statement, as DoThrow does not return
				}
				else if (documentID.Length > 0)
				{
					if (fileInfos == null)
					{
						fileInfos = new FileInfos(this);
					}
					FileInfo fileInfo = new FileInfo(this);
					fileInfo.ID.StringValue = documentID;
					fileInfo.GetDetails();
					fileInfos.Add(fileInfo);
				}
			}
			ECMAPILog.LogExit();
			return fileInfos;
		}

		// Exposed to Excel
		public IFileInfos ixAddFiles2(ref string[] localFilePaths, IECMObjectID targetFolderID) { return ixAddFiles(localFilePaths, targetFolderID); }

		// Exposed to Excel
		public IFileInfo ixAddFile(string localFilePath, IECMObjectID targetFolderID) { return AddFile(localFilePath, (ECMObjectID)targetFolderID); }

		/// <summary>
		/// Add one files to ECM database. The corresponding newly added FileInfo
		/// is returned. Returns null if document is not added because of any reason.
		/// </summary>
		/// <param name="localFilePath">file path.</param>
		/// <param name="targetFolderID">newly created document's ECMObjectID.</param>
		/// <returns></returns>
		public FileInfo AddFile(string localFilePath, ECMObjectID targetFolderID)
		{
			ECMAPILog.LogEntry();
			string targetFolder = targetFolderID.StringValue;
			int nErrorCode = 0;
			string bstrError = "";
			FileInfo fileInfo = null;
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("AddFile");
			string documentID = "";
			bool bSuccess = ecmInterface.AddFile(m_magic, m_connection.DomainID, m_connection.UserID,
				localFilePath, targetFolder, ref documentID, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
				// We don't need the return statement, as DoThrow does not return
			}
			else if (documentID.Length > 0)
			{
				fileInfo = new FileInfo(this);
				fileInfo.ID.StringValue = documentID;
				fileInfo.GetDetails();
			}
			ECMAPILog.LogExit();
			return fileInfo;
		}

		/// <summary>
		/// Add one or more files to ECM database. A FileInfos object of the corresponding
		/// newly added files is returned.
		/// </summary>
		/// <param name="targetFolderID">ID of the folder the files are added to.</param>
		/// <returns></returns>
		public FileInfos AddFilesDialog(ECMObjectID targetFolderID)
		{
			ECMAPILog.LogEntry();
			string targetFolder = targetFolderID.StringValue;
			// The dialog fills this collection in through the ref parameter, and it may replace
			// the instance.
			FileInfos fileInfos = new FileInfos(this);
			ECMUtilityWrapper ecmUtilityWrapper = GetECMUtility();
			int nErrorCode = 0;
			string bstrError = "";
			bool bSuccess = ecmUtilityWrapper.AddFilesDialog(m_connection.DomainID, m_connection.UserID,
				targetFolder, ref fileInfos, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
				// We don't need the return statement, as DoThrow does not return
			}
			// If the user adds nothing, for example by cancelling, the result is null rather than
			// an empty collection.
			if (fileInfos.Count == 0)
			{
				fileInfos = null;
			}
			ECMAPILog.LogExit();
			return fileInfos;
		}

		/// <summary>
		/// Retrieves files from an ECM folder to a local folder.
		/// </summary>
		/// <param name="folderID">ECM folder to retrieve.</param>
		/// <param name="targetFolder">Path to local folder where retrieved files will go</param>
		/// <param name="recreateDirectoryStructure">If true and if there are ECM sub-folders, will recreate directory structure under targetFolder</param>
		/// <param name="overwriteWithoutPrompt">If true, overwrites existing files without prompting</param>
		public void RetrieveAllFilesFromFolder(ECMObjectID folderID, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt)
		{
			ECMAPILog.LogEntry();
			string folderIDString = folderID.StringValue;
			ECMUtilityWrapper ecmUtilityWrapper = GetECMUtility();
			int nErrorCode = 0;
			string bstrError = "";
			// The target must be a directory that already exists. Nothing here creates it.
			if (targetFolder == null || targetFolder.Length == 0 || !System.IO.Directory.Exists(targetFolder))
			{
				ECMResource.GetInfo(ECMErrorCode.InvalidLocalFolder, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			// View permission is checked on the client before the utility is called, so a refusal
			// gives FileViewPermissionNeeded and not whatever code the utility would return.
			if (!HasPermissionToViewFolder(folderID))
			{
				ECMResource.GetInfo(ECMErrorCode.FileViewPermissionNeeded, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			bool bSuccess = ecmUtilityWrapper.RetrieveAllFilesFromFolder(m_connection.DomainID, m_connection.UserID,
				folderIDString, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Retrieves files from an ECM folder to a local folder.
		/// </summary>
		/// <param name="folderID">ECM folder to retrieve.</param>
		/// <param name="targetFolder">Path to local folder where retrieved files will go</param>
		public void RetrieveAllFilesFromFolderDialog(ECMObjectID folderID, string targetFolder)
		{
			ECMAPILog.LogEntry();
			string folderIDString = folderID.StringValue;
			ECMUtilityWrapper ecmUtilityWrapper = GetECMUtility();
			int nErrorCode = 0;
			string bstrError = "";
			if (!HasPermissionToViewFolder(folderID))
			{
				ECMResource.GetInfo(ECMErrorCode.FileViewPermissionNeeded, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			// The dialog is always started with recreateDirectoryStructure and
			// overwriteWithoutPrompt set to false.
			bool bSuccess = ecmUtilityWrapper.RetrieveAllFilesFromFolderDialog(m_connection.DomainID, m_connection.UserID,
				folderIDString, targetFolder, false, false, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Retrieves a file from the ECM document repository to local storage 
		/// </summary>
		/// <param name="fileID">ECM file to retrieve.</param>
		/// <param name="targetFolder">Path to local folder where retrieved file(s) will go.</param>
		/// <param name="recreateDirectoryStructure">If true and if there are ECM sub-folders, will recreate directory structure under targetFolder</param>
		/// <param name="overwriteWithoutPrompt">If true, overwrites existing files without prompting</param>
		public void RetrieveFile(ECMObjectID fileID, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt)
		{
			ECMAPILog.LogEntry();
			int nErrorCode = 0;
			string bstrError = "";
			// This check is repeated in RetrieveFiles. It is kept here so a bad folder is reported
			// before the one-element array is built.
			if (targetFolder == null || targetFolder.Length == 0 || !System.IO.Directory.Exists(targetFolder))
			{
				ECMResource.GetInfo(ECMErrorCode.InvalidLocalFolder, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMObjectID[] fileIDs = new ECMObjectID[1] {fileID};
			RetrieveFiles(fileIDs, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Retrieves files from the ECM document repository to local storage.
		/// If the retrieved file's extension is .ecmdoc, which is a document file with
		/// a set of meta data, then all the file belongs to the document will be retrieved.
		/// It is possible that an exception is thrown in the middle of retrieving files
		/// after some files are retrieved.
		/// </summary>
		/// <param name="fileIDs">vector of ECM file to retrieve</param>
		/// <param name="targetFolder">path to target folder</param>
		/// <param name="recreateDirectoryStructure">If true, recreate the same directory structure of FolderID</param>
		/// <param name="overwriteWithoutPrompt">if true, overwrite existing files without prompt</param>
		public void RetrieveFiles(ECMObjectID[] fileIDs, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt)
		{
			ECMAPILog.LogEntry();
			string[] fileIDStrings = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
			ECMUtilityWrapper ecmUtilityWrapper = GetECMUtility();
			int nErrorCode = 0;
			string bstrError = "";
			if (targetFolder == null || targetFolder.Length == 0 || !System.IO.Directory.Exists(targetFolder))
			{
				ECMResource.GetInfo(ECMErrorCode.InvalidLocalFolder, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			// Permission is checked for the whole set before anything is retrieved. One file the
			// user may not view blocks the entire batch.
			if (!HasPermissionToViewFiles(fileIDs))
			{
				ECMResource.GetInfo(ECMErrorCode.FileViewPermissionNeeded, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			bool bSuccess = ecmUtilityWrapper.RetrieveFiles(m_connection.DomainID, m_connection.UserID,
				fileIDStrings, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Retrieves a file from the ECM document repository to local storage 
		/// </summary>
		/// <param name="fileID">ECM file to retrieve.</param>
		/// <param name="targetFolder">Path to local folder where retrieved file(s) will go.</param>
		public void RetrieveFileDialog(ECMObjectID fileID, ref string targetFolder)
		{
			ECMAPILog.LogEntry();
			ECMObjectID[] fileIDs = new ECMObjectID[1] {fileID};
			RetrieveFilesDialog(fileIDs, ref targetFolder);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Retrieves files from the ECM document repository to local storage.
		/// If the retrieved file's extension is .ecmdoc, which is a document file with
		/// a set of meta data, then all the file belongs to the document will be retrieved.
		/// It is possible that an exception is thrown in the middle of retrieving files
		/// after some files are retrieved.
		/// </summary>
		/// <param name="fileIDs">vector of ECM file to retrieve</param>
		/// <param name="targetFolder">path to target folder</param>
		public void RetrieveFilesDialog(ECMObjectID[] fileIDs, ref string targetFolder)
		{
			ECMAPILog.LogEntry();
			string[] fileIDStrings = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
			ECMUtilityWrapper ecmUtilityWrapper = GetECMUtility();
			int nErrorCode = 0;
			string bstrError = "";
			if (!HasPermissionToViewFiles(fileIDs))
			{
				ECMResource.GetInfo(ECMErrorCode.FileViewPermissionNeeded, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			// targetFolder is passed by ref, so after the call it holds whatever folder the user
			// picked in the dialog.
			bool bSuccess = ecmUtilityWrapper.RetrieveFilesDialog(m_connection.DomainID, m_connection.UserID,
				fileIDStrings, ref targetFolder, false, false, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Bring a file from the document repository to a local location and Checkout
		/// from the repository. Nobody else can make any changes to the document
		/// unless the document is checked in again. A file that is checked out to a
		/// user can be changed by another user if that user has the permission
		/// </summary>
		/// <param name="fileID"></param>
		/// <param name="targetFolder"></param>
		/// <param name="recreateDirectoryStructure"></param>
		/// <param name="overwriteWithoutPrompt"></param>
		/// <param name="dontGetLocalCopy"></param>
		public void CheckoutFile(ECMObjectID fileID, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt, bool dontGetLocalCopy)
		{
			ECMAPILog.LogEntry();
			int nErrorCode = 0;
			string bstrError = "";
			if (targetFolder == null || targetFolder.Length == 0 || !System.IO.Directory.Exists(targetFolder))
			{
				ECMResource.GetInfo(ECMErrorCode.InvalidLocalFolder, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMObjectID[] fileIDs = new ECMObjectID[1] {fileID};
			CheckoutFiles(fileIDs, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt, dontGetLocalCopy);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Bring a file from the document repository to a local location and Checkout from the repository
		/// </summary>
		/// <param name="fileIDs"></param>
		/// <param name="targetFolder"></param>
		/// <param name="recreateDirectoryStructure"></param>
		/// <param name="overwriteWithoutPrompt"></param>
		/// <param name="dontGetLocalCopy"></param>
		public void CheckoutFiles(ECMObjectID[] fileIDs, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt, bool dontGetLocalCopy)
		{
			ECMAPILog.LogEntry();
			string[] fileIDStrings = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
			// Checkout goes through the server interface directly and does not use the utility
			// wrapper, unlike retrieval.
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("CheckoutFiles");
			int nErrorCode = 0;
			string bstrError = "";
			// The interface is fetched before the folder is checked, so a missing interface fails
			// first, even when the folder is also invalid.
			if (targetFolder == null || targetFolder.Length == 0 || !System.IO.Directory.Exists(targetFolder))
			{
				ECMResource.GetInfo(ECMErrorCode.InvalidLocalFolder, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			bool bSuccess = ecmInterface.CheckoutFiles(m_magic, m_connection.DomainID, m_connection.UserID,
				fileIDStrings, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt, dontGetLocalCopy, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Bring a file from the document repository to a local location and Checkout
		/// from the repository. Nobody else can make any changes to the document
		/// unless the document is checked in again. A file that is checked out to a
		/// user can be changed by another user if that user has the permission
		/// </summary>
		/// <param name="fileID"></param>
		/// <param name="targetFolder"></param>
		public void CheckoutFileDialog(ECMObjectID fileID, string targetFolder)
		{
			ECMAPILog.LogEntry();
			ECMObjectID[] fileIDs = new ECMObjectID[1] {fileID};
			CheckoutFilesDialog(fileIDs, targetFolder);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Bring a file from the document repository to a local location and Checkout from the repository
		/// </summary>
		/// <param name="fileIDs"></param>
		/// <param name="targetFolder"></param>
		public void CheckoutFilesDialog(ECMObjectID[] fileIDs, string targetFolder)
		{
			ECMAPILog.LogEntry();
			string[] fileIDStrings = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
			ECMUtilityWrapper ecmUtilityWrapper = GetECMUtility();
			int nErrorCode = 0;
			string bstrError = "";
			// The three false flags turn off recreating the structure, overwriting without a
			// prompt, and skipping the local copy.
			bool bSuccess = ecmUtilityWrapper.CheckoutFilesDialog(m_connection.DomainID, m_connection.UserID,
				fileIDStrings, targetFolder, false, false, false, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Undoes checkout on the given file.
		/// Will succeed if the user trying to do this operation is the one who checked out the file.
		/// </summary>
		/// <param name="fileID"></param>
		/// <returns>enumUndoCheckoutStatus, Successful indicates that undo succeeded.
		/// NoLocalFile indicates undo did not succeed because server has no local copy
		/// LocalFileChanged indicates undo not done because user changed local file.
		/// </returns>
		public enumUndoCheckoutStatus UndoCheckoutFile(ECMObjectID fileID)
		{
			ECMAPILog.LogEntry();
			string documentID = fileID.StringValue;
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("UndoCheckOutFile");
			int nErrorCode = 0;
			string bstrError = "";
			// Starts as Successful. The server writes the real status through the ref parameter.
			enumUndoCheckoutStatus undoCheckoutStatus = enumUndoCheckoutStatus.Successful;
			bool bSuccess = ecmInterface.UndoCheckOutFile(m_magic, m_connection.DomainID, m_connection.UserID,
				documentID, ref undoCheckoutStatus, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
			return undoCheckoutStatus;
		}


		/// <summary>
		/// Undoes checkout on the given files.
		/// Will succeed if the user trying to do this operation is the one who checked out the files.
		/// </summary>
		/// <param name="fileIDs"></param>
		/// <returns>
		/// Array of undoCheckoutStatuses, Successful indicates that undo succeeded.
		/// NoLocalFile indicates undo did not succeed because server has no local copy
		/// LocalFileChanged indicates undo not done because user changed local file.
		/// </returns>
		public enumUndoCheckoutStatus[] UndoCheckoutFiles(ECMObjectID[] fileIDs)
		{
			ECMAPILog.LogEntry();
			string[] fileIDStrings = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("UndoCheckOutFile");
			// The status array is allocated to the same length as the ID array, so the size check
			// below cannot fail as written.
			enumUndoCheckoutStatus[] undoCheckoutStatusArray = new enumUndoCheckoutStatus[fileIDStrings.GetLength(0)];
			int nErrorCode = 0;
			string bstrError = "";
			if (fileIDStrings.GetLength(0) != undoCheckoutStatusArray.GetLength(0))
			{
				ECMResource.GetInfo(ECMErrorCode.ArraysNotSameSize, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			int index = 0;
			// Statuses are stored in the same order as the input IDs. If a file fails, an
			// exception is thrown and the statuses gathered so far are lost.
			foreach (string fileID in fileIDStrings)
			{
				enumUndoCheckoutStatus undoCheckoutStatus = enumUndoCheckoutStatus.Successful;
				bool bSuccess = ecmInterface.UndoCheckOutFile(m_magic, m_connection.DomainID, m_connection.UserID,
					fileID, ref undoCheckoutStatus, ref nErrorCode, ref bstrError);
				if (!bSuccess)
				{
					ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
					ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
				}
				undoCheckoutStatusArray[index] = undoCheckoutStatus;
				index++;
			}
			ECMAPILog.LogExit();
			return undoCheckoutStatusArray;
		}


		/// <summary>
		/// Checks in the given file.
		/// </summary>
		/// <param name="fileID"></param>
		/// <param name="reason">Reason must not be null (to check in a file without a reason, pass in empty string)</param>
		/// <param name="deleteFileAfterUpload">Determines whether file is deleted after upload.</param>
		/// <param name="localFolder">If not empty, any files checked in will be kept in this folder (if deleteFileAfterUpload is false)</param>
		public void CheckinFile(ECMObjectID fileID, string reason, bool deleteFileAfterUpload, string localFolder)
		{
			ECMAPILog.LogEntry();
			ECMObjectID[] fileIDs = new ECMObjectID[1] {fileID};
			CheckinFiles(fileIDs, reason, deleteFileAfterUpload, localFolder);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Checks in the given files, which must all be in the same folder.
		/// </summary>
		/// <param name="fileIDs"></param>
		/// <param name="reason">Reason must not be null (to check in a file without a reason, pass in empty string)</param>
		/// <param name="deleteFileAfterUpload">Determines whether file is deleted after upload.</param>
		/// <param name="localFolder">If not empty, any files checked in will be kept in this folder (if deleteFileAfterUpload is false)</param>
		public void CheckinFiles(ECMObjectID[] fileIDs, string reason, bool deleteFileAfterUpload, string localFolder)
		{
			ECMAPILog.LogEntry();
			string[] fileIDStrings = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
			int nErrorCode = 0;
			string bstrError = "";
			// An empty or null ID list is rejected before any server call is made.
			if (fileIDStrings == null || fileIDStrings.GetLength(0) < 1)
			{
				ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			string folderID = "";
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("GetCommonFolderID");
			// Only the error code is tested, because this call's return value is not read.
			ecmInterface.GetCommonFolderID(m_magic, m_connection.DomainID, m_connection.UserID,
				fileIDStrings, ref folderID, ref nErrorCode, ref bstrError);
			if (nErrorCode != 0)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			// An empty common folder ID means the files are spread across more than one folder.
			// Checkin requires that they all share one folder.
			if (folderID.Length == 0)
			{
				ECMResource.GetInfo(ECMErrorCode.FilesNotInSameFolder, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}

			string serverURL = ecmInterface.ServerURL;
			// Call web service to perform checkin
			ecmInterface = GetValidatedECMInterfaceForMethod("CheckInFiles");
			bool bSuccess = ecmInterface.CheckInFiles(m_magic, m_connection.DomainID, m_connection.UserID,
				folderID, fileIDStrings, reason, deleteFileAfterUpload, localFolder, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Display the checkin form to the user with the necessary information
		/// </summary>
		/// <param name="fileID"></param>
		public void CheckinFileDialog(ECMObjectID fileID)
		{
			ECMAPILog.LogEntry();
			ECMObjectID[] fileIDs = new ECMObjectID[1] {fileID};
			CheckinFilesDialog(fileIDs);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Display the checkin form to the user with the necessary information
		/// </summary>
		/// <param name="fileIDs"></param>
		public void CheckinFilesDialog(ECMObjectID[] fileIDs)
		{
			ECMAPILog.LogEntry();
			string[] fileIDStrings = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
			int nErrorCode = 0;
			string bstrError = "";
			if (fileIDStrings == null || fileIDStrings.GetLength(0) < 1)
			{
				ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			string folderID = "";
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("GetCommonFolderID");
			ecmInterface.GetCommonFolderID(m_magic, m_connection.DomainID, m_connection.UserID,
				fileIDStrings, ref folderID, ref nErrorCode, ref bstrError);
			if (nErrorCode != 0)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			if (folderID.Length == 0)
			{
				ECMResource.GetInfo(ECMErrorCode.FilesNotInSameFolder, ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}

			// The common folder is resolved the same way as in CheckinFiles before the dialog is
			// shown, so mixed folders are rejected before any UI appears.
			ECMUtilityWrapper ecmUtilityWrapper = GetECMUtility();
			bool bSuccess = ecmUtilityWrapper.CheckInFilesDialog(m_connection.DomainID, m_connection.UserID,
				folderID, fileIDStrings, ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Gets the ID of a file based on its folder ID and its name. Folder path and local
		/// file name are parsed out of name if they are present.
		/// </summary>
		/// <param name="folderID">Folder ID corresponding to local folder if name contains path</param>
		/// <param name="name">File name or file path and name</param>
		/// <returns>File ID</returns>
		public ECMObjectID GetFileID(ECMObjectID folderID, String name)
		{
			ECMAPILog.LogEntry();
			IECMInterface ecmInterface = GetValidatedECMInterfaceForMethod("GetObjectIDFromPath");
			string documentPath = GetFullPathFromID(folderID);
			// The path is built as the folder's full path, then a backslash, then name. A name
			// that already includes a sub-path is resolved below that folder. For example, a
			// folder path of A\B and a name of x.txt gives A\B\x.txt.
			documentPath = documentPath + "\\";
			documentPath = documentPath + name;
			int nErrorCode = 0;
			string bstrError = "";
			string locationGUID = "";
			string cabinetGUID = "";
			string drawerGUID = "";
			string folderGUID = "";
			string documentGUID = "";
			bool bSuccess = ecmInterface.GetObjectIDFromPath(m_magic, m_connection.DomainID, m_connection.UserID,
				documentPath, ref locationGUID, ref cabinetGUID, ref drawerGUID, ref folderGUID, ref documentGUID,
				ref nErrorCode, ref bstrError);
			if (!bSuccess)
			{
				ECMException.SetErrorDefaults(ref nErrorCode, ref bstrError);
				ECMException.DoThrow(new ECMException(nErrorCode, bstrError));
			}
			ECMObjectID fileID = null;
			// A path that resolves without a document GUID, such as one naming a folder, returns
			// null rather than an error.
			if (documentGUID.Length > 0)
			{
				fileID = new ECMObjectID(documentGUID);
			}
			ECMAPILog.LogExit();
			return fileID;
		}


		/// <summary>
		/// Indicates the total number of revisions for a file regardless
		/// of visibility of previous revisions....
		/// Exposed to Excel
		/// </summary>
		/// <param name="folderID"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public long GetNumberOfFileRevisions(ECMObjectID folderID, String name)
		{
			ECMAPILog.LogEntry();
			long numRevisions = 0;
			// Any ECMException, including a failed lookup, is swallowed, and the method returns 0.
			// A return of 0 therefore means that the file is missing or the lookup failed, never
			// that a file has zero revisions.
			try
			{
				ECMObjectID fileID = new ECMObjectID();

				// GetFileID returns a new object, so the instance created just above is discarded.
				fileID = GetFileID(folderID, name);

				if (fileID != null && fileID.StringValue.Length > 0)
				{
					// This information is the maximum number of CheckIn revisions...
					FileInfo fileInfo = new FileInfo(this);
					// The folder ID is set alongside the file ID before GetDetails is called, so
					// the details are fetched for this file in this folder.
					fileInfo._FolderID = folderID;
					fileInfo.ID = fileID;
					fileInfo.GetDetails();

					// Ensure we account for the original
					numRevisions = fileInfo.MaxRevisions;
					// One is added to MaxRevisions to count the original upload. For example, a
					// file checked in 3 times after being added reports 4.
					++numRevisions;
				}
			}
			catch (ECMException)
			{
			}

			ECMAPILog.LogExit();
			return numRevisions;
		}
	}
}
