using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Members are bound by the DispId values given here, so late-bound COM callers depend on these
    /// numbers staying fixed. Renumbering or reusing a DispId changes which member an existing
    /// caller reaches. When this interface is exported to COM, overloads that share a .NET name are
    /// given decorated names such as ixGetFolderInfos_2, so each overload has its own DispId and
    /// its own exported name.
    /// </summary>
    public interface IECM
    {
        /// <summary>Factory for IActivityLog</summary>
        [DispId(20)]
        IActivityLog Factory_IActivityLog();

        /// <summary>Factory for IActivityLogEntries</summary>
        [DispId(21)]
        IActivityLogEntries Factory_IActivityLogEntries();

        /// <summary>Factory for IActivityLogEntry</summary>
        [DispId(22)]
        IActivityLogEntry Factory_IActivityLogEntry();

        /// <summary>Factory for IECMConnection</summary>
        [DispId(23)]
        IECMConnection Factory_IECMConnection();

        /// <summary>Factory for IECMException</summary>
        [DispId(24)]
        IECMException Factory_IECMException();

        /// <summary>Factory for IECMObjectID</summary>
        [DispId(25)]
        IECMObjectID Factory_IECMObjectID();

        /// <summary>Factory for IElectronicSignature</summary>
        [DispId(26)]
        IElectronicSignature Factory_IElectronicSignature();

        /// <summary>Factory for IElectronicSignatures</summary>
        [DispId(27)]
        IElectronicSignatures Factory_IElectronicSignatures();

        /// <summary>Factory for IFileActivityLog</summary>
        [DispId(28)]
        IFileActivityLog Factory_IFileActivityLog();

        /// <summary>Factory for IFileActivityLogEntries</summary>
        [DispId(29)]
        IFileActivityLogEntries Factory_IFileActivityLogEntries();

        /// <summary>Factory for IFileActivityLogEntry</summary>
        [DispId(30)]
        IFileActivityLogEntry Factory_IFileActivityLogEntry();

        /// <summary>Factory for IAsyncSearchStatus</summary>
        [DispId(31)]
        IAsyncSearchStatus Factory_IAsyncSearchStatus();

        /// <summary>Factory for IFileFinder</summary>
        [DispId(32)]
        IFileFinder Factory_IFileFinder();

        /// <summary>Factory for IFileGroupInfo</summary>
        [DispId(33)]
        IFileGroupInfo Factory_IFileGroupInfo();

        /// <summary>Factory for IFileGroupInfos</summary>
        [DispId(34)]
        IFileGroupInfos Factory_IFileGroupInfos();

        /// <summary>Factory for IFileInfo</summary>
        [DispId(35)]
        IFileInfo Factory_IFileInfo();

        /// <summary>Factory for IFileInfos</summary>
        [DispId(36)]
        IFileInfos Factory_IFileInfos();

        /// <summary>Factory for IFileKey</summary>
        [DispId(37)]
        IFileKey Factory_IFileKey();

        /// <summary>Factory for IFileKeySet</summary>
        [DispId(38)]
        IFileKeySet Factory_IFileKeySet();

        /// <summary>Factory for IFileKeySets</summary>
        [DispId(39)]
        IFileKeySets Factory_IFileKeySets();

        /// <summary>Factory for IFolderInfo</summary>
        [DispId(40)]
        IFolderInfo Factory_IFolderInfo();

        /// <summary>Factory for IFolderInfos</summary>
        [DispId(41)]
        IFolderInfos Factory_IFolderInfos();

        /// <summary>Factory for IUserConfigurations</summary>
        [DispId(42)]
        IUserConfigurations Factory_IUserConfigurations();

        /// <summary>Factory for IUserConfiguration</summary>
        [DispId(43)]
        IUserConfiguration Factory_IUserConfiguration();

        /// <summary>Factory for IUserDefinedKey</summary>
        [DispId(44)]
        IUserDefinedKey Factory_IUserDefinedKey();

        /// <summary>Factory for IUserDefinedKeyDefault</summary>
        [DispId(45)]
        IUserDefinedKeyDefault Factory_IUserDefinedKeyDefault();

        /// <summary>Factory for IUserDefinedKeyDefaults</summary>
        [DispId(46)]
        IUserDefinedKeyDefaults Factory_IUserDefinedKeyDefaults();

        /// <summary>Factory for IUserDefinedKeys</summary>
        [DispId(47)]
        IUserDefinedKeys Factory_IUserDefinedKeys();

        /// <summary>Factory for IFileStateInfo</summary>
        [DispId(48)]
        IFileStateInfo Factory_IFileStateInfo();

        /// <summary>Factory for IFileStateInfoList</summary>
        [DispId(49)]
        IFileStateInfoList Factory_IFileStateInfoList();

        /// <summary>Factory for IECMResource</summary>
        [DispId(50)]
        IECMResource Factory_IECMResource();

        /// <summary>Factory for IMetaAttribute</summary>
        [DispId(51)]
        IMetaAttribute Factory_IMetaAttribute();

        /// <summary>Factory for IMetaAttributes</summary>
        [DispId(52)]
        IMetaAttributes Factory_IMetaAttributes();

        /// <summary>Factory for IMetaBase</summary>
        [DispId(53)]
        IMetaBase Factory_IMetaBase();

        /// <summary>Factory for IMetaBases</summary>
        [DispId(54)]
        IMetaBases Factory_IMetaBases();

        /// <summary>Factory for IMetaCategory</summary>
        [DispId(55)]
        IMetaCategory Factory_IMetaCategory();

        /// <summary>Factory for IMetaCategories</summary>
        [DispId(56)]
        IMetaCategories Factory_IMetaCategories();

        /// <summary>Factory for IRole</summary>
        [DispId(57)]
        IRole Factory_IRole();

        /// <summary>Factory for IRoles</summary>
        [DispId(58)]
        IRoles Factory_IRoles();


        /// <summary>Factory for IPrivilege</summary>
        [DispId(59)]
        IPrivilege Factory_IPrivilege();

        /// <summary>Factory for IPrivileges</summary>
        [DispId(60)]
        IPrivileges Factory_IPrivileges();

        /// <summary>Factory for IPrivilegeID</summary>
        [DispId(61)]
        IPrivilegeID Factory_IPrivilegeID();

        /// <summary>Factory for IUserGroupInfo</summary>
        [DispId(62)]
        IUserGroupInfo Factory_IUserGroupInfo();

        /// <summary>Factory for IUserGroupInfos</summary>
        [DispId(63)]
        IUserGroupInfos Factory_IUserGroupInfos();

        /// <summary>Factory for IGroupInfo</summary>
        [DispId(64)]
        IGroupInfo Factory_IGroupInfo();

        /// <summary>Factory for IGroupInfos</summary>
        [DispId(65)]
        IGroupInfos Factory_IGroupInfos();

        /// <summary>Factory for ILocalConfigurations</summary>
        [DispId(66)]
        ILocalConfigurations Factory_ILocalConfigurations();

        /// <summary>Factory for ILocalConfiguration</summary>
        [DispId(67)]
        ILocalConfiguration Factory_ILocalConfiguration();

        /// <summary>Factory for IGlobalConfigurations</summary>
        [DispId(68)]
        IGlobalConfigurations Factory_IGlobalConfigurations();

        /// <summary>Factory for IGlobalConfiguration</summary>
        [DispId(69)]
        IGlobalConfiguration Factory_IGlobalConfiguration();

        /// <summary>Factory for IGeneralConfiguration</summary>
        [DispId(70)]
        IGeneralConfiguration Factory_IGeneralConfiguration();

        /// <summary>Factory for IUserInfo</summary>
        [DispId(71)]
        IUserInfo Factory_IUserInfo();

        /// <summary>Factory for IUserInfos</summary>
        [DispId(72)]
        IUserInfos Factory_IUserInfos();

        /// <summary>Factory for IFolderAccessInfo</summary>
        [DispId(73)]
        IFolderAccessInfo Factory_IFolderAccessInfo();

        /// <summary>Factory for IFolderAccessInfos</summary>
        [DispId(74)]
        IFolderAccessInfos Factory_IFolderAccessInfos();

        /// <summary>Factory for ILitigationHold</summary>
        [DispId(75)]
        ILitigationHold Factory_ILitigationHold();

        /// <summary>Factory for ILitigationHolds</summary>
        [DispId(76)]
        ILitigationHolds Factory_ILitigationHolds();

        /// <summary>Factory for ISearchXML</summary>
        [DispId(77)]
        ISearchXML Factory_ISearchXML();

        /// <summary>The IECMConnection used by IECM.</summary>
        [DispId(100)]
        IECMConnection ixECMConnection
        {
            // The getter and the setter share DispId 100, as COM property accessors do.
            get;
            set;
        }

        /// <summary>Return the contents of the root folder (and 1-level of sub-folders).</summary>
        [DispId(101)]
        IFolderInfos ixGetFolderInfos();

        /// <summary>Return the contents of the root folder (and 1-level of sub-folders).</summary>
        [DispId(102)]
        IFolderInfos ixGetFolderInfos(bool dontLoadFromECM);

        /// <summary>Clears the cached folder infos</summary>
        [DispId(103)]
        void ClearFolderInfos();

        /// <summary>Add a new folder</summary>
        [DispId(104)]
        IFolderInfo ixAddFolder(IECMObjectID parentID, string name);

        /// <summary>Delete a folder</summary>
        [DispId(105)]
        void ixDeleteFolder(IECMObjectID id, string reason, enumDeleteFolderMode mode);

        /// <summary>Rename a folder</summary>
        [DispId(106)]
        void ixRenameFolder(IECMObjectID id, string newName);

        /// <summary>Delete a file</summary>
        [DispId(108)]
        void ixDeleteFile(IECMObjectID id, string reason);

        /// <summary>Delete multiple files</summary>
        [DispId(109)]
        void ixDeleteFiles(IECMObjectID[] fileIDs, string reason);

        /// <summary>Return the name of the current domain</summary>
        [DispId(110)]
        string GetDefaultDomainName(string serverURL);

        /// <summary>Retrieve the domain this file is specified by ID</summary>
        [DispId(111)]
        string ixGetDomainName(string serverURL, IECMObjectID id);

        /// <summary>
        /// When excludeDefault is true, the domain reported by GetDefaultDomainName can be left out
        /// of the returned list.
        /// </summary>
        [DispId(112)]
        string[] GetDomainNames(string serverURL, bool excludeDefault);

        /// <summary>Add 1 or more files</summary>
        [DispId(113)]
        IFileInfos ixAddFiles(string[] localFilePaths, IECMObjectID targetFolderID);

        /// <summary>Show an "Add files" dialog (allowing selection of multiple files)</summary>
        [DispId(114)]
        IFileInfos ixAddFilesDialog(IECMObjectID targetFolderID);

        /// <summary>Retrieve every file in a folder without showing the destination and progress dialog.</summary>
        [DispId(115)]
        void ixRetrieveAllFilesFromFolder(
            IECMObjectID folderID,
            string targetFolder,
            bool recreateDirectoryStructure,
            bool overwriteWithoutPrompt);

        /// <summary>Show a "Get files" dialog to retrieve every file in a folder.</summary>
        [DispId(116)]
        void ixRetrieveAllFilesFromFolderDialog(IECMObjectID folderID, string targetFolder);

        /// <summary>Retrieve a single file to a local drive folder without showing the destination and progress dialog.</summary>
        [DispId(117)]
        void ixRetrieveFile(IECMObjectID fileID, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt);

        /// <summary>Retrieve multiple files to a local drive folder without showing the destination and progress dialog.</summary>
        [DispId(118)]
        void ixRetrieveFiles(IECMObjectID[] fileIDs, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt);

        /// <summary>Show a "Save as" dialog to get the local drive folder and file name into which the file overwrites.</summary>
        [DispId(119)]
        void ixRetrieveFileDialog(IECMObjectID fileID, ref string targetFolder);

        /// <summary>Show a "Save as" dialog to get the local drive folder into which multiple files overwrite.</summary>
        [DispId(120)]
        void ixRetrieveFilesDialog(IECMObjectID[] fileIDs, ref string targetFolder);

        /// <summary>Checkout a single file to a local drive folder without getting the latest file and showing the destination and progress dialog.</summary>
        [DispId(121)]
        void ixCheckoutFile(IECMObjectID fileID, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt, bool dontGetLocalCopy);

        /// <summary>Checkout multiple files to a local drive folder without getting the latest file and showing the destination and progress dialog.</summary>
        [DispId(122)]
        void ixCheckoutFiles(IECMObjectID[] fileIDs, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt, bool dontGetLocalCopy);

        /// <summary>Show a "Save as" dialog to get the local drive folder and file name into which the file is checked out.</summary>
        [DispId(123)]
        void ixCheckoutFileDialog(IECMObjectID fileID, string targetFolder);

        /// <summary>Show a "Save as" dialog to get the local drive folder into which multiple files are checked out.</summary>
        [DispId(124)]
        void ixCheckoutFilesDialog(IECMObjectID[] fileIDs, string targetFolder);

        /// <summary>Undo a checkout on the server.</summary>
        [DispId(125)]
        enumUndoCheckoutStatus ixUndoCheckoutFile(IECMObjectID fileID);

        /// <summary>Undo multiple file checkouts on the server.</summary>
        [DispId(126)]
        enumUndoCheckoutStatus[] ixUndoCheckoutFiles(IECMObjectID[] fileIDs);

        /// <summary>Checkin a file without showing a modal progress bar.</summary>
        [DispId(127)]
        void ixCheckinFile(IECMObjectID fileID, string reason, bool deleteFileAfterUpload, string localFolder);

        /// <summary>Checkin multiple files without showing a modal progress bar.</summary>
        [DispId(128)]
        void ixCheckinFiles(IECMObjectID[] fileIDs, string reason, bool deleteFileAfterUpload, string localFolder);

        /// <summary>Show a modal dialog to select a file to checkin.</summary>
        [DispId(129)]
        void ixCheckinFileDialog(IECMObjectID fileID);

        /// <summary>Show a modal dialog to select files to checkin.</summary>
        [DispId(130)]
        void ixCheckinFilesDialog(IECMObjectID[] fileIDs);

        /// <summary>
        /// Looks up a file by the name it has inside the given folder, not by its full path.
        /// </summary>
        [DispId(131)]
        IECMObjectID ixGetFileID(IECMObjectID folderID, String name);

        /// <summary>
        /// Returns a 64-bit count. ixGetNumberOfFileRevisionsAsInt at DispId 236 takes the same
        /// arguments and returns Int32, for callers that cannot handle a 64-bit integer.
        /// </summary>
        [DispId(132)]
        long ixGetNumberOfFileRevisions(IECMObjectID folderID, String name);

        /// <summary>
        /// Checks a file by folder and name. The overload at DispId 226 checks a file by its ID
        /// alone.
        /// </summary>
        [DispId(133)]
        bool ixDoesFileExist(IECMObjectID folderID, String name);

        [DispId(134)]
        bool ixIsFileReadOnly(IECMObjectID folderID, String name);

        /// <summary>
        /// Converts a repository path to an ID. ixGetFullPathFromID converts in the other
        /// direction.
        /// </summary>
        [DispId(135)]
        IECMObjectID ixGetObjectIDFromPath(string objectPath);

        [DispId(136)]
        string ixGetFullPathFromID(IECMObjectID id);

        /// <summary>
        /// The revision is Int64, matching the count returned by ixGetNumberOfFileRevisions.
        /// </summary>
        [DispId(137)]
        IECMObjectID ixGetFileIDFromPathAndVersion(string filePath, Int64 revision);

        /// <summary>
        /// Dialog form of ixGetFilesLinks, which returns the links instead of showing them.
        /// </summary>
        [DispId(138)]
        void ixGetFilesLinksDialog(IECMObjectID[] fileIDs);

        /// <summary>Returns an array of file links.</summary>
        [DispId(139)]
        string[] ixGetFilesLinks(IECMObjectID[] fileIDs, bool secure, string expiresDatetime, bool placeInClipboard);

        /// <summary>Shows a dialog on the file properties.</summary>
        [DispId(140)]
        void ixFilePropertiesDialog(IECMObjectID fileID);

        /// <summary>Shows a dialog on the folder properties.</summary>
        [DispId(141)]
        void ixFolderPropertiesDialog(IECMObjectID folderID);

        /// <summary>Exports the file's metadata to the specified file.</summary>
        [DispId(142)]
        void ixExportFileMetadataToXMLFile(IECMObjectID fileID, string targetFile);

        /// <summary>Returns the file's metadata as XML.</summary>
        [DispId(143)]
        string ixExportFileMetadataToXMLString(IECMObjectID fileID);

        /// <summary>Shows a dialog on allowing the user to clone a folder.</summary>
        [DispId(144)]
        IECMObjectID ixCloneDialog(IECMObjectID folderID, ref string newName);

        /// <summary>Clone a folder by name.</summary>
        [DispId(145)]
        IECMObjectID ixClone(IECMObjectID folderID, string newName);

        /// <summary>Shows a dialog on allowing the user to re-key items in folders.</summary>
        [DispId(146)]
        void ixRekeyDialog(IECMObjectID[] folderAndFileIDs);

        /// <summary>
        /// Re-keys the items without showing the ixRekeyDialog UI.
        /// </summary>
        [DispId(147)]
        void ixRekey(IECMObjectID[] folderAndFileIDs);

        /// <summary>
        /// The folder the user picks comes back through the ref parameter.
        /// ixMoveFolderDialog_strout at DispId 237 returns it as a string, for callers that cannot
        /// pass an object by reference.
        /// </summary>
        [DispId(148)]
        void ixMoveFolderDialog(
            IECMObjectID sourceFolderID,
            ref IECMObjectID targetFolderID);

        /// <summary>
        /// Performs the move without a dialog. The reason string travels with the move request.
        /// </summary>
        [DispId(149)]
        void ixMoveFolder(
            IECMObjectID sourceFolderID,
            IECMObjectID targetFolderID,
            string reason);

        /// <summary>
        /// The chosen target folder is returned through ref. ixMoveFilesDialog_strout at DispId 238
        /// returns it as a string instead.
        /// </summary>
        [DispId(150)]
        void ixMoveFilesDialog(
            IECMObjectID[] fileIDs,
            ref IECMObjectID targetFolderID);

        /// <summary>Moves a file to an alternate folder</summary>
        [DispId(151)]
        void ixMoveFiles(
            IECMObjectID[] fileIDs,
            IECMObjectID targetFolderID,
            bool moveAllRevs,
            string reason);

        /// <summary>Allows the user to select a folder.</summary>
        [DispId(152)]
        IECMObjectID ixFolderPickerDialog(int targetFolderLevel);

        /// <summary>Allows the user to select a folder.</summary>
        [DispId(153)]
        IECMObjectID ixFolderPickerDialog(
            int targetFolderLevel,
            IECMObjectID folderToSelect,
            IECMObjectID rootFolder);

        /// <summary>Allows the user to select a folder.</summary>
        [DispId(154)]
        IECMObjectID ixFolderPickerDialog(
            int targetFolderLevel,
            string folderToSelect,
            string rootFolder);

        /// <summary>
        /// Finds out if the specified user has a specific privilege for a specifed folder.  This is relative to folders.
        /// </summary>
        [DispId(155)]
        bool ixHasPrivilege(
            string userID,
            IECMObjectID objectID,
            enumPrivilegeType[] privileges);

        /// <summary>Set the number of folders retrieved per chunk.</summary>
        [DispId(156)]
        int ChunkSizeFoldersDefault
        {
            // Chunk size for folder retrieval. It pairs with ChunkFoldersByDefault.
            get;
            set;
        }

        /// <summary>Whether folders are retrieved in chunks by default.</summary>
        [DispId(157)]
        bool ChunkFoldersByDefault
        {
            get;
            set;
        }

        /// <summary>
        /// The two time strings serve different purposes: errorTimeIn is passed in, and
        /// errorTimeOut comes back with errorCount. isNewError tells the caller whether a new entry
        /// was created. The errorID that comes back is the key UpdateSystemErrorLogEntry expects.
        /// </summary>
        [DispId(158)]
        void AddSystemErrorLogEntry(
            string applicationName,
            string computerName,
            Int32 errorNumber,
            string errorDescription,
            string errorTimeIn,
            out Boolean isNewError,
            out Int32 errorID,
            out string errorTimeOut,
            out Int32 errorCount);

        /// <summary>
        /// The configuration is keyed by userID and configName. DeleteUserConfiguration and
        /// ixGetUserConfiguration take the same pair.
        /// </summary>
        [DispId(159)]
        void AddUserConfiguration(
            string userID,
            string configName,
            string configValue);

        [DispId(160)]
        void DeleteUserConfiguration(
            string userID,
            string configName);

        /// <summary>
        /// The loginXML returned here is the string form that HasUserTimedOut accepts.
        /// </summary>
        [DispId(161)]
        void GetLoginXML(
            string loginID,
            out string loginXML);

        [DispId(162)]
        string GetAllMetaAttributesAsXML(Boolean includeSynonyms);

        [DispId(163)]
        IUserConfiguration ixGetUserConfiguration(string userID, string configName);

        [DispId(164)]
        Boolean HasUserTimedOut(string loginXML);

        [DispId(165)]
        Boolean IsLoginIDActive(string loginID);

        [DispId(166)]
        void SendBelvaRexEmail(
            string toEmail,
            string subject,
            string body);

        /// <summary>
        /// errorID is the value returned from AddSystemErrorLogEntry.
        /// </summary>
        [DispId(167)]
        void UpdateSystemErrorLogEntry(
            Int32 errorID,
            string errorTime,
            Int32 errorCount);

        /// <summary>
        /// File counterpart of ChunkSizeFoldersDefault. It pairs with ChunkFilesByDefault.
        /// </summary>
        [DispId(168)]
        Int32 ChunkSizeFilesDefault
        {
            get;
            set;
        }

        [DispId(169)]
        Boolean ChunkFilesByDefault
        {
            get;
            set;
        }

        /// <summary>
        /// Chunk size for file activity log entries. It pairs with
        /// ChunkFileActivityLogEntriesByDefault.
        /// </summary>
        [DispId(170)]
        Int32 ChunkSizeFileActivityLogEntriesDefault
        {
            get;
            set;
        }

        [DispId(171)]
        Boolean ChunkFileActivityLogEntriesByDefault
        {
            get;
            set;
        }

        /// <summary>
        /// All account-state details come back through out parameters, so one call reports password
        /// age, expiry days, failed attempts and whether the account is disabled.
        /// </summary>
        [DispId(172)]
        void ValidateUser(
            string domainName,
            string userName,
            string password,
            string NTDomainName,
            out Boolean userMustChangePwd,
            out string userLastPwdChangeDate,
            out Int32 userPwdExpirationDays,
            out Int32 badLoginAttempts,
            out Boolean isDisabled,
            out string fullName);
        

        /// <summary>
        /// isNewFile is returned alongside the match result, so a false result can be told apart
        /// from a file that does not yet exist in the folder.
        /// </summary>
        [DispId(173)]
        bool ixDoesFileCheckSumMatch(
            string localPath,
            string fileName,
            IECMObjectID folderID,
            out bool isNewFile);

        /// <summary>
        /// Roles are added, updated and deleted as whole IRole objects, but deleted by ID alone.
        /// </summary>
        [DispId(174)]
        void ixAddRole(IRole role);
        
        [DispId(175)]
        void ixDeleteRole(IECMObjectID roleID);
        
        [DispId(176)]
        void ixUpdateRole(IRole role);

        [DispId(177)]
        void ixAddPrivilege(IPrivilege privilege);
        
        [DispId(178)]
        void ixDeletePrivilege(IPrivilegeID privilegeID);

        [DispId(179)]
        void ixUpdatePrivilege(IPrivilege privilege);

        [DispId(180)]
        void ixAddPrivilegeToRole(IPrivilegeID privilegeID, IECMObjectID roleID);

        [DispId(181)]
        void ixRemovePrivilegeFromRole(IPrivilegeID privilegeID, IECMObjectID roleID);

        /// <summary>
        /// Users and groups are identified by ID together with a domain name, so the same ID in
        /// another domain is a different principal.
        /// </summary>
        [DispId(182)]
        void ixAddUserToRole(string userID, string domainName, IECMObjectID roleID);

        [DispId(183)]
        void ixAddGroupToRole(string groupID, string domainName, IECMObjectID roleID);

        [DispId(184)]
        void ixRemoveUserFromRole(string userID, string domainName, IECMObjectID roleID);

        [DispId(185)]
        void ixRemoveGroupFromRole(string groupID, string domainName, IECMObjectID roleID);

        /// <summary>
        /// This parameter is a domain ID, while the membership methods above take a domain name.
        /// </summary>
        [DispId(186)]
        IRoles ixGetRolesAssignedToUser(string userID, string domainID);

        [DispId(187)]
        IRoles ixGetRolesAssignedToGroup(string groupID, string domainID);

        [DispId(188)]
        IUserGroupInfos ixGetAllUsersInRole(IECMObjectID roleID);

        [DispId(189)]
        IUserGroupInfos ixGetAllGroupsInRole(IECMObjectID roleID);

        [DispId(190)]
        IGroupInfos ixGetGroupsForUser(string domainID, string userID, string domainName);

        /// <summary>
        /// Privilege groups use Int32 IDs, unlike the IECMObjectID used for roles.
        /// </summary>
        [DispId(191)]
        void ixAddPrivilegeGroup(Int32 groupID, IPrivileges privileges);

        [DispId(192)]
        void ixDeletePrivilegeGroup(Int32 groupID);

        [DispId(193)]
        void ixAddPrivilegeGroupToRole(Int32 privilegeGroupID, IECMObjectID roleID);

        [DispId(194)]
        void ixRemovePrivilegeGroupFromRole(Int32 privilegeGroupID, IECMObjectID roleID);

        /// <summary>
        /// The file is uploaded from sourcePathAndFile and stored under finalFileName in folderID.
        /// </summary>
        [DispId(195)]
        void ixUploadFileFromTemp(
            string sourcePathAndFile, 
            string finalFileName, 
            string sourcePath, 
            string owner, 
            IECMObjectID folderID, 
            string reason, 
            Boolean haveNewSignature);

        /// <summary>
        /// The groupID that comes back identifies the queued download. It is the value
        /// AreFilesProcessed, IsFileReadyForView and ixIsFileInCacheForGroup expect.
        /// </summary>
        [DispId(196)]
        void ixAddFileToFileDownloadQueue(IECMObjectID fileID, out string groupID);

        /// <summary>
        /// Polls the queue group returned by ixAddFileToFileDownloadQueue or
        /// ixAddFilesToFileDownloadQueue.
        /// </summary>
        [DispId(197)]
        void AreFilesProcessed(string groupID, out Boolean allFilesProcessed);

        [DispId(198)]
        void IsFileReadyForView(string groupID, out Boolean allFilesInCache);

        /// <summary>
        /// fileError reports a per-file problem within the group, alongside the cache flag.
        /// </summary>
        [DispId(199)]
        void ixIsFileInCacheForGroup(
            IECMObjectID fileID,
            string groupID,
            out Boolean fileInCache,
            out string fileError);

        [DispId(200)]
        void ixUpdateFileInCache(
            IECMObjectID fileID,
            out Boolean fileInCache);

        [DispId(201)]
        void ixGetSecureFileDownload(
            IECMObjectID fileID,
            out string url);

        /// <summary>
        /// The encrypt flag chosen when a value is stored pairs with the decrypt flag on
        /// ixGetLocalConfiguration.
        /// </summary>
        [DispId(202)]
        void AddLocalConfiguration(
            string configName,
            string configValue,
            enumLocalConfigurationType dataType,
            Boolean encrypt);

        [DispId(203)]
        void UpdateLocalConfiguration(
            string configName,
            string configValue,
            enumLocalConfigurationType dataType,
            Boolean encrypt);

        [DispId(204)]
        void DeleteLocalConfiguration(string configName);

        [DispId(205)]
        ILocalConfiguration ixGetLocalConfiguration(
            string configName,
            Boolean decrypt);

        /// <summary>
        /// Global counterpart of AddLocalConfiguration. Its value type comes from
        /// enumGlobalConfigurationType.
        /// </summary>
        [DispId(206)]
        void AddGlobalConfiguration(
            string configName,
            string configValue,
            enumGlobalConfigurationType dataType,
            Boolean encrypt);

        [DispId(207)]
        void UpdateGlobalConfiguration(
            string configName,
            string configValue,
            enumGlobalConfigurationType dataType,
            Boolean encrypt);

        [DispId(208)]
        void DeleteGlobalConfiguration(string configName);

        /// <summary>
        /// decrypt pairs with the encrypt flag used when the value was stored.
        /// </summary>
        [DispId(209)]
        IGlobalConfiguration ixGetGlobalConfiguration(
            string configName,
            Boolean decrypt);

        /// <summary>
        /// General configuration is scoped by both domain ID and user ID.
        /// </summary>
        [DispId(210)]
        IGeneralConfiguration ixGetGeneralConfiguration(
            string domainID,
            string userID);

        [DispId(211)]
        void ixUpdateGeneralConfiguration(IGeneralConfiguration oGeneralConfiguration);

        /// <summary>
        /// Bulk form of ixAddFileToFileDownloadQueue. One groupID covers every file in fileInfos.
        /// </summary>
        [DispId(212)]
        void ixAddFilesToFileDownloadQueue(IFileInfos fileInfos, out string groupID);

        [DispId(213)]
        void ixGetFileLinkDialog(IECMObjectID fileID);

        /// <summary>
        /// Single-file form of ixGetFilesLinks. expiresDatetime is passed as a string.
        /// </summary>
        [DispId(214)]
        string ixGetFileLink(IECMObjectID fileID, bool secure, string expiresDatetime, bool placeInClipboard);

        /// <summary>
        /// The chosen target comes back through ref. ixMoveFileDialog_strout at DispId 239 returns
        /// it as a string instead.
        /// </summary>
        [DispId(215)]
        void ixMoveFileDialog(
            IECMObjectID fileID,
            ref IECMObjectID targetFolderID);

        /// <summary>
        /// moveAllRevs selects whether every revision moves with the file.
        /// </summary>
        [DispId(216)]
        void ixMoveFile(
            IECMObjectID fileID,
            IECMObjectID targetFolderID,
            bool moveAllRevs,
            string reason);

        [DispId(217)]
        void ixRekeyItemDialog(IECMObjectID folderOrFileID);

        [DispId(218)]
        void ixRekeyItem(IECMObjectID folderOrFileID);

        [DispId(219)]
        ISystemUDK Factory_ISystemUDK();

        [DispId(220)]
        ISystemUDKs Factory_ISystemUDKs();

        [DispId(221)]
        void ixAddSystemUDK(ISystemUDK systemUDK);

        [DispId(222)]
        void ixUpdateSystemUDK(ISystemUDK systemUDK);

        [DispId(223)]
        void ixDeleteSystemUDK(ISystemUDK systemUDK, string reason);

        [DispId(224)]
        void ixAddAttributeToFolder(IECMObjectID folderID, Int32 attributeID);

        [DispId(225)]
        void ixRemoveAttributeFromFolder(IECMObjectID folderID, Int32 attributeID);

        /// <summary>
        /// Overload by file ID. The by-name overload is at DispId 133.
        /// </summary>
        [DispId(226)]
        bool ixDoesFileExist(IECMObjectID fileID);

        [DispId(227)]
        bool ixDoesFolderExist(IECMObjectID folderID);

        [DispId(228)]
        void ixAddGroup(IGroupInfo groupInfo);

        [DispId(229)]
        void ixUpdateGroup(IGroupInfo groupInfo);

        [DispId(230)]
        void ixDeleteGroup(IGroupInfo groupInfo);

        [DispId(231)]
        void ixAddUser(IUserInfo userInfo);

        [DispId(232)]
        void ixUpdateUser(IUserInfo userInfo);

        [DispId(233)]
        void ixAddUserToGroup(IUserInfo userInfo, IGroupInfo groupInfo);

        [DispId(234)]
        void ixRemoveUserFromGroup(IUserInfo userInfo, IGroupInfo groupInfo);

        [DispId(235)]
        bool IsUserAdministrator(string fullUserIDToCheck);

        /// <summary>
        /// DispIds 1071 and 1072 lie outside the surrounding sequence. They must keep these exact
        /// values.
        /// </summary>
        [DispId(1071)]
        string GetServerGMTDate();

        /// <summary>
        /// Splits a single userID string into its parts through out parameters.
        /// </summary>
        [DispId(1072)]
        void ParseUserID(
            string userID,
            out string domainName,
            out string userName,
            out string fullName,
            out string userGUID,
            out string userActivityID);

        [DispId(236)]
        int ixGetNumberOfFileRevisionsAsInt(IECMObjectID folderID, string name);
        /// <summary>
        /// The chosen folder is returned as a string in targetFolderIDOut, not as an IECMObjectID.
        /// </summary>
        [DispId(237)]
        void ixMoveFolderDialog_strout(
            IECMObjectID sourceFolderID,
            IECMObjectID targetFolderID,
            ref string targetFolderIDOut);

        [DispId(238)]
        void ixMoveFilesDialog_strout(
            IECMObjectID[] fileIDs,
            IECMObjectID targetFolderID,
            ref string targetFolderIDOut);

        [DispId(239)]
        void ixMoveFileDialog_strout(
            IECMObjectID fileID,
            IECMObjectID targetFolderID,
            ref string targetFolderIDOut);

        /// <summary>
        /// Overload taking raw integer privilege codes, for callers that cannot pass the enum array
        /// used at DispId 155.
        /// </summary>
        [DispId(240)]
        bool ixHasPrivilege(
            string userID,
            IECMObjectID objectID,
            int[] privileges);

        /// <summary>
        /// Overload taking an IPrivileges collection.
        /// </summary>
        [DispId(241)]
        bool ixHasPrivilege(
            string userID,
            IECMObjectID objectID,
            IPrivileges privileges);

        [DispId(242)]
        void ixAddUserAccessToFolder(
            string domainName,
            string userID,
            IECMObjectID folderID,
            IECMObjectID roleID);

        /// <summary>
        /// Although the parameter is named userID, it is passed with a group access call.
        /// </summary>
        [DispId(243)]
        void ixAddGroupAccessToFolder(
            string domainName,
            string userID,
            IECMObjectID folderID,
            IECMObjectID roleID);

        [DispId(244)]
        void ixRemoveUserAccessRoleFromFolder(
            string domainName,
            string userID,
            IECMObjectID folderID,
            IECMObjectID roleID);

        [DispId(245)]
        void ixRemoveGroupAccessRoleFromFolder(
            string domainName,
            string groupID,
            IECMObjectID folderID,
            IECMObjectID roleID);

        /// <summary>
        /// Removes every role the user holds on the folder, so no role ID is needed.
        /// </summary>
        [DispId(246)]
        void ixRemoveAllUserAccessRolesFromFolder(
            string domainName,
            string userID,
            IECMObjectID folderID);

        [DispId(247)]
        void ixRemoveAllGroupAccessRolesFromFolder(
            string domainName,
            string groupID,
            IECMObjectID folderID);

        /// <summary>
        /// The expiry date is passed as a string. ixGetExpiryDateForFile also returns a string.
        /// </summary>
        [DispId(248)]
        void ixSetExpiryDateForFile(IECMObjectID fileID, string dateTime);

        [DispId(249)]
        void ixSetExpiryDateForFiles(IECMObjectID[] fileIDs, string dateTime);

        [DispId(250)]
        string ixGetExpiryDateForFile(IECMObjectID fileID);

        /// <summary>
        /// fileTypes is a string filter. The three flags switch multi-select, search and
        /// parent-folder selection on or off.
        /// </summary>
        [DispId(251)]
        IFileInfos ixSelectFilesDialog(
            enumSelectFilesDialogType dialogType,
            IECMObjectID folderToSelect,
            string fileTypes,
            bool enableMultiSelect,
            bool enableSearch,
            bool enableParentSelect);


        /// <summary>
        /// Array overload. The single-ID overload is at DispId 261.
        /// </summary>
        [DispId(252)]
        void ixShowApplyHoldDialog(IECMObjectID[] fileIDs);

        /// <summary>
        /// Array overload. The single-ID overload is at DispId 262.
        /// </summary>
        [DispId(253)]
        void ixShowRemoveHoldDialog(IECMObjectID[] fileIDs);

        [DispId(254)]
        bool ixIsFileUnderHold(IECMObjectID fileID);

        [DispId(255)]
        void ixAddLitigationHold(ILitigationHold litigationHold);

        [DispId(256)]
        void ixDeleteLitigationHold(ILitigationHold litigationHold);

        [DispId(257)]
        void ixApplyLitigationHold(IECMObjectID fileID, ILitigationHold litigationHold);

        [DispId(258)]
        void ixRemoveLitigationHold(IECMObjectID fileID, ILitigationHold litigationHold);

        [DispId(259)]
        void ixStartECMClient(IECMObjectID folderToSelect);

        /// <summary>
        /// Results come back as XML through resultsXML, not as an IFileInfos like
        /// ixSelectFilesDialog returns.
        /// </summary>
        [DispId(260)]
        void ixSelectFilesDialogXML(
            enumSelectFilesDialogType dialogType,
            string initXML,
            string configXML,
            ref string resultsXML);

        [DispId(261)]
        void ixShowApplyHoldDialog(IECMObjectID fileID);

        [DispId(262)]
        void ixShowRemoveHoldDialog(IECMObjectID fileID);

        [DispId(263)]
        void ixSetFileDeleteLock(
            string magic,
            IECMObjectID fileID);

        [DispId(264)]
        void ixRemoveFileDeleteLock(
            string magic,
            IECMObjectID fileID);

        [DispId(265)]
        Boolean ixIsFileDeleteLocked(
            string magic,
            IECMObjectID fileID);

        /// <summary>
        /// cancelled is set through ref, so the caller can tell a dismissed dialog from a completed
        /// search.
        /// </summary>
        [DispId(266)]
        void ixSearchDialog(
            IECMObjectID folderID,
            ISearchXML searchXML,
            ref bool cancelled);

        /// <summary>
        /// The like flag chooses pattern matching over exact name matching.
        /// </summary>
        [DispId(267)]
        IFolderInfos ixGetFoldersByName(int level, string name, bool like);

        [DispId(268)]
        IUserInfos ixGetAllUsersInGroup(string groupID, string domainName);

        [DispId(279)]
        void ixValidateUDKValue(ISystemUDK oSystemUDK, IUserDefinedKey oUDK);

        [DispId(280)]
        void ixSetFileReadOnly(IECMObjectID oFileID, bool bIsReadOnly);
        
        [DispId(281)]
        void ixAllowFileRevisions(IECMObjectID oFileID, bool bCanHaveRevisions);

        /// <summary>
        /// A method with a single bool argument, not a property, so it sets state but has no
        /// getter.
        /// </summary>
        [DispId(282)]
        void RunningOnServer(bool value);

        /// <summary>
        /// The path array is passed by ref, so its contents may differ after the call.
        /// </summary>
        [DispId(283)]
        IFileInfos ixAddFiles2(
            ref string[] localFilePaths,
            IECMObjectID targetFolderID);

        /// <summary>
        /// Single-file form. It returns one IFileInfo instead of a collection.
        /// </summary>
        [DispId(284)]
        IFileInfo ixAddFile(
            string localFilePath,
            IECMObjectID targetFolderID);

        /// <summary>
        /// Takes the paths directly, where ixAddFilesDialog has the user pick them.
        /// </summary>
        [DispId(285)]
        IFileInfos ixAddFilesDialogNoPicker(
            string[] localFilePaths,
            IECMObjectID targetFolderID);
    }
}
