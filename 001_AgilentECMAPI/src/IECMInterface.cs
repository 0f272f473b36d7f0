/*
 * Declares a single contract for a file repository arranged as locations, cabinets, drawers,
 * folders and files, along with users, groups, roles, privileges, activity logs, configuration,
 * download queues and holds. It has no behaviour of its own. Each member other than the ServerURL
 * property takes sMagic first and returns bool. All of those except WireToAPI end with a ref int
 * and ref string pair named for an error code and message. Results come back through ref and out
 * parameters, or through caller-supplied info and collection objects, which are passed by value,
 * so an implementation can change them but never swap them. WireToAPI and Initialize both accept
 * an IECM, but nothing here enforces which is called first.
 */
namespace Agilent.ECMAPI
{
    /// <summary>
    /// No member has a body, so each implementing class must supply all of them. Adding a member
    /// here breaks every existing implementation until that class adds it as well.
    /// </summary>
    public interface IECMInterface
    {
        /// <summary>
        /// This is the only member without sMagic. Nothing in the interface links it to the sECMURL
        /// argument of Initialize or to the sServerURL argument of CloneFolder, so whether those
        /// values agree is up to the implementation.
        /// </summary>
        string ServerURL
        {
            get;
            set;
        }

        /// <summary>
        /// This is the only method without the error code and message pair. A failure here can
        /// reach the caller only as a false return or an exception, never as a code.
        /// </summary>
        bool WireToAPI(string sMagic, IECM oECM);

        /// <summary>
        /// Both iErrorCode and sErrorMessage are ref, so the caller must assign them before the
        /// call, for example 0 and string.Empty. An implementation is not forced to write them, so
        /// the caller's starting values can survive the call unchanged.
        /// </summary>
        bool Initialize(string sMagic, IECM oECM, string sECMURL, bool bServerSide, ref int iErrorCode, ref string sErrorMessage);

        /// <summary>
        /// iActivityID, iObjectType and iLogType are plain ints with no enum behind them, so their
        /// valid values are set by the implementation alone. Nothing returns an ID for the new
        /// entry; the caller learns only the bool and the error pair.
        /// </summary>
        bool AddActivityLogEntry(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sDescription,
            string sReason,
            int iActivityID,
            string sComputerName,
            string sApplication,
            string sObjectID,
            int iObjectType,
            int iLogType,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// AddCabinet, AddDrawer and AddFolder share one shape: a parent ID and a name go in, and
        /// sID comes back by ref. Because sID is ref rather than out, the caller must initialise
        /// it, and a failed call may leave that initial value in place.
        /// </summary>
        bool AddCabinet(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sParentID,
            string sName,
            ref string sID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This has exactly the same signature as AddCabinet and AddFolder. A call aimed at the
        /// wrong level still compiles, so the method name is the only guard.
        /// </summary>
        bool AddDrawer(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sParentID,
            string sName,
            ref string sID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// sLocalInFile is a path on the caller's side and sFolderID names the target. The new
        /// file's ID comes back in sFileID by ref, so the caller must assign it first.
        /// </summary>
        bool AddFile(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sLocalInFile,
            string sFolderID,
            ref string sFileID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool AddFolder(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sParentID,
            string sName,
            ref string sID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Unlike the other Add methods for the hierarchy, this one takes no parent ID. That
        /// matches GetLocations, which also takes no parent.
        /// </summary>
        bool AddLocation(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sName,
            ref string sID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// oPrivilege is passed by value, so the implementation can read it and change its members
        /// but cannot hand back a different object. AddPrivilege, GetPrivilege and UpdatePrivilege
        /// all use this same pattern with IPrivilege.
        /// </summary>
        bool AddPrivilege(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            IPrivilege oPrivilege,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Here the group is an int and the role an IECMObjectID, with no folder ID.
        /// AddPrivilegeToRole, by contrast, takes string folder and role IDs, so callers must
        /// convert between the two ID forms. RemovePrivilegeGroupFromRole mirrors this signature.
        /// </summary>
        bool AddPrivilegeGroupToRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            int groupID,
            IECMObjectID roleID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The privilege is named by IPrivilegeID rather than a full IPrivilege.
        /// RemovePrivilegeFromRole and DeletePrivilege take the same identifier type.
        /// </summary>
        bool AddPrivilegeToRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            string sRoleID,
            IPrivilegeID oPrivilegeID,
            ref int iErrorCode,
            ref string sErrorMessage);

         /// <summary>
         /// sNewRoleID is out, not ref as in AddCabinet. The caller need not initialise it, and the
         /// implementation must assign it before any normal return, including one that returns
         /// false. UpdateRole takes the same three flags but gets an existing sRoleID instead.
         /// </summary>
         bool AddRole(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            string sRoleName,
            string sDescription,
            bool bAvailableInLCDF,
            bool bIsInstrumentRole,
	    bool bIsProjectRole,
            out string sNewRoleID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This takes privateKey in place of a domain and user ID. Its out values errorID,
        /// errorTimeOut and errorCount have the same types as the errorID, errorTime and errorCount
        /// inputs of UpdateSystemErrorLogEntry. Times travel as strings, so their format is fixed
        /// only by the implementation.
        /// </summary>
        bool AddSystemErrorLog(
            string sMagic,
            string privateKey,
            string applicationName,
            string computerName,
            int errorNumber,
            string errorDescription,
            string errorTimeIn,
            out bool isNewError,
            out int errorID,
            out string errorTimeOut,
            out int errorCount,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Per-user settings are keyed by sDomainID, sUserID and sConfigName. GetUserConfiguration
        /// reads one back into an IUserConfiguration, and DeleteUserConfiguration removes it by
        /// name alone.
        /// </summary>
        bool AddUserConfiguration(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sConfigName,
            string sConfigVal,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// A single signature carries both sAddUserID and sAddGroupID, plus a domain name and an NT
        /// user name. Which combination must be filled in is not expressed in the types.
        /// </summary>
        bool AddUserGroupToRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            string sRoleID,
            string sAddUserID,
            string sAddGroupID,
            string sDomainName,
            string sNTUserName,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The array reference is passed by value, so the implementation may change its elements
        /// but cannot replace the caller's array. The resulting group ID comes back in sGroupID by
        /// ref.
        /// </summary>
        bool AssociateFiles(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string[] aFileIDs,
            ref string sGroupID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The group ID goes in by value here, so this call cannot report a changed ID.
        /// DeleteFileAssociationGroup works from the group ID alone, and DoesFileGroupExist tests
        /// it.
        /// </summary>
        bool BreakFileAssociation(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string[] aFileIDs,
            string sGroupID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Unlike CheckoutFiles, check-in names a target folder and a reason.
        /// bDeleteFileAfterUpload and sLocalFolder refer to the caller's side of the transfer.
        /// </summary>
        bool CheckInFiles(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            string[] aFileIDs,
            string sReason,
            bool bDeleteFileAfterUpload,
            string sLocalFolder,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The three flags are independent bools, so any combination compiles. How conflicting
        /// flags combine is decided by the implementation.
        /// </summary>
        bool CheckoutFiles(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string[] aFileIDs,
            string sDownloadPath,
            bool bRecreateOriginalDirectory,
            bool bOverwriteWithoutPrompt,
            bool bDontGetLocalCopy,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This is the only method addressing a folder by path (sFolderPath) rather than by ID. It
        /// also takes its own sServerURL argument alongside the ServerURL property.
        /// </summary>
        bool CloneFolder(
	    string sMagic,
            string sServerURL,
            string sDomainID,
            string sUserID,
            string sFolderPath,
            string sNewName,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// DeleteFile takes one ID and DeleteFiles takes an array. Both require sReason, so a
        /// caller always has to supply some reason string, even an empty one.
        /// </summary>
        bool DeleteFile(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFileID,
            string sReason,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeleteFileAssociationGroup(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sGroupID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeleteFiles(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string[] aFileIDs,
            string sReason,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// DeleteFolder and DeleteFolderDeep have identical signatures. Any difference between them
        /// lives only in the implementation and cannot be seen from a call site.
        /// </summary>
        bool DeleteFolder(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            string sReason,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeleteFolderDeep(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            string sReason,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeletePrivilege(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            IPrivilegeID oPrivilegeID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Unlike RemovePrivilegeGroupFromRole, this one takes a folder ID and no role. The int
        /// groupID is the same type used by AddPrivilegeGroupToRole.
        /// </summary>
        bool DeletePrivilegeGroup(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            int groupID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Both sRoleID and sRoleName are passed. Which one the implementation uses to find the
        /// role is not fixed by the signature.
        /// </summary>
        bool DeleteRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            string sRoleID,
            string sRoleName,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeleteUserConfiguration(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sConfigName,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The type comes back as a bare int in iType by ref. The meaning of each number is defined
        /// outside this interface.
        /// </summary>
        bool DetermineObjectTypeFromID(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string strID,
            ref int iType,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The folder is an IECMObjectID even though its name begins with s. Both out bools must be
        /// assigned before any normal return, so the caller always receives values for them.
        /// </summary>
        bool DoesFileCheckSumMatch(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sPath,
            string sFileName,
            IECMObjectID sFolderID,
            out bool bFileCheckSumMatch,
            out bool bNewFile,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// bExists is ref, separate from the returned bool, so the caller must initialise it. A
        /// false return and a false bExists are different outcomes.
        /// </summary>
        bool DoesFileGroupExist(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sGroupID,
            ref bool bExists,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Apart from identity, the only input is oFileFinder. Any criteria and any results must
        /// therefore pass through that one object.
        /// </summary>
        bool DoSearch(
            string sMagic,
            string sDomainID,
            string sUserID,
            IFileFinder oFileFinder,
            ref int iErrorCode,
            ref string sErrorMessage);

	    /// <summary>
	    /// The two export methods differ only in where the XML goes: this one writes to the
	    /// sTargetFile path, while ExportFileMetadataToXMLString returns it by ref in sXMLOut.
	    /// </summary>
	    bool ExportFileMetadataToXMLFile(
                string sMagic,
                string sDomainID,
                string sUserID,
                string sFileID,
                string sTargetFile,
                ref int iErrorCode,
                ref string sErrorMessage);

	    bool ExportFileMetadataToXMLString(
                string sMagic,
                string sDomainID,
                string sUserID,
                string sFileID,
                ref string sXMLOut,
                ref int iErrorCode,
                ref string sErrorMessage);

	    /// <summary>
	    /// This fills a caller-supplied IFileActivityLogEntries in a single call.
	    /// GetActivityLogByFileIDChunk is the variant that takes a start index and a chunk size.
	    /// </summary>
	    bool GetActivityLogByFileID(
	        string sMagic,
            string sDomainID,
            string sUserID,
            string sFileID,
            IFileActivityLogEntries oFileActivityLogEntries,
            ref int iErrorCode,
            ref string sErrorMessage);

	    /// <summary>
	    /// Dates travel as strings, and the five bools select categories independently. Nothing in
	    /// the types stops a call with every category set to false.
	    /// </summary>
	    bool GetActivityLogEntries(
	        string sMagic,
            string sDomainID,
            string sUserID,
            int iLogType,
            string sObjectID,
            string sFromDatetime,
            string sToDatetime,
            string sUser,
            string sDescription,
            string sReason,
            bool bFiles,
            bool bFolders,
            bool bSystem,
            bool bScheduler,
            bool bInstrument,
            IActivityLogEntries oActivityLogEntries,
            ref int iErrorCode,
            ref string sErrorMessage);

	    /// <summary>
	    /// This adds paging parameters to the GetActivityLogEntries filters. The start index goes
	    /// in by value and comes back through a separate ref, so the caller's input variable is
	    /// never changed. All three ref ints must be assigned before the call. GetDefaultChunkSize
	    /// yields an int of the same type as lChunkSize.
	    /// </summary>
	    bool GetActivityLogEntriesChunk(
	        string sMagic,
            string sDomainID,
            string sUserID,
            int iLogType,
            string sObjectID,
            string sFromDatetime,
            string sToDatetime,
            string sUser,
            string sDescription,
            string sReason,
            bool bFiles,
            bool bFolders,
            bool bSystem,
            bool bScheduler,
            bool bInstrument,
            IActivityLogEntries oActivityLogEntries,
		    int lStartIndexIn,
            int lChunkSize,
		    ref int lStartIndexOut,
		    ref int lMetatableNumber,
			ref int lLastMetatableNumber,
            ref int iErrorCode,
            ref string sErrorMessage);

	    /// <summary>
	    /// Parameter order differs from GetActivityLogEntriesChunk: the entries object comes after
	    /// the three ref ints rather than before the start index. Calls written for one method
	    /// cannot simply be copied to the other.
	    /// </summary>
	    bool GetActivityLogByFileIDChunk(
	        string sMagic,
            string sDomainID,
            string sUserID,
            string sFileID,
		    int lStartIndexIn,
            int lChunkSize,
		    ref int lStartIndexOut,
		    ref int lMetatableNumber,
		    ref int lLastMetatableNumber,
            IFileActivityLogEntries oFileActivityLogEntries,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// GetAllUsersInRole and GetAllGroupsInRole fill the same IUserGroupInfos type. The
        /// collection alone does not record which of the two calls filled it.
        /// </summary>
        bool GetAllUsersInRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sRoleID,
            IUserGroupInfos oUserGroupInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetAllGroupsInRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sRoleID,
            IUserGroupInfos oUserGroupInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Cabinet, drawer, folder and location details all fill the same IFolderInfo. A single
        /// info type therefore represents every level of the hierarchy.
        /// </summary>
        bool GetCabinetDetails(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            IFolderInfo oFolderInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// GetCabinets, GetDrawers, GetFolders and GetFolderInfos share an identical signature
        /// filling IFolderInfos from sParentID. GetLocations omits the parent.
        /// </summary>
        bool GetCabinets(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sParentID,
            IFolderInfos oFolderInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The input is an array of file IDs. A single folder ID comes back in sFolderID by ref.
        /// </summary>
        bool GetCommonFolderID(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string[] aFileIDs,
            ref string sFolderID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This takes a user ID with no domain ID, unlike most calls. The combined form comes back
        /// by ref.
        /// </summary>
        bool GetCompoundUserID(
	    string sMagic,
            string sUserID,
            ref string sCompoundUserID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetDefaultDomainName(
	    string sMagic,
            ref string sDefaultDomainName,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetDefaultChunkSize(
	    string sMagic,
            string sDomainID,
            string sUserID,
            ref int iChunkSize,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// GetDefaultDomainName needs no ID, while this one maps sDomainID to a name. Both return
        /// the name by ref.
        /// </summary>
        bool GetDomainName(
	    string sMagic,
            string sDomainID,
            ref string sDomainName,
            ref int iErrorCode,
            ref string sErrorMessage);

	    /// <summary>
	    /// aDomainNames is ref string[], so the implementation can replace the whole array rather
	    /// than fill it. The caller must assign the variable first, and null satisfies that.
	    /// </summary>
	    bool GetDomainNames(
	        string sMagic,
            bool bExcludeBelvarexDomain,
            ref string[] aDomainNames,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetDrawerDetails(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            IFolderInfo oFolderInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetDrawers(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sParentID,
            IFolderInfos oFolderInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

	    bool GetElectronicSignaturesByFileID(
        	string sMagic,
			string sDomainID,
			string sUserID,
			string sFileID,
	    	IElectronicSignatures oElectronicSignatures,
			ref int iErrorCode,
			ref string sErrorMessage);

	    /// <summary>
	    /// The associations come back as one XML string by ref, not as a typed collection.
	    /// </summary>
	    bool GetFileAssociationsAsXML(
        	string sMagic,
			string sDomainID,
			string sUserID,
            string sFileID,
            ref string sXML,
			ref int iErrorCode,
			ref string sErrorMessage);

	    bool GetFileDetails(
        	string sMagic,
			string sDomainID,
			string sUserID,
	        string sFileID,
	    	IFileInfo oFileInfo,
			ref int iErrorCode,
			ref string sErrorMessage);

	    bool GetFiles(
        	string sMagic,
			string sDomainID,
			string sUserID,
	        string sParentID,
	    	IFileInfos oFileInfos,
			ref int iErrorCode,
			ref string sErrorMessage);

	    /// <summary>
	    /// GetFilesCheckoutDetails selects files by folder and fills IFileInfos.
	    /// GetFilesCheckoutState selects by an ID array and fills a separate IFileStateInfoList
	    /// type.
	    /// </summary>
	    bool GetFilesCheckoutDetails(
        	string sMagic,
			string sDomainID,
			string sUserID,
	        string sFolderID,
	    	IFileInfos oFileInfos,
			ref int iErrorCode,
			ref string sErrorMessage);

	    bool GetFilesCheckoutState(
        	string sMagic,
			string sDomainID,
			string sUserID,
	    	string[] aFileIDs,
	    	IFileStateInfoList oFileStateInfoList,
			ref int iErrorCode,
			ref string sErrorMessage);

        /// <summary>
        /// iSortType is a plain int whose values are not defined here. lTotalCount comes back by
        /// ref beside the returned start index, and both must be initialised.
        /// </summary>
        bool GetFilesChunk(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sParentID,
            int lStartIndexIn,
            int lChunkSize,
            int iSortType,
            ref int lStartIndexOut,
            ref int lTotalCount,
            IFileInfos oFileInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetFolderDetails(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            IFolderInfo oFolderInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetFolderInfos(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sParentID,
            IFolderInfos oFolderInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetFolders(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sParentID,
            IFolderInfos oFolderInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This inserts sLCDFContainerType between sParentID and lStartIndexIn. Positional
        /// arguments copied from GetFilesChunk would therefore shift by one.
        /// </summary>
        bool GetFoldersChunk(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sParentID,
            string sLCDFContainerType,
            int lStartIndexIn,
            int lChunkSize,
            int iSortType,
            ref int lStartIndexOut,
            ref int lTotalCount,
            IFolderInfos oFolderInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// GetFullPathFromID maps an ID to a path. GetObjectIDFromPath goes the other way and
        /// splits the result into five refs, one per level.
        /// </summary>
        bool GetFullPathFromID(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string strID,
            ref string sPath,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The caller's own sDomainID and sUserID are kept separate from the subject being queried
        /// (the ToUse arguments). GetRolesAssignedToUser and GetRolesAssignedToGroup use the same
        /// split with ToTest arguments.
        /// </summary>
        bool GetGroupsForUser(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sDomainIDToUse,
            string sUserIDToUse,
            string sDomainNameToUse,
            IGroupInfos oIGroupInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetLocationDetails(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            IFolderInfo oFolderInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetLocations(
	    string sMagic,
            string sDomainID,
            string sUserID,
            IFolderInfos oFolderInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetLoginXML(
	    string sMagic,
            string sLoginID,
            ref string sOutParamsXML,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Meta data is reached in three steps: GetMetaBases takes no key, GetMetaCategories
        /// narrows by the int metaBaseID, and GetMetaAttributes narrows by the int metaCategoryID.
        /// </summary>
        bool GetMetaAttributes(
	    string sMagic,
            string sDomainID,
            string sUserID,
            int metaCategoryID,
            IMetaAttributes oMetaAttributes,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetMetaBases(
	    string sMagic,
            string sDomainID,
            string sUserID,
            IMetaBases oMetaBases,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetMetaCategories(
	    string sMagic,
            string sDomainID,
            string sUserID,
            int metaBaseID,
            IMetaCategories oMetaCategories,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This takes sPrivateKey instead of a user ID and returns XML by ref. bIncludeSynonyms is
        /// the only option it offers.
        /// </summary>
        bool GetMetaDataAttributes(
	    string sMagic,
            string sDomainID,
            string sPrivateKey,
            bool bIncludeSynonyms,
            ref string sOutputXML,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// All five ID refs must be initialised before the call. Levels the path does not reach may
        /// keep their starting values, since ref does not force the implementation to write them.
        /// </summary>
        bool GetObjectIDFromPath(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFullPath,
            ref string sLocationID,
            ref string sCabinetID,
            ref string sDrawerID,
            ref string sFolderID,
            ref string sFileID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This is the same as GetObjectIDFromPath plus a sRevision string placed between the path
        /// and the refs. The revision's format is set by the implementation.
        /// </summary>
        bool GetObjectIDFromPathWithVersion(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFullPath,
            string sRevision,
            ref string sLocationID,
            ref string sCabinetID,
            ref string sDrawerID,
            ref string sFolderID,
            ref string sFileID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetRolesAssignedToUser(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sDomainIDToTest,
            string sUserIDToTest,
            IRoles oRoles,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetRolesAssignedToGroup(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sDomainIDToTest,
            string sGroupIDToTest,
            IRoles oRoles,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// GetPrivilege fills a single IPrivilege for a folder. GetPrivileges fills the collection,
        /// and GetPrivilegesForRole narrows that collection by a role given as an IECMObjectID.
        /// </summary>
        bool GetPrivilege(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            IPrivilege oPrivilege,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetPrivileges(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            IPrivileges oPrivileges,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetPrivilegesForRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            IECMObjectID roleID,
            IPrivileges oPrivileges,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetRoles(
	    string sMagic,
            string sDomainID,
            string sUserID,
            IRoles oRoles,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The date comes back as an out string. It must be assigned before any normal return, and
        /// its format is fixed only by the implementation.
        /// </summary>
        bool GetServerGMTDate(
	    string sMagic,
            string sDomainID,
            string sUserID,
            out string data,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Reading and writing folder defaults both use IUserDefinedKeyDefaults; the setter is
        /// SetUserDefinedKeyDefaultsForFolder.
        /// </summary>
        bool GetUDKDefaultsForFolder(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            IUserDefinedKeyDefaults oUserDefinedKeyDefaults,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetUserConfiguration(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sConfigName,
            IUserConfiguration oUserConfiguration,
            ref int iErrorCode,
            ref string sErrorMessage);

	    /// <summary>
	    /// Keys are read per file ID here. SetFileUDKs takes IUserDefinedKeys with no file ID, so
	    /// the target must be carried inside that object.
	    /// </summary>
	    bool GetUserDefinedKeysByFileID(
        	string sMagic,
			string sDomainID,
			string sUserID,
            string sFileID,
            IUserDefinedKeys oUserDefinedKeys,
			ref int iErrorCode,
			ref string sErrorMessage);

        /// <summary>
        /// Groups are listed per sDomainName into IGroupInfos. GetUsers has the same shape for
        /// IUserInfos.
        /// </summary>
        bool GetGroupInfos(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sDomainName,
            IGroupInfos oList,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// There is no separate result parameter, so the returned bool is the only channel for the
        /// answer. Telling a denied privilege apart from a failed call depends on iErrorCode.
        /// HasPrivilege_intarray and HasPrivilege_privilegesarray take the same list as int[] or
        /// IPrivileges.
        /// </summary>
        bool HasPrivilege(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            enumPrivilegeType[] privileges,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The active state comes back in an out bool, separate from the call's own result.
        /// </summary>
        bool IsLoginIDActive(
	    string sMagic,
            string sLoginID,
            out bool bUserLoggedIn,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Credentials are passed as plain strings, and the login result returns as an XML string
        /// by ref. LoginUsingLoginID and LoginUsingUserID are the alternatives that take
        /// sPrivateKey.
        /// </summary>
        bool Login(
	    string sMagic,
            string sServerName,
            string sAccountName,
            string sDomainName,
            string sUserName,
            string sPassword,
            string sLoginType,
            ref string sOutputXML,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This takes no domain ID. Its error pair is named iErrCode and sErrMsg but sits in the
        /// same final positions as elsewhere.
        /// </summary>
        bool LogoutAndReleaseLicense(
	    string sMagic,
            string sUserID,
            ref int iErrCode,
            ref string sErrMsg);

        /// <summary>
        /// nOptions is a plain int with no defined values here, and bMoveAllRevs is separate from
        /// it. A reason string is required.
        /// </summary>
        bool MoveFiles(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string[] aFileIDs,
            string sDestinationFolderID,
            bool bMoveAllRevs,
            int nOptions,
            string sReason,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool MoveFolder(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sSourceFolderID,
            string sDestinationFolderID,
            string sReason,
            ref int iErrorCode,
            ref string sErrorMessage);

	    /// <summary>
	    /// A single userID string goes in and five out strings come back. All five must be assigned
	    /// before any normal return.
	    /// </summary>
	    bool ParseUserID(
	        string sMagic,
            string userID,
            out string domainName,
            out string userName,
            out string fullName,
            out string userGUID,
            out string userActivityID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// RemoveGroupFromRole and RemoveUserFromRole both need a folder, a role and a domain name,
        /// in addition to the ID to remove.
        /// </summary>
        bool RemoveGroupFromRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            string sRoleID,
            string sGroupIDToRemove,
            string sDomainName,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool RemovePrivilegeFromRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            string sRoleID,
            IPrivilegeID oPrivilegeID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool RemovePrivilegeGroupFromRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            int groupID,
            IECMObjectID roleID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool RemoveUserFromRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            string sRoleID,
            string sUserIDToRemove,
            string sDomainName,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool RenameFolder(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            string sNewName,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Recipient, subject and body are all plain strings; only the bool and the error pair come
        /// back.
        /// </summary>
        bool SendBelvaRexEmail(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sToEmail,
            string sSubject,
            string sBody,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool SetUserDefinedKeyDefaultsForFolder(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            IUserDefinedKeyDefaults oUserDefinedKeyDefaults,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// status is a ref enum, so the caller must assign a starting value. The implementation may
        /// or may not overwrite it.
        /// </summary>
        bool UndoCheckOutFile(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFileID,
            ref enumUndoCheckoutStatus status,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool UpdatePrivilege(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            IPrivilege oPrivilege,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool UpdateRole(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sFolderID,
            string sRoleID,
            string sRoleName,
            string sDescription,
            bool bAvailableInLCDF,
            bool bIsInstrumentRole,
	    bool bIsProjectRole,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Only privateKey identifies the caller here. The errorID, errorTime and errorCount
        /// arguments match the types returned by AddSystemErrorLog.
        /// </summary>
        bool UpdateSystemErrorLogEntry(
            string sMagic,
            string privateKey,
            int errorID,
            string errorTime,
            int errorCount,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The file is named three ways: sSourcePathAndFile, sSourcePath and sFinalFileName. The
        /// folder is an IECMObjectID rather than a string.
        /// </summary>
        bool UploadFileFromTemp(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sSourcePathAndFile,
            string sFinalFileName,
            string sSourcePath,
            string sOwner,
            IECMObjectID oFolderID,
            string sReason,
	    bool bHaveNewSignature,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// sNTDomainName is separate from sDomainName. The six account values come back as outs,
        /// which must all be assigned before any normal return.
        /// </summary>
        bool ValidateUser(
	    string sMagic,
            string sDomainName,
            string sUserName,
            string sPassword,
            string sNTDomainName,
            out bool userMustChangePwd,
            out string userLastPwdChangeDate,
            out int userPwdExpirationDays,
            out int badLoginAttempts,
            out bool isDisabled,
            out string fullName,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The returned sGroupID is a string, the same type that AreFilesProcessed and
        /// IsFileReadyForView take, and that IsFileInCacheForGroup takes as groupID.
        /// AddFilesToFileDownloadQueue returns one group ID for a whole IFileInfos.
        /// </summary>
        bool AddFileToFileDownloadQueue(
	    string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            out string sGroupID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool AreFilesProcessed(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sGroupID,
            out bool allFilesProcessed,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool IsFileReadyForView(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sGroupID,
            out bool isReadyForView,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This reports two outs: whether the file is in the cache, and fileError as a string. Both
        /// are assigned before any normal return.
        /// </summary>
        bool IsFileInCacheForGroup(
	    string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID fileID,
            string groupID,
            out bool fileInCache,
            out string fileError,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool UpdateFileInCache(
	    string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID fileID,
            out bool fileInCache,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The URL comes back as an out string; the interface does not say how long it remains
        /// valid.
        /// </summary>
        bool GetSecureFileDownload(
	    string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID fileID,
            out string url,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool AddFilesToFileDownloadQueue(
	    string sMagic,
            string sDomainID,
            string sUserID,
            IFileInfos oFileInfos,
            out string sGroupID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// sLastActivity is an out string, so the caller receives a value on every normal return.
        /// </summary>
        bool UpdateActivity(
	    string sMagic,
            string sDomainID,
            string sUserID,
            string sLoginID,
            out string sLastActivity,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// A new login ID and user ID come back by ref alongside the XML, so the caller must
        /// initialise all three.
        /// </summary>
        bool LoginUsingLoginID(
	    string sMagic,
            string sPrivateKey,
            string sLoginID,
            ref string sNewLoginID,
            ref string sNewUserID,
            ref string sOutputXML,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Local and global configuration share one shape but use different enum types,
        /// enumLocalConfigurationType and enumGlobalConfigurationType, so a value meant for one
        /// does not compile against the other. bEncrypt travels with each write.
        /// </summary>
        bool AddLocalConfiguration(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            string sConfigName,
            string sConfigVal,
            enumLocalConfigurationType eDataType,
            bool bEncrypt,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool UpdateLocalConfiguration(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            string sConfigName,
            string sConfigVal,
            enumLocalConfigurationType eDataType,
            bool bEncrypt,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeleteLocalConfiguration(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            string sConfigName,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The decrypt flag controls only the read of a single entry. GetLocalConfigurations takes
        /// no such flag.
        /// </summary>
        bool GetLocalConfiguration(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            string sConfigName,
            bool decrypt,
            ILocalConfiguration oLocalConfiguration,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetLocalConfigurations(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            ILocalConfigurations oLocalConfigurations,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool AddGlobalConfiguration(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            string sConfigName,
            string sConfigVal,
            enumGlobalConfigurationType eDataType,
            bool bEncrypt,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool UpdateGlobalConfiguration(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            string sConfigName,
            string sConfigVal,
            enumGlobalConfigurationType eDataType,
            bool bEncrypt,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeleteGlobalConfiguration(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            string sConfigName,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetGlobalConfiguration(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            string sConfigName,
            bool decrypt,
            IGlobalConfiguration oGlobalConfiguration,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetGlobalConfigurations(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            IGlobalConfigurations oGlobalConfigurations,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool LoginUsingUserID(
            string sMagic,
            string sPrivateKey,
            string sDomainID,
            string sUserID,
            ref string sNewUserID,
            ref string sOutputXML,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This maps a user ID to its domain ID by ref, identified only by sPrivateKey.
        /// </summary>
        bool GetDomainIDForUserID(
            string sMagic,
            string sPrivateKey,
            string sUserID,
            ref string sDomainID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetGeneralConfiguration(
            string sMagic,
            string sDomainID,
            string sUserID,
            IGeneralConfiguration oGeneralConfiguration,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The update takes no domain or user ID; only the IGeneralConfiguration object is passed.
        /// </summary>
        bool UpdateGeneralConfiguration(
            string sMagic,
            IGeneralConfiguration oGeneralConfiguration,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetSystemUDKs(
            string sMagic,
            string sDomainID,
            string sUserID,
            ISystemUDKs oSystemUDKs,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool AddSystemUDK(
            string sMagic,
            string sDomainID,
            string sUserID,
            ISystemUDK oSystemUDK,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool UpdateSystemUDK(
            string sMagic,
            string sDomainID,
            string sUserID,
            ISystemUDK oSystemUDK,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Deleting a system UDK requires a reason, while Add and Update do not.
        /// </summary>
        bool DeleteSystemUDK(
            string sMagic,
            string sDomainID,
            string sUserID,
            ISystemUDK oSystemUDK,
            string sReason,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Add and Remove take the attribute as an int ID and the folder as an IECMObjectID.
        /// </summary>
        bool AddAttributeToFolder(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFolderID,
            int iAttributeID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool RemoveAttributeFromFolder(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFolderID,
            int iAttributeID,
            ref int iErrorCode,
            ref string sErrorMessage);

        #region Administration Methods

        /// <summary>
        /// AddGroup, UpdateGroup and DeleteGroup each take a single IGroupInfo. The group's
        /// identity must therefore be inside that object.
        /// </summary>
        bool AddGroup(
            string sMagic,
            string sDomainID,
            string sUserID,
	    IGroupInfo oGroupInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool UpdateGroup(
            string sMagic,
            string sDomainID,
            string sUserID,
	    IGroupInfo oGroupInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeleteGroup(
            string sMagic,
            string sDomainID,
            string sUserID,
	    IGroupInfo oGroupInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetUsers(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sDomainName,
	    IUserInfos oUserInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool AddUser(
            string sMagic,
            string sDomainID,
            string sUserID,
	    IUserInfo oUserInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool UpdateUser(
            string sMagic,
            string sDomainID,
            string sUserID,
	    IUserInfo oUserInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Both the user and the group are passed as info objects rather than IDs, and the same
        /// applies to RemoveUserFromGroup.
        /// </summary>
        bool AddUserToGroup(
            string sMagic,
            string sDomainID,
            string sUserID,
            IUserInfo oUserInfo,
            IGroupInfo oGroupInfo,
            ref int iErrorCode,
            ref string sErrorMessage);


        bool RemoveUserFromGroup(
            string sMagic,
            string sDomainID,
            string sUserID,
            IUserInfo oUserInfo,
            IGroupInfo oGroupInfo,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// As with HasPrivilege, the answer can only come through the returned bool, since there is
        /// no result parameter.
        /// </summary>
        bool IsUserAdministrator(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sFullUserIDToCheck,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool SetFileUDKs(
            string sMagic,
            string sDomainID,
            string sUserID,
            IUserDefinedKeys oUDKs,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool HasPrivilege_intarray(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            int[] privileges,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool HasPrivilege_privilegesarray(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sObjectID,
            IPrivileges privileges,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// sType is a free-form string, and the new ID returns by ref. Both the role and the LCDF
        /// are IECMObjectID.
        /// </summary>
        bool AddLCDFAccess(
            string sMagic,
            string sDomainID,
            string sUserID,
			string sDomainName,
            string sUserGroupID,
            string sType,
            IECMObjectID oRoleID,
            IECMObjectID oLCDFID,
            ref string sNewID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// This takes neither a domain ID nor a user ID, just the object ID in and the result by
        /// ref.
        /// </summary>
        bool GetLCDFID(
            string sMagic,
            string strObjectID,
            ref string strLCDFID,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The plural form takes only a folder. The singular DeleteRole_UserGroupHasInLCDF adds a
        /// role ID to target one role.
        /// </summary>
        bool DeleteRoles_UserGroupHasInLCDF(
            string sMagic,
            string sDomainID,
            string sUserID,
			string sDomainName,
            string sUserGroupID,
            string sType,
            IECMObjectID oFolderID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeleteRole_UserGroupHasInLCDF(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sDomainName,
            string sUserGroupID,
            string sType,
            IECMObjectID oRoleID,
            IECMObjectID oFolderID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetLCDFAccessData(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFolderID,
            IFolderAccessInfos oFolderAccessInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The setter takes an IECMObjectID array and one date string for all of them.
        /// GetExpiryDateForFile reads one file's date back by ref.
        /// </summary>
        bool SetExpiryDateForFiles(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID[] oFileIDs,
            string sDateTime,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetExpiryDateForFile(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            ref string sDateTime,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// iDialogType is a plain int. Input is given as initXML and configXML, and output comes
        /// back as resultsXML by ref.
        /// </summary>
        bool OpenDialogXML(
            string sMagic,
            string sServerName,
            string sDomainID,
            string sUserID,
            int iDialogType,
            string initXML,
            string configXML,
            ref string resultsXML,
            ref int iErrorCode,
            ref string sErrorMessage);
        
        /// <summary>
        /// ILitigationHolds is filled either for all holds or for one file
        /// (GetLitigationHoldsForFile). IsFileUnderHold reports via a ref bool that the caller must
        /// initialise.
        /// </summary>
        bool GetLitigationHolds(
            string sMagic,
            string sDomainID,
            string sUserID,
            ILitigationHolds oLitigationHolds,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetLitigationHoldsForFile(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            ILitigationHolds oLitigationHolds,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool IsFileUnderHold(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            ref bool bUnderHold,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool AddLitigationHold(
            string sMagic,
            string sDomainID,
            string sUserID,
            ILitigationHold oLitigationHold,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool DeleteLitigationHold(
            string sMagic,
            string sDomainID,
            string sUserID,
            ILitigationHold oLitigationHold,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// Apply and Remove each take a file ID together with the ILitigationHold object. Add and
        /// Delete take the hold alone.
        /// </summary>
        bool ApplyLitigationHold(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            ILitigationHold oLitigationHold,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool RemoveLitigationHold(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            ILitigationHold oLitigationHold,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// The three delete-lock calls take sFSMagic in addition to sMagic, unlike every other
        /// method. IsFileDeleteLocked returns its answer in a ref bool.
        /// </summary>
        bool SetFileDeleteLock(
            string sMagic,
            string sFSMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool RemoveFileDeleteLock(
            string sMagic,
            string sFSMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool IsFileDeleteLocked(
            string sMagic,
            string sFSMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            ref bool bFileDeleteLocked,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// nLevel is a plain int, and bLike selects the matching style for sName; the exact
        /// semantics are set by the implementation.
        /// </summary>
        bool GetFoldersByName(
            string sMagic,
            string sDomainID,
            string sUserID,
            int nLevel,
            string sName,
            bool bLike,
            IFolderInfos oFolderInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        bool GetAllUsersInGroup(
            string sMagic,
            string sDomainID,
            string sUserID,
            string sGroupID,
            string sDomainName,
            IUserInfos oUserInfos,
            ref int iErrorCode,
            ref string sErrorMessage);

        /// <summary>
        /// SetFileReadOnly and AllowFileRevisions each set one bool per file. Neither returns the
        /// previous value.
        /// </summary>
        bool SetFileReadOnly(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            bool bIsReadOnly,
            ref int iErrorCode,
            ref string sErrorMessage);
            
        bool AllowFileRevisions(
            string sMagic,
            string sDomainID,
            string sUserID,
            IECMObjectID oFileID,
            bool bCanHaveRevisions,
            ref int iErrorCode,
            ref string sErrorMessage);
        
        #endregion
    }
}
