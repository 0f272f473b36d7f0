/*
 * Declares the COM-facing contracts for the ECM objects: single records such as folders, folder
 * access entries, groups, litigation holds, configuration entries and file states, plus the
 * collections that hold them. Each member carries a DispId, so late-bound COM callers reach it by
 * that number, and renumbering a member breaks them. Most of these objects expose an ixECMInstance
 * property holding an IECM reference. All but IFileStateInfoList pair SaveToXML with LoadFromXML
 * for a string round trip. Members prefixed ix take or return interface types, and the _api
 * companions give the same operations typed against concrete classes.
 */
using System;
using System.Runtime.InteropServices;
namespace Agilent.ECMAPI
{
    /// <summary>
    /// Collection of IFileKeySet items that can be filled from the ECM for one file ID, from XML,
    /// or item by item, and searched either by a filter string or by key type.
    /// </summary>
    public interface IFileKeySets
    {
        [DispId(100)]
        IECM ixECMInstance { get; set; }

        [DispId(101)]
        bool Loaded { get; }

        [DispId(102)]
        void ixLoadFromECM(IECMObjectID fileID);

        /// <summary>
        /// SaveToXML returns a string that LoadFromXML accepts; the shape of that XML is fixed by
        /// the implementing class, not by this contract.
        /// </summary>
        [DispId(103)]
        string SaveToXML();

        [DispId(104)]
        void LoadFromXML(string data);

        [DispId(105)]
        IFileKeySet ixGetFileKeySetByFilter(string filter);

        [DispId(106)]
        IFileKeySet ixGetFileKeySetByKeyType(string keytype);

        /// <summary>
        /// Each collection interface in this file uses DispIds 200 to 203 for count, add, remove
        /// and item by int index; keep that block unchanged so late-bound callers keep binding to
        /// it.
        /// </summary>
        [DispId(200)]
        int ixCount { get; }

        [DispId(201)]
        void ixAdd(IFileKeySet item);

        [DispId(202)]
        void ixRemove(IFileKeySet item);

        [DispId(203)]
        IFileKeySet ixItem(int index);
    }

    /// <summary>
    /// Has no ixECMInstance, so through this interface the object exposes only a string file ID and
    /// two int states that travel through XML.
    /// </summary>
    public interface IFileStateInfo
    {
        [DispId(100)]
        string FileID { get; set; }

        [DispId(101)]
        int CheckedOutState { get; set; }

        [DispId(102)]
        int UndoCheckOutState { get; set; }

        [DispId(103)]
        string SaveToXML();

        [DispId(104)]
        void LoadFromXML(string sData);
    }

    public interface IFileStateInfoList
    {
        /// <summary>
        /// These two members carry no DispId, so the interop layer assigns their dispatch IDs
        /// itself; their typed twins in IFileStateInfoList_api are pinned at 1000 and 1001.
        /// ixAddItem is a second add entry point beside ixAdd.
        /// </summary>
        void ixAddItem(IFileStateInfo pItem);
        IFileStateInfo ixFindInfoByFileID(string pszFileID);

        [DispId(200)]
        int ixCount { get; }

        [DispId(201)]
        void ixAdd(IFileStateInfo item);

        [DispId(202)]
        void ixRemove(IFileStateInfo item);

        [DispId(203)]
        IFileStateInfo ixItem(int index);
    }

    /// <summary>
    /// Every data property here is get-only; the only way this interface offers to change one is
    /// the matching CustomSet_* method, which takes a string token with the new value and returns a
    /// bool.
    /// </summary>
    public interface IFolderAccessInfo
    {
        [DispId(100)]
        enumFolderAccessInfoType Type { get; }

        [DispId(101)]
        string ID { get; }

        [DispId(102)]
        string DomainID { get; }

        [DispId(103)]
        string UserID { get; }

        [DispId(104)]
        string GroupID { get; }

        [DispId(105)]
        string UserName { get; }

        [DispId(106)]
        string GroupName { get; }

        [DispId(107)]
        string RoleID { get; }

        [DispId(108)]
        string RoleName { get; }

        /// <summary>
        /// DispIds 109 and 123 are not assigned in this interface, so the numbering has gaps; any
        /// new member must still avoid every number already taken here.
        /// </summary>
        [DispId(110)]
        string DomainName { get; }

        [DispId(111)]
        IECM ixECMInstance { get; set; }

        [DispId(112)]
        string SaveToXML();

        [DispId(113)]
        void LoadFromXML(string data);

        [DispId(114)]
        bool CustomSet_Type(string token, enumFolderAccessInfoType value);

        [DispId(115)]
        bool CustomSet_ID(string token, string value);

        [DispId(116)]
        bool CustomSet_DomainID(string token, string value);

        [DispId(117)]
        bool CustomSet_UserID(string token, string value);

        [DispId(118)]
        bool CustomSet_GroupID(string token, string value);

        [DispId(119)]
        bool CustomSet_UserName(string token, string value);

        [DispId(120)]
        bool CustomSet_GroupName(string token, string value);

        [DispId(121)]
        bool CustomSet_RoleID(string token, string value);

        [DispId(122)]
        bool CustomSet_RoleName(string token, string value);

        [DispId(124)]
        bool CustomSet_DomainName(string token, string value);

        /// <summary>
        /// The only CustomSet_* here that takes an IECMObjectID; it pairs with the get-only
        /// ixFolderID at the end of the interface.
        /// </summary>
        [DispId(125)]
        bool CustomSet_FolderID(string token, IECMObjectID value);

        [DispId(126)]
        IECMObjectID ixFolderID { get; }
    }

    public interface IFolderAccessInfos
    {
        [DispId(101)]
        IECM ixECMInstance { get; set; }

        [DispId(107)]
        string SaveToXML();

        [DispId(108)]
        void LoadFromXML(string data);

        /// <summary>
        /// Loading takes a domain ID, a user ID and a folder ID together, so one call is scoped by
        /// all three.
        /// </summary>
        [DispId(109)]
        void ixLoadFromECM(string domainID, string userID, IECMObjectID folderID);

        [DispId(200)]
        int ixCount { get; }

        [DispId(201)]
        void ixAdd(IFolderAccessInfo item);

        [DispId(202)]
        void ixRemove(IFolderAccessInfo item);

        [DispId(203)]
        IFolderAccessInfo ixItem(int index);
    }

    /// <summary>
    /// Folder node: ixParentFolder and ixParentID refer upward, while ixGetFolderInfos and
    /// ixGetFileInfos return collections of child folders and files.
    /// </summary>
    public interface IFolderInfo
    {
        [DispId(100)]
        string Name { get; set; }

        [DispId(101)]
        IECMObjectID ixID { get; set; }

        /// <summary>
        /// Path and ixParentID have no setter here; CustomSet_Path and ixCustomSet_ParentID, each
        /// taking a token, are their write path.
        /// </summary>
        [DispId(102)]
        string Path { get; }

        [DispId(103)]
        IECMObjectID ixParentID { get; }

        [DispId(104)]
        IECM ixECMInstance { get; set; }

        [DispId(105)]
        IFolderInfo ixParentFolder { get; set; }

        [DispId(106)]
        IFileInfos ixGetFileInfos();

        [DispId(107)]
        void ClearFilesInfos();

        /// <summary>
        /// The parameterless and bool overloads carry separate DispIds, 108 and 109 here and 106
        /// and 121 for ixGetFileInfos, because COM dispatch picks a member by DispId and not by
        /// signature.
        /// </summary>
        [DispId(108)]
        IFolderInfos ixGetFolderInfos();

        [DispId(109)]
        IFolderInfos ixGetFolderInfos(bool dontLoadFromECM);

        [DispId(110)]
        void ClearFolderInfos();

        [DispId(111)]
        int GetFolderLevel();

        [DispId(112)]
        IUserDefinedKeyDefaults ixGetUserDefinedKeyDefaults();

        [DispId(114)]
        void GetDetails();

        [DispId(115)]
        string SaveToXML();

        [DispId(116)]
        void LoadFromXML(string data);

        [DispId(117)]
        bool CustomSet_Name(string token, string value);

        [DispId(118)]
        bool CustomSet_Path(string token, string value);

        [DispId(119)]
        bool ixCustomSet_ParentID(string token, IECMObjectID value);

        [DispId(120)]
        bool ixCustomSet_ParentFolder(string token, IFolderInfo value);

        [DispId(121)]
        IFileInfos ixGetFileInfos(bool dontLoadFromECM);

        [DispId(122)]
        bool ixCustomSet_ID(string token, IECMObjectID value);

        /// <summary>
        /// ixSetUserDefinedKeyDefaults is the setter counterpart of ixGetUserDefinedKeyDefaults. Of
        /// the two save methods, the plain one takes no argument and the ix one is handed the
        /// defaults object to save.
        /// </summary>
        [DispId(123)]
        void ixSetUserDefinedKeyDefaults(IUserDefinedKeyDefaults oUserDefinedKeyDefaults);

        [DispId(124)]
        void SaveUserDefinedKeyDefaultsToECM();

        [DispId(125)]
        void ixSaveUserDefinedKeyDefaultsToECM(IUserDefinedKeyDefaults oUserDefinedKeyDefaults);
    }

    /// <summary>
    /// Besides whole loads through ixLoadFromECM and the XML methods, the collection carries
    /// ChunkSize, ChunkFetchOrder and a settable NextChunkIndex alongside LoadNextChunk; the
    /// interface itself fixes no order between these calls.
    /// </summary>
    public interface IFolderInfos
    {
        [DispId(100)]
        bool Loaded { get; }

        [DispId(101)]
        IECM ixECMInstance { get; set; }

        [DispId(102)]
        IECMObjectID ixFolderID { get; set; }

        [DispId(103)]
        int ChunkSize { get; set; }

        [DispId(104)]
        enumChunkFetchOrder ChunkFetchOrder { get; set; }

        [DispId(105)]
        void ixLoadFromECM(IECMObjectID parentID, IFolderInfo parentFolder);

        [DispId(106)]
        void LoadNextChunk();

        [DispId(107)]
        string SaveToXML();

        [DispId(108)]
        void LoadFromXML(string data);

        /// <summary>
        /// ixLoadFromXML takes a parent IFolderInfo besides the XML string, as ixLoadFromECM also
        /// receives the parent folder.
        /// </summary>
        [DispId(109)]
        void ixLoadFromXML(string data, IFolderInfo parentFolder);

        [DispId(110)]
        void GetDetails();

        [DispId(111)]
        int NextChunkIndex { get; set; }

        [DispId(200)]
        int ixCount { get; }

        [DispId(201)]
        void ixAdd(IFolderInfo item);

        [DispId(202)]
        void ixRemove(IFolderInfo item);

        [DispId(203)]
        IFolderInfo ixItem(int index);
    }

    /// <summary>
    /// Each value from DomainID through FTProtocol has a CustomSet_* twin taking a token, numbered
    /// 116 to 128 in the same order as the properties; ixECMInstance has no such twin.
    /// </summary>
    public interface IGeneralConfiguration
    {
        [DispId(100)]
        IECM ixECMInstance { get; set; }

        [DispId(101)]
        string DomainID { get; set; }

        [DispId(102)]
        string UserID { get; set; }

        [DispId(103)]
        int AutoLogoutMinutes { get; set; }

        [DispId(104)]
        bool RequireReason { get; set; }

        [DispId(105)]
        string SysAdminEmail { get; set; }

        [DispId(106)]
        string ArchiveAdminEmail { get; set; }

        [DispId(107)]
        int MinPasswordLength { get; set; }

        [DispId(108)]
        int MaxLoginAttempts { get; set; }

        /// <summary>
        /// IsActivityLogEnabled is get-only, so CustomSet_IsActivityLogEnabled is its only write
        /// path through this interface.
        /// </summary>
        [DispId(109)]
        bool IsActivityLogEnabled { get; }

        [DispId(110)]
        string ServerName { get; set; }

        [DispId(111)]
        string ApplicationName { get; set; }

        [DispId(112)]
        string FTClusterName { get; set; }

        [DispId(113)]
        string FTProtocol { get; set; }

        [DispId(114)]
        string SaveToXML();

        [DispId(115)]
        void LoadFromXML(string data);

        [DispId(116)]
        bool CustomSet_DomainID(string token, string value);

        [DispId(117)]
        bool CustomSet_UserID(string token, string value);

        [DispId(118)]
        bool CustomSet_AutoLogoutMinutes(string token, int value);

        [DispId(119)]
        bool CustomSet_RequireReason(string token, bool value);

        [DispId(120)]
        bool CustomSet_SysAdminEmail(string token, string value);

        [DispId(121)]
        bool CustomSet_ArchiveAdminEmail(string token, string value);

        [DispId(122)]
        bool CustomSet_MinPasswordLength(string token, int value);

        [DispId(123)]
        bool CustomSet_MaxLoginAttempts(string token, int value);

        [DispId(124)]
        bool CustomSet_IsActivityLogEnabled(string token, bool value);

        [DispId(125)]
        bool CustomSet_ServerName(string token, string value);

        [DispId(126)]
        bool CustomSet_ApplicationName(string token, string value);

        [DispId(127)]
        bool CustomSet_FTClusterName(string token, string value);

        [DispId(128)]
        bool CustomSet_FTProtocol(string token, string value);

        /// <summary>
        /// ixCopy returns an IGeneralConfiguration and ixCopyFrom takes one and returns nothing;
        /// IGlobalConfiguration and ILocalConfiguration declare the same pair at the same DispIds.
        /// </summary>
        [DispId(129)]
        IGeneralConfiguration ixCopy();

        [DispId(130)]
        void ixCopyFrom(IGeneralConfiguration oGeneralConfiguration);
    }

    public interface IGlobalConfiguration
    {
        [DispId(100)]
        IECM ixECMInstance { get; set; }

        [DispId(101)]
        string Name { get; set; }

        [DispId(102)]
        string Value { get; set; }

        [DispId(103)]
        enumGlobalConfigurationType SourceType { get; set; }

        [DispId(104)]
        string SaveToXML();

        [DispId(105)]
        void LoadFromXML(string data);

        [DispId(106)]
        bool CustomSet_Name(string token, string value);

        [DispId(107)]
        bool CustomSet_Value(string token, string value);

        [DispId(108)]
        bool CustomSet_SourceType(string token, enumGlobalConfigurationType value);

        [DispId(109)]
        IGlobalConfiguration ixCopy();

        [DispId(110)]
        void ixCopyFrom(IGlobalConfiguration oGlobalConfiguration);
    }

    /// <summary>
    /// LoadFromECM takes no argument, and this collection has no Loaded flag, unlike IGroupInfos
    /// and ILitigationHolds.
    /// </summary>
    public interface IGlobalConfigurations
    {
        [DispId(100)]
        string SaveToXML();

        [DispId(101)]
        void LoadFromXML(string data);

        [DispId(102)]
        void LoadFromECM();

        [DispId(103)]
        IECM ixECMInstance { get; set; }

        [DispId(200)]
        int ixCount { get; }

        [DispId(201)]
        void ixAdd(IGlobalConfiguration item);

        [DispId(202)]
        void ixRemove(IGlobalConfiguration item);

        [DispId(203)]
        IGlobalConfiguration ixItem(int index);
    }

    /// <summary>
    /// ID, Name and Description each have a plain setter as well as a CustomSet_* twin taking a
    /// token.
    /// </summary>
    public interface IGroupInfo
    {
        [DispId(100)]
        string ID { get; set; }

        [DispId(101)]
        string Name { get; set; }

        [DispId(102)]
        string Description { get; set; }

        [DispId(103)]
        bool CustomSet_ID(string token, string value);

        [DispId(104)]
        bool CustomSet_Name(string token, string value);

        [DispId(105)]
        bool CustomSet_Description(string token, string value);

        [DispId(106)]
        string SaveToXML();

        [DispId(107)]
        void LoadFromXML(string data);

        [DispId(108)]
        IECM ixECMInstance { get; set; }
    }

    /// <summary>
    /// LoadFromECM is scoped by a domain name, while ixFindByID looks up a single group by its ID;
    /// ixECMInstance sits at DispId 204, after the collection block.
    /// </summary>
    public interface IGroupInfos
    {
        [DispId(100)]
        void LoadFromECM(string domainName);

        [DispId(101)]
        IGroupInfo ixFindByID(string id);

        [DispId(102)]
        string SaveToXML();

        [DispId(103)]
        void LoadFromXML(string data);

        [DispId(104)]
        bool Loaded { get; }

        [DispId(200)]
        int ixCount { get; }

        [DispId(201)]
        void ixAdd(IGroupInfo item);

        [DispId(202)]
        void ixRemove(IGroupInfo item);

        [DispId(203)]
        IGroupInfo ixItem(int index);

        [DispId(204)]
        IECM ixECMInstance { get; set; }
    }

    /// <summary>
    /// ID is an int, unlike the string IDs on IGroupInfo and IFolderAccessInfo. CreationTime is a
    /// string, so its format is set by the implementation and its XML, not by this type.
    /// </summary>
    public interface ILitigationHold
    {
        [DispId(100)]
        int ID { get; set; }

        [DispId(101)]
        string Name { get; set; }

        [DispId(102)]
        string Reason { get; set; }

        [DispId(103)]
        string Initiator { get; set; }

        [DispId(104)]
        string CreationTime { get; set; }

        [DispId(105)]
        IECM ixECMInstance { get; set; }

        [DispId(106)]
        string SaveToXML();

        [DispId(107)]
        void LoadFromXML(string data);
    }

    /// <summary>
    /// Two load paths: LoadFromECM with no argument, and ixLoadFromECM taking one file ID.
    /// </summary>
    public interface ILitigationHolds
    {
        [DispId(100)]
        bool Loaded { get; }

        [DispId(101)]
        IECM ixECMInstance { get; set; }

        [DispId(102)]
        void LoadFromECM();

        [DispId(103)]
        void ixLoadFromECM(IECMObjectID fileID);

        [DispId(104)]
        string SaveToXML();

        [DispId(105)]
        void LoadFromXML(string data);

        [DispId(200)]
        int ixCount { get; }

        [DispId(201)]
        void ixAdd(ILitigationHold item);

        [DispId(202)]
        void ixRemove(ILitigationHold item);

        [DispId(203)]
        ILitigationHold ixItem(int index);
    }

    /// <summary>
    /// Matches IGlobalConfiguration member for member and DispId for DispId, differing only in the
    /// enumLocalConfigurationType source type and in copy methods typed to ILocalConfiguration.
    /// </summary>
    public interface ILocalConfiguration
    {
        [DispId(100)]
        IECM ixECMInstance { get; set; }

        [DispId(101)]
        string Name { get; set; }

        [DispId(102)]
        string Value { get; set; }

        [DispId(103)]
        enumLocalConfigurationType SourceType { get; set; }

        [DispId(104)]
        string SaveToXML();

        [DispId(105)]
        void LoadFromXML(string data);

        [DispId(106)]
        bool CustomSet_Name(string token, string value);

        [DispId(107)]
        bool CustomSet_Value(string token, string value);

        [DispId(108)]
        bool CustomSet_SourceType(string token, enumLocalConfigurationType value);

        [DispId(109)]
        ILocalConfiguration ixCopy();

        [DispId(110)]
        void ixCopyFrom(ILocalConfiguration oLocalConfiguration);
    }
}
