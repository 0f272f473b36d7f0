using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
	/// <summary>
	/// Dual interface: COM clients may bind early through the vtable or late through IDispatch
	/// using the DispIds, so member order and DispId values form the contract and must not change
	/// once clients are built against them.
	/// </summary>
	[Guid("E44827BB-E257-4CB3-A10B-8024ADAFE16D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IECMObjectID
	{
		[DispId(100)]
		IECMObjectID ixCopy();
		
		[DispId(101)]
		void ixCopyFrom(IECMObjectID from);
		
		[DispId(102)]
		bool ixEquals(IECMObjectID id);

		[DispId(103)]
		bool IsEmpty();

		[DispId(105)]
		string StringValue
		{
			get;
			set;
		}
	}

	/// <summary>
	/// The "_api" interfaces expose the concrete ECMObjectID type to .NET callers, while the "ix"
	/// members of IECMObjectID take the interface type for COM callers. DispIds start at 1000 so
	/// they never collide with the 100-range of the COM-facing interface.
	/// </summary>
	[Guid("E44827BC-E257-4CB3-A10B-8024ADAFE16D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IECMObjectID_api
	{
		[DispId(1000)]
		ECMObjectID Copy();
		
		[DispId(1001)]
		void CopyFrom(ECMObjectID oFrom);

		/// <summary>
		/// Declaring Equals here does not override Object.Equals(object); it is a separate overload
		/// that takes an ECMObjectID.
		/// </summary>
		[DispId(1002)]
		bool Equals(ECMObjectID id);		
	}
	
	#region IECMResource
	/// <summary>
	/// COM cannot dispatch overloads by name, so each overload of GetStringExt needs its own
	/// DispId. Renumbering either one breaks late-bound callers.
	/// </summary>
	[Guid("E44827B9-E257-4CB3-A10B-8024ADAFE16D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IECMResource
	{
		[DispId(100)]
		string GetStringExt(ECMErrorCode eCode);

		[DispId(101)]
		string GetStringExt(ECMStringCode eCode);
		
		[DispId(102)]
		void GetInfoExt(ECMErrorCode eCode, ref int iErrCode, ref string sErrMessage);
	}
	#endregion

	#region IECM
	/// <summary>
	/// The DispIds in this interface run from 1000 upward and skip 1071, 1072 and 1137 to 1141.
	/// Reusing a skipped number for a new member could clash with clients bound to an earlier
	/// layout, so new members should take numbers after the highest one in use.
	/// </summary>
	[Guid("E44827BA-E257-4CB3-A10B-8024ADAFE16D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IECM_api
	{
		/// <summary>
		/// ECM Connection Object
		/// </summary>
		[DispId(1000)]
		ECMConnection ECMConnection
		{
			get;
			set;
		}
		
		/// <summary>
		/// Gets a dynamic list of all the folders to which the user can access
		/// </summary>
		/// <returns>Dynamic folder list</returns>
		[DispId(1001)]
		FolderInfos GetFolderInfos();

		/// <summary>
		/// Gets a list of folders to which the user can access
		/// </summary>
		/// <param name="dontLoadFromECM">If true, will use cached state instead of getting info from ECM</param>
		/// <returns>Folder list</returns>
		[DispId(1002)]
		FolderInfos GetFolderInfos(bool dontLoadFromECM);

		/// <summary>
		/// Adds a new folder to ECM
		/// </summary>
		/// <param name="parentID">Parent folder to add child. When adding a folder below the root folder, 0 for the ID.</param>
		/// <param name="name">Name of folder to add</param>
		/// <returns></returns>
		[DispId(1003)]
		FolderInfo AddFolder(ECMObjectID parentID, string name);

		/// <summary>
		/// Deletes a folder
		/// </summary>
		/// <param name="id">Folder to delete</param>
		/// <param name="reason">Reason for deleteing folder</param>
		/// <param name="mode">Delete mode [Exact | Like ], Exact = Delete only files with same number passed, Wild/Like = the procedure will delete all modules with similar part numbers entered</param>
		[DispId(1004)]
		void DeleteFolder(ECMObjectID id, string reason, enumDeleteFolderMode mode);
		
		/// <summary>
		/// Renames a folder
		/// </summary>
		/// <param name="id">Folder to rename</param>
		/// <param name="newName">New name</param>
		[DispId(1005)]
		void RenameFolder(ECMObjectID id, string newName);

		/// <summary>
		/// Deletes a file
		/// </summary>
		/// <param name="id">File to delete</param>
		/// <param name="reason">Reason for deleting file</param>
		[DispId(1006)]
		void DeleteFile(ECMObjectID id, string reason);

		/// <summary>
		/// Deletes a set of files
		/// </summary>
		/// <param name="fileIDs">File IDs to delete</param>
		/// <param name="reason">Reason for deleting file</param>
		[DispId(1007)]
		void DeleteFiles(ECMObjectID[] fileIDs, string reason);

		/// <summary>
		/// serverURL and id are both passed in, so the domain is resolved against the given server
		/// and not against the one set on ECMConnection.
		/// </summary>
		[DispId(1008)]
		string GetDomainName(string serverURL, ECMObjectID id);

		/// <summary>
		/// Adds a set of files to ECM
		/// </summary>
		/// <param name="localFilePaths">Absolute paths to files</param>
		/// <param name="targetFolderID">Folder to upload to</param>
		/// <returns>FileInfos</returns>
		[DispId(1009)]
		FileInfos AddFiles(string[] localFilePaths, ECMObjectID targetFolderID);

		/// <summary>
		/// "Dialog" members show UI and block the calling thread until the user closes the dialog,
		/// so they are not for unattended callers.
		/// </summary>
		[DispId(1010)]
		FileInfos AddFilesDialog(ECMObjectID targetFolderID);

		/// <summary>
		/// Retrieve the latest revisions of all files in a given folder to a local location
		/// </summary>
		/// <param name="folderID">Folder to retrieve</param>
		/// <param name="targetFolder">Local target</param>
		/// <param name="recreateDirectoryStructure">true to recreate sub-folders</param>
		/// <param name="overwriteWithoutPrompt">true to overwrite locally if files exist</param>
		[DispId(1011)]
		void RetrieveAllFilesFromFolder(ECMObjectID folderID, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt);

		/// <summary>
		/// Retrieve the latest revisions of all files in a given folder to a local location
		/// </summary>
		/// <param name="folderID">Folder to retrieve</param>
		/// <param name="targetFolder">Local target</param>
		[DispId(1012)]
		void RetrieveAllFilesFromFolderDialog(ECMObjectID folderID, string targetFolder);
		
		/// <summary>
		/// Retrieve file file revision, or checkout an editable copy of the file
		/// </summary>
		/// <param name="fileID">File ID to retrieve</param>
		/// <param name="targetFolder">Local target</param>
		/// <param name="recreateDirectoryStructure">True to recreate sub-folders</param>
		/// <param name="overwriteWithoutPrompt">True to overwrite locally if file exists</param>
		[DispId(1013)]
		void RetrieveFile(ECMObjectID fileID, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt);

		/// <summary>
		/// Retrieve file revisions, or checkout an editable copy of the files
		/// </summary>
		/// <param name="fileIDs">File IDs to retrieve</param>
		/// <param name="targetFolder">Local target</param>
		/// <param name="recreateDirectoryStructure">True to recreate sub-folders</param>
		/// <param name="overwriteWithoutPrompt">True to overwrite locally if files exist</param>
		[DispId(1014)]
		void RetrieveFiles(ECMObjectID[] fileIDs, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt);

		/// <summary>
		/// targetFolder is passed by ref so the dialog can return the local folder the user picked
		/// in place of the value given.
		/// </summary>
		[DispId(1015)]
		void RetrieveFileDialog(ECMObjectID fileID, ref string targetFolder);

		[DispId(1016)]
		void RetrieveFilesDialog(ECMObjectID[] fileIDs, ref string targetFolder);

		/// <summary>
		/// When dontGetLocalCopy is true, the file is checked out without being downloaded.
		/// targetFolder, recreateDirectoryStructure and overwriteWithoutPrompt then have no local
		/// file to act on.
		/// </summary>
		[DispId(1017)]
		void CheckoutFile(ECMObjectID fileID, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt, bool dontGetLocalCopy);

		[DispId(1018)]
		void CheckoutFiles(ECMObjectID[] fileIDs, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt, bool dontGetLocalCopy);

		[DispId(1019)]
		void CheckoutFileDialog(ECMObjectID fileID, string targetFolder);

		[DispId(1020)]
		void CheckoutFilesDialog(ECMObjectID[] fileIDs, string targetFolder);
		
		[DispId(1021)]
		enumUndoCheckoutStatus UndoCheckoutFile(ECMObjectID fileID);
		
		/// <summary>
		/// Returns one status per file ID, so one file can fail without the others failing. Callers
		/// should expect the results in the same order as fileIDs.
		/// </summary>
		[DispId(1022)]
		enumUndoCheckoutStatus[] UndoCheckoutFiles(ECMObjectID[] fileIDs);
		
		[DispId(1023)]
		void CheckinFile(ECMObjectID fileID, string reason, bool deleteFileAfterUpload, string localFolder);
		
		[DispId(1024)]
		void CheckinFiles(ECMObjectID[] fileIDs, string reason, bool deleteFileAfterUpload, string localFolder);
		
		[DispId(1025)]
		void CheckinFileDialog(ECMObjectID fileID);
		
		[DispId(1026)]
		void CheckinFilesDialog(ECMObjectID[] fileIDs);
		
		[DispId(1027)]
		ECMObjectID GetFileID(ECMObjectID folderID, string name);
		
		/// <summary>
		/// The return type is long; on the COM side this is a 64-bit integer, not the 32-bit VB
		/// Long.
		/// </summary>
		[DispId(1028)]
		long GetNumberOfFileRevisions(ECMObjectID folderID, string name);

		[DispId(1029)]
		bool DoesFileExist(ECMObjectID folderID, string name);
		
		[DispId(1030)]
		bool IsFileReadOnly(ECMObjectID folderID, string name);

		[DispId(1031)]
		ECMObjectID GetObjectIDFromPath(string objectPath);

		[DispId(1032)]
		string GetFullPathFromID(ECMObjectID id);

		/// <summary>
		/// revision is a 64-bit number like the count from GetNumberOfFileRevisions, so it can
		/// address the same range of revisions.
		/// </summary>
		[DispId(1033)]
		ECMObjectID GetFileIDFromPathAndVersion(string filePath, long revision);

		[DispId(1034)]
		void GetFilesLinksDialog(ECMObjectID[] fileIDs);

		/// <summary>
		/// expiresDatetime is passed as a string rather than DateTime, so its format is parsed by
		/// the implementation. An empty value is not handled here.
		/// </summary>
		[DispId(1035)]
		string[] GetFilesLinks(ECMObjectID[] fileIDs, bool secure, string expiresDatetime, bool placeInClipboard);

		[DispId(1036)]
		void FilePropertiesDialog(ECMObjectID fileID);

		[DispId(1037)]
		void FolderPropertiesDialog(ECMObjectID folderID);

		[DispId(1038)]
		void ExportFileMetadataToXMLFile(ECMObjectID fileID, string targetFile);
		
		[DispId(1039)]
		string ExportFileMetadataToXMLString(ECMObjectID fileID);

		/// <summary>
		/// newName is passed by ref so the dialog can return the name the user actually entered.
		/// </summary>
		[DispId(1040)]
		ECMObjectID CloneDialog(ECMObjectID folderID, ref String newName);

		[DispId(1041)]
		ECMObjectID Clone(ECMObjectID folderID, string newName);

		[DispId(1042)]
		void RekeyDialog(ECMObjectID[] folderAndFileIDs);

		[DispId(1043)]
		void Rekey(ECMObjectID[] folderAndFileIDs);

		/// <summary>
		/// targetFolderID is passed by ref so the dialog can return the folder the user picked.
		/// </summary>
		[DispId(1044)]
		void MoveFolderDialog(ECMObjectID sourceFolderID, ref ECMObjectID targetFolderID);

		[DispId(1045)]
		void MoveFolder(ECMObjectID sourceFolderID, ECMObjectID targetFolderID, string reason);
		
		[DispId(1046)]
		void MoveFilesDialog(ECMObjectID[] fileIDs, ref ECMObjectID targetFolderID);

		[DispId(1047)]
		void MoveFiles(ECMObjectID[] fileIDs, ECMObjectID targetFolderID, bool moveAllRevs, string reason);

		/// <summary>
		/// Three overloads of FolderPickerDialog share one name, so each carries its own DispId.
		/// The string overload takes paths, and the ObjectID overload takes IDs for the same roles.
		/// </summary>
		[DispId(1048)]
		ECMObjectID FolderPickerDialog(int targetFolderLevel);

		[DispId(1049)]
		ECMObjectID FolderPickerDialog(int targetFolderLevel, ECMObjectID folderToSelect, ECMObjectID rootFolder);

		[DispId(1050)]
		ECMObjectID FolderPickerDialog(int targetFolderLevel, string folderToSelect, string rootFolder);
		
		/// <summary>
		/// HasPrivilege is overloaded three times (enum array, int array, Privileges collection)
		/// under DispIds 1051, 1108 and 1109.
		/// </summary>
		[DispId(1051)]
		bool HasPrivilege(string userID, ECMObjectID objectID, enumPrivilegeType[] privileges);

		[DispId(1052)]
		UserConfiguration GetUserConfiguration(string userID, string configName);
		
		/// <summary>
		/// The user, location and reason come back through out parameters, which COM clients see as
		/// [out] BSTR pointers.
		/// </summary>
		[DispId(1053)]
		void ShowESigDialog(ECMObjectID fileID, out string userID, out string location, out string reason);

		/// <summary>
		/// isNewFile is an out parameter, so it is set by the call even when the checksum
		/// comparison returns false.
		/// </summary>
		[DispId(1054)]
		bool DoesFileCheckSumMatch(string localPath, string fileName, ECMObjectID folderID, out bool isNewFile);

		[DispId(1055)]
		void AddRole(Role role);

		[DispId(1056)]
		void DeleteRole(ECMObjectID roleID);

		[DispId(1057)]
		void UpdateRole(Role role);

		[DispId(1058)]
		void AddPrivilege(Privilege privilege);

		[DispId(1059)]
		void UpdatePrivilege(Privilege privilege);

		[DispId(1060)]
		void AddPrivilegeToRole(PrivilegeID privilegeID, ECMObjectID roleID);

		[DispId(1061)]
		void RemovePrivilegeFromRole(PrivilegeID privilegeID, ECMObjectID roleID);

		[DispId(1062)]
		void AddUserToRole(string userID, string domainName, ECMObjectID roleID);

		[DispId(1063)]
		void AddGroupToRole(string groupID, string domainName, ECMObjectID roleID);

		[DispId(1064)]
		void RemoveUserFromRole(string userID, string domainName, ECMObjectID roleID);

		[DispId(1065)]
		void RemoveGroupFromRole(string groupID, string domainName, ECMObjectID roleID);

		[DispId(1066)]
		Roles GetRolesAssignedToUser(string userID, string domainID);

		[DispId(1067)]
		Roles GetRolesAssignedToGroup(string groupID, string domainID);

		[DispId(1068)]
		UserGroupInfos GetAllUsersInRole(ECMObjectID roleID);

		[DispId(1069)]
		UserGroupInfos GetAllGroupsInRole(ECMObjectID roleID);

		[DispId(1070)]
		GroupInfos GetGroupsForUser(string domainID, string userID, string domainName);

		[DispId(1073)]
		void DeletePrivilege(PrivilegeID privilegeID);

		[DispId(1074)]
		void AddPrivilegeGroup(int groupID, Privileges privileges);

		[DispId(1075)]
		void DeletePrivilegeGroup(int groupID);

		[DispId(1076)]
		void AddPrivilegeGroupToRole(int privilegeGroupID, ECMObjectID roleID);

		[DispId(1077)]
		void RemovePrivilegeGroupFromRole(int privilegeGroupID, ECMObjectID roleID);

		[DispId(1078)]
		void UploadFileFromTemp(string sourcePathAndFile, string finalFileName, string sourcePath, string owner, ECMObjectID folderID, string reason, bool haveNewSignature);

		/// <summary>
		/// The groupID returned here is the key to pass to IsFileInCacheForGroup when polling for
		/// the queued download.
		/// </summary>
		[DispId(1079)]
		void AddFileToFileDownloadQueue(ECMObjectID fileID, out string groupID);

		[DispId(1080)]
		void IsFileInCacheForGroup(ECMObjectID fileID, string groupID, out bool fileInCache, out string fileError);

		[DispId(1081)]
		void UpdateFileInCache(ECMObjectID fileID, out bool fileInCache);

		[DispId(1082)]
		void GetSecureFileDownload(ECMObjectID fileID, out string url);

		[DispId(1083)]
		void AddFilesToFileDownloadQueue(FileInfos fileInfos, out string groupID);

		/// <summary>
		/// When decrypt is false, the configuration values are returned as stored.
		/// </summary>
		[DispId(1084)]
		LocalConfiguration GetLocalConfiguration(string configName, bool decrypt);

		[DispId(1085)]
		GlobalConfiguration GetGlobalConfiguration(string configName, bool decrypt);

		[DispId(1086)]
		GeneralConfiguration GetGeneralConfiguration(string domainID, string userID);

		[DispId(1087)]
		void UpdateGeneralConfiguration(GeneralConfiguration oGeneralConfiguration);

		[DispId(1088)]
		void GetFileLinkDialog(ECMObjectID fileID);

		[DispId(1089)]
		string GetFileLink(ECMObjectID fileID, bool secure, string expiresDatetime, bool placeInClipboard);
		
		[DispId(1090)]
		void MoveFileDialog(ECMObjectID fileID, ref ECMObjectID targetFolderID);
		
		[DispId(1091)]
		void MoveFile(ECMObjectID fileID, ECMObjectID targetFolderID, bool moveAllRevs, string reason);

		[DispId(1092)]
		void RekeyItemDialog(ECMObjectID folderOrFileID);

		[DispId(1093)]
		void RekeyItem(ECMObjectID folderOrFileID);

		[DispId(1094)]
		void AddSystemUDK(SystemUDK systemUDK);

		[DispId(1095)]
		void UpdateSystemUDK(SystemUDK systemUDK);

		[DispId(1096)]
		void DeleteSystemUDK(SystemUDK systemUDK, string reason);

		[DispId(1097)]
		void AddAttributeToFolder(ECMObjectID folderID, int attributeID);

		[DispId(1098)]
		void RemoveAttributeFromFolder(ECMObjectID folderID, int attributeID);

		[DispId(1099)]
		bool DoesFileExist(ECMObjectID fileID);

		[DispId(1100)]
		bool DoesFolderExist(ECMObjectID folderID);

		[DispId(1101)]
		void AddGroup(GroupInfo groupInfo);

		[DispId(1102)]
		void UpdateGroup(GroupInfo groupInfo);

		[DispId(1103)]
		void DeleteGroup(GroupInfo groupInfo);

		[DispId(1104)]
		void AddUser(UserInfo userInfo);

		[DispId(1105)]
		void UpdateUser(UserInfo userInfo);

		[DispId(1106)]
		void AddUserToGroup(UserInfo userInfo,GroupInfo groupInfo);

		[DispId(1107)]
		void RemoveUserFromGroup(UserInfo userInfo, GroupInfo groupInfo);

		[DispId(1108)]
		bool HasPrivilege(string userID, ECMObjectID objectID, int[] privileges);

		[DispId(1109)]
		bool HasPrivilege(string userID, ECMObjectID objectID, Privileges privileges);

		[DispId(1110)]
		void AddUserAccessToFolder(string domainName, string userID, ECMObjectID folderID, ECMObjectID roleID);

		[DispId(1111)]
		void AddGroupAccessToFolder(string domainName, string groupID, ECMObjectID folderID, ECMObjectID roleID);

		[DispId(1112)]
		void RemoveUserAccessRoleFromFolder(string domainName, string userID, ECMObjectID folderID, ECMObjectID roleID);

		[DispId(1113)]
		void RemoveGroupAccessRoleFromFolder(string domainName, string groupID, ECMObjectID folderID, ECMObjectID roleID);

		[DispId(1114)]
		void RemoveAllUserAccessRolesFromFolder(string domainName, string userID, ECMObjectID folderID);

		[DispId(1115)]
		void RemoveAllGroupAccessRolesFromFolder(string domainName, string groupID, ECMObjectID folderID);

		[DispId(1116)]
		void SetExpiryDateForFile(ECMObjectID fileID, String dateTime);

		[DispId(1117)]
		void SetExpiryDateForFiles(ECMObjectID[] fileIDs, String dateTime);

		[DispId(1118)]
		String GetExpiryDateForFile(ECMObjectID fileID);

		[DispId(1119)]
		void SelectFilesDialogXML(enumSelectFilesDialogType dialogType, string initXML, string configXML, ref string resultsXML);

		[DispId(1120)]
		FileInfos SelectFilesDialog(enumSelectFilesDialogType dialogType, ECMObjectID folderToSelect, string fileTypes, bool enableMultiSelect, bool enableSearch, bool enableParentSelect);

		[DispId(1121)]
		void ShowApplyHoldDialog(ECMObjectID[] fileIDs);

		[DispId(1122)]
		void ShowRemoveHoldDialog(ECMObjectID[] fileIDs);

		[DispId(1123)]
		bool IsFileUnderHold(ECMObjectID fileID);

		[DispId(1124)]
		void AddLitigationHold(LitigationHold litigationHold);

		[DispId(1125)]
		void DeleteLitigationHold(LitigationHold litigationHold);

		[DispId(1126)]
		void ApplyLitigationHold(ECMObjectID fileID, LitigationHold litigationHold);

		[DispId(1127)]
		void RemoveLitigationHold(ECMObjectID fileID, LitigationHold litigationHold);

		[DispId(1128)]
		void StartECMClient(ECMObjectID folderToSelect);

		[DispId(1129)]
		void ShowApplyHoldDialog(ECMObjectID fileID);

		[DispId(1130)]
		void ShowRemoveHoldDialog(ECMObjectID fileID);

		/// <summary>
		/// Each delete-lock member takes the same magic string as its first argument, and the lock
		/// operations act on the file selected by that string together with fileID.
		/// </summary>
		[DispId(1131)]
		void SetFileDeleteLock(string magic, ECMObjectID fileID);

		[DispId(1132)]
		void RemoveFileDeleteLock(string magic, ECMObjectID fileID);

		[DispId(1133)]
		bool IsFileDeleteLocked(string magic, ECMObjectID fileID);

		[DispId(1134)]
		void SearchDialog(ECMObjectID folderID, SearchXML searchXML, ref bool cancelled);

		[DispId(1135)]
		FolderInfos GetFoldersByName(int level, string name, bool like);

		[DispId(1136)]
		UserInfos GetAllUsersInGroup(string groupID, string domainName);

		[DispId(1142)]
		void ValidateUDKValue(SystemUDK oSystemUDK, UserDefinedKey oUDK);

		[DispId(1143)]
		void SetFileReadOnly(ECMObjectID oFileID, bool bIsReadOnly);

		[DispId(1144)]
		void AllowFileRevisions(ECMObjectID oFileID, bool bCanHavRevisions);

	    /// <summary>
	    /// Adds a file to ECM
	    /// </summary>
	    /// <param name="localFilePath">Absolute path to file</param>
	    /// <param name="targetFolderID">Folder to upload to</param>
	    /// <returns>FileInfo</returns>
	    [DispId(1145)]
        FileInfo AddFile(string localFilePath, ECMObjectID targetFolderID);

	    /// <summary>
	    /// Adds a set of files to ECM (doesn't ask any questions if a file with the same name already exists)
	    /// </summary>
	    /// <param name="localFilePaths">Absolute paths to files</param>
	    /// <param name="targetFolderID">Folder to upload to</param>
	    /// <returns>FileInfos</returns>
	    [DispId(1146)]
        FileInfos AddFilesDialogNoPicker(string[] localFilePaths, ECMObjectID targetFolderID);
	}
	#endregion

	/// <summary>
	/// IFileActivityLog and IElectronicSignature use GUIDs from a different series than the
	/// E44827Bx family, so they have their own registrations.
	/// </summary>
	[Guid("1EEAC1AB-4F42-4422-BFED-9ADF1C3DB323"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IFileActivityLog
	{
		[DispId(100)]
		IECM ixECMInstance
		{
			get;
			set;
		}

		[DispId(101)]
		string SaveToXML();
		
		[DispId(102)]
		void LoadFromXML(string data);
	}

	[Guid("2A3891F7-B843-4456-84F2-C598283815E0"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IElectronicSignature
	{
		[DispId(100)]
		string SignatureDate
		{
			get;
		}
		
		[DispId(101)]
		string User
		{
			get;
		}

		[DispId(102)]
		string Location
		{
			get;
		}

		[DispId(103)]
		string Reason
		{
			get;
		}

		[DispId(104)]
		string SaveToXML();

		/// <summary>
		/// Loads the electronic signature from a XML string
		/// </summary>
		[DispId(105)]
		void LoadFromXML(string data);

		/// <summary>
		/// The CustomSet_* members set values that are otherwise read-only properties. Each one
		/// returns a bool instead of throwing, so callers must check the result.
		/// </summary>
		[DispId(106)]
		bool CustomSet_SignatureDate(string token, string value);

		[DispId(107)]
		bool CustomSet_User(string token, string value);

		[DispId(108)]
		bool CustomSet_Location(string token, string value);

		[DispId(109)]
		bool CustomSet_Reason(string token, string value);

		[DispId(110)]
		bool CustomSet_Title(string token, string value);
	}

	/// <summary>
	/// Members in the 100 range handle loading and persistence, and those in the 200 range make up
	/// the collection surface. COM clients iterate with ixCount and ixItem.
	/// </summary>
	[Guid("E44827B5-E257-4CB3-A10B-8024ADAFE16D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IElectronicSignatures
	{
		[DispId(100)]
		bool Loaded { get; }

		[DispId(101)]
		IECMObjectID ixFileID { get; }
		
		[DispId(102)]
		IECM ixECMInstance
		{
			get;
			set;
		}

		[DispId(103)]
		void ixLoadFromECM(IECMObjectID fileID);

		[DispId(104)]
		string SaveToXML();

		[DispId(105)]
		void LoadFromXML(string data);

		[DispId(200)]
		int ixCount { get; }
		
		[DispId(201)]
		void ixAdd(IElectronicSignature item);
		
		[DispId(202)]
		void ixRemove(IElectronicSignature item);

		[DispId(203)]
		IElectronicSignature ixItem(int index);
	}

	[Guid("E44827BD-E257-4CB3-A10B-8024ADAFE16D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IElectronicSignatures_api
	{
		/// <summary>
		/// These members carry no DispId, so COM assigns their dispatch IDs automatically, and
		/// late-bound callers should not rely on those IDs.
		/// </summary>
		ElectronicSignature this[int index] { get; set; }

		int Count { get; }

		void Add(ElectronicSignature item);

		void Clear();

		void Remove(ElectronicSignature item);

		void RemoveAt(int iIndex);

		/// <summary>
		/// Redeclaring GetType and ToString makes these Object members visible through the COM
		/// interface.
		/// </summary>
		Type GetType();

		string ToString();

		[DispId(1000)]
		ECMObjectID FileID { get; }

		[DispId(1001)]
		ECM ECMInstance
		{
			get;
			set;
		}

		[DispId(1002)]
		void LoadFromECM(ECMObjectID fileID);
	}


}
