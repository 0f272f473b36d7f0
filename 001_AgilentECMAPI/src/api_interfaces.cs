/*
 * Declares companion interfaces that give the API objects' operations typed against concrete
 * classes such as ECM, ECMObjectID and FileKeySet, instead of the interface types used by the ix*
 * members. The typed twins are numbered from 1000, above every DispId used in API_Interface.cs.
 * Collection companions also declare list-style members (an int indexer, Count, Add, Clear, Remove
 * and RemoveAt) plus GetType and ToString.
 */
using System;
using System.Runtime.InteropServices;
namespace Agilent.ECMAPI
{
    public interface IFileKeySets_api
    {
        /// <summary>
        /// The list-style members carry no DispId, so the interop layer numbers them itself; only
        /// the typed twins further down are pinned.
        /// </summary>
        FileKeySet this[int index] { get; set; }
        int Count { get; }
        void Add(FileKeySet item);
        void Clear();
        void Remove(FileKeySet item);
        void RemoveAt(int iIndex);
        /// <summary>
        /// An implementing class needs no code for these two, since the public System.Object
        /// members satisfy them; declaring them here puts them on this interface's surface.
        /// </summary>
        Type GetType();
        string ToString();
        [DispId(1000)]
        ECM ECMInstance { get; set; }
        /// <summary>
        /// Typed twin of IFileKeySets.ixLoadFromECM, taking ECMObjectID where that one takes
        /// IECMObjectID; the two lookups below likewise return FileKeySet instead of IFileKeySet.
        /// </summary>
        [DispId(1001)]
        void LoadFromECM(ECMObjectID fileID);
        [DispId(1002)]
        FileKeySet GetFileKeySetByFilter(string filter);
        [DispId(1003)]
        FileKeySet GetFileKeySetByKeyType(string keytype);
    }

    public interface IFileStateInfoList_api
    {
        FileStateInfo this[int index] { get; set; }
        int Count { get; }
        void Add(FileStateInfo item);
        void Clear();
        void Remove(FileStateInfo item);
        void RemoveAt(int iIndex);
        Type GetType();
        string ToString();
        /// <summary>
        /// AddItem and FindInfoByFileID get fixed DispIds here, whereas their ix* counterparts in
        /// IFileStateInfoList have none.
        /// </summary>
        [DispId(1000)]
        void AddItem(FileStateInfo pItem);
        [DispId(1001)]
        FileStateInfo FindInfoByFileID(string pszFileID);
    }

    /// <summary>
    /// Only the two members that involve ECM types get companions; the string properties and
    /// CustomSet_* methods of IFolderAccessInfo need no typed twin.
    /// </summary>
    public interface IFolderAccessInfo_api
    {
        [DispId(1000)]
        ECM ECMInstance { get; set; }
        [DispId(1001)]
        ECMObjectID FolderID { get; }
    }

    public interface IFolderAccessInfos_api
    {
        FolderAccessInfo this[int index] { get; set; }
        int Count { get; }
        void Add(FolderAccessInfo item);
        void Clear();
        void Remove(FolderAccessInfo item);
        void RemoveAt(int iIndex);
        Type GetType();
        string ToString();
        [DispId(1000)]
        ECM ECMInstance { get; set; }
        [DispId(1001)]
        void LoadFromECM(string domainID, string userID, ECMObjectID folderID);
    }

    public interface IFolderInfo_api
    {
        [DispId(1000)]
        ECMObjectID ID { get; set; }
        [DispId(1001)]
        ECMObjectID ParentID { get; }
        [DispId(1002)]
        ECM ECMInstance { get; set; }
        [DispId(1003)]
        FolderInfo ParentFolder { get; set; }
        [DispId(1004)]
        FileInfos GetFileInfos();
        [DispId(1005)]
        FolderInfos GetFolderInfos();
        /// <summary>
        /// The bool overloads are numbered 1006 and 1010, apart from their parameterless forms at
        /// 1005 and 1004, because COM dispatch selects by DispId, not by signature.
        /// </summary>
        [DispId(1006)]
        FolderInfos GetFolderInfos(bool dontLoadFromECM);
        [DispId(1007)]
        UserDefinedKeyDefaults GetUserDefinedKeyDefaults();
        [DispId(1008)]
        bool CustomSet_ParentID(string token, ECMObjectID value);
        [DispId(1009)]
        bool CustomSet_ParentFolder(string token, FolderInfo value);
        [DispId(1010)]
        FileInfos GetFileInfos(bool dontLoadFromECM);
        [DispId(1011)]
        bool CustomSet_ID(string token, ECMObjectID value);
    }

    public interface IFolderInfos_api
    {
        FolderInfo this[int index] { get; set; }
        int Count { get; }
        void Add(FolderInfo item);
        void Clear();
        void Remove(FolderInfo item);
        void RemoveAt(int iIndex);
        Type GetType();
        string ToString();
        [DispId(1000)]
        ECM ECMInstance { get; set; }
        [DispId(1001)]
        ECMObjectID FolderID { get; set; }
        [DispId(1002)]
        void LoadFromECM(ECMObjectID parentID, FolderInfo parentFolder);
    }

    public interface IGeneralConfiguration_api
    {
        [DispId(1000)]
        ECM ECMInstance { get; set; }
        /// <summary>
        /// Copy and CopyFrom mirror ixCopy and ixCopyFrom with the concrete GeneralConfiguration
        /// class; IGlobalConfiguration_api follows the same pattern.
        /// </summary>
        [DispId(1001)]
        GeneralConfiguration Copy();
        [DispId(1002)]
        void CopyFrom(GeneralConfiguration oGeneralConfiguration);
    }

    public interface IGlobalConfiguration_api
    {
        [DispId(1000)]
        ECM ECMInstance { get; set; }
        [DispId(1001)]
        GlobalConfiguration Copy();
        [DispId(1002)]
        void CopyFrom(GlobalConfiguration oGlobalConfiguration);
    }

    /// <summary>
    /// Only ECMInstance gets a twin here, since IGlobalConfigurations.LoadFromECM takes no
    /// interface-typed argument.
    /// </summary>
    public interface IGlobalConfigurations_api
    {
        GlobalConfiguration this[int index] { get; set; }
        int Count { get; }
        void Add(GlobalConfiguration item);
        void Clear();
        void Remove(GlobalConfiguration item);
        void RemoveAt(int iIndex);
        Type GetType();
        string ToString();
        [DispId(1000)]
        ECM ECMInstance { get; set; }
    }

    public interface IGroupInfo_api
    {
        [DispId(1000)]
        ECM ECMInstance { get; set; }
    }

    public interface IGroupInfos_api
    {
        GroupInfo this[int index] { get; set; }
        int Count { get; }
        void Add(GroupInfo item);
        void Clear();
        void Remove(GroupInfo item);
        void RemoveAt(int iIndex);
        Type GetType();
        string ToString();
        [DispId(1000)]
        ECM ECMInstance { get; set; }
        /// <summary>
        /// Typed twin of IGroupInfos.ixFindByID, returning GroupInfo; LoadFromECM takes only a
        /// string and has no twin.
        /// </summary>
        [DispId(1001)]
        GroupInfo FindByID(string id);
    }

    public interface ILitigationHold_api
    {
        [DispId(1000)]
        ECM ECMInstance { get; set; }
    }

    public interface ILitigationHolds_api
    {
        LitigationHold this[int index] { get; set; }
        int Count { get; }
        void Add(LitigationHold item);
        void Clear();
        void Remove(LitigationHold item);
        void RemoveAt(int iIndex);
        Type GetType();
        string ToString();
        [DispId(1000)]
        ECM ECMInstance { get; set; }
        /// <summary>
        /// Twin of ixLoadFromECM taking ECMObjectID; the parameterless LoadFromECM on
        /// ILitigationHolds uses no ECM type, so it has none.
        /// </summary>
        [DispId(1001)]
        void LoadFromECM(ECMObjectID fileID);
    }

    /// <summary>
    /// The classes below have no ECM or ECMObjectID member, so their companions add nothing
    /// beyond the typed twin of an ix* method where one exists.
    /// </summary>
    public interface IAsyncSearchStatus_api
    {
    }

    /// <summary>
    /// The one companion below the summary that declares a member: DoThrowExt, which takes the
    /// concrete ECMException.
    /// </summary>
    public interface IECMException_api
    {
        [DispId(1000)]
        void DoThrowExt(ECMException oECMException);
    }

    public interface IECMResource_api
    {
    }

    public interface IElectronicSignature_api
    {
    }

    public interface IFileKey_api
    {
    }

    public interface IFileStateInfo_api
    {
    }

    public interface ISearchXML_api
    {
    }

    public interface IUserConfiguration_api
    {
    }

    public interface IUserGroupInfo_api
    {
    }
}
