/*
 * Declares the dual COM interface for one stored file's metadata. Read-only properties cover
 * identity, dates, size, revisions, checksums, upload details, checkout state and search-result
 * fields. Getters return related collections: group infos, user-defined keys, key sets, activity
 * log entries and electronic signatures. Every read-only property from DispId 102 to 145 has a
 * CustomSet_ counterpart at 146–182 that takes a token and the value; the five int getters at
 * 185–189 have none.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("AE7BA171-EA13-4bce-9EB7-5053A7AE2A76")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileInfo{

    /// <summary>
    /// ixECMInstance, ixID and ProcessingState are the only members with setters; every other
    /// property here is read-only.
    /// </summary>
    [DispId(100)]
    IECM ixECMInstance
    {
        get;
        set;
    }

    [DispId(101)]
    IECMObjectID ixID
    {
        get;
        set;
    }

    /// <summary>
    /// CreateDate, ModifiedDate, UploadDate and CheckoutTime are strings, so the interface fixes no
    /// date format or time zone.
    /// </summary>
    [DispId(102)]
    string CreateDate
    {
        get;
    }

    [DispId(103)]
    string ModifiedDate
    {
        get;
    }

    /// <summary>
    /// FileSize, RevisionNumber, MaxRevisions, CheckSum and NumSignatures are 64-bit long values,
    /// while the getters at 185–189 that share their name stems are 32-bit int.
    /// </summary>
    [DispId(104)]
    long FileSize
    {
        get;
    }

    [DispId(105)]
    bool Permanent
    {
        get;
    }

    [DispId(106)]
    string OriginalName
    {
        get;
    }

    [DispId(107)]
    long RevisionNumber
    {
        get;
    }

    [DispId(108)]
    long MaxRevisions
    {
        get;
    }

    [DispId(109)]
    bool CanHaveRevisions
    {
        get;
    }

    [DispId(110)]
    bool CanHaveSignatures
    {
        get;
    }

    /// <summary>
    /// CheckSum is a long and MD5Checksum at 125 is a string, so they are separate values with
    /// separate CustomSet_ methods at 155 and 169.
    /// </summary>
    [DispId(111)]
    long CheckSum
    {
        get;
    }

    [DispId(112)]
    string Comment
    {
        get;
    }

    [DispId(113)]
    string SourceFolder
    {
        get;
    }

    [DispId(114)]
    string SourceComputerName
    {
        get;
    }

    [DispId(115)]
    string UploadReason
    {
        get;
    }

    [DispId(116)]
    string UploadDate
    {
        get;
    }

    [DispId(117)]
    string UploadUser
    {
        get;
    }

    [DispId(118)]
    bool ReadOnly
    {
        get;
    }

    [DispId(119)]
    string ShortDisplayName
    {
        get;
    }

    /// <summary>
    /// ixFolderID has only a getter; ixCustomSet_FolderID at 164, and CustomSet_FolderID in
    /// IFileInfo_api, are the declared ways to assign it.
    /// </summary>
    [DispId(120)]
    IECMObjectID ixFolderID
    {
        get;
    }

    [DispId(121)]
    string OSOwnerAtUpload
    {
        get;
    }

    [DispId(122)]
    string LoggedInUserAtUpload
    {
        get;
    }

    [DispId(123)]
    string DocumentRetentionClass
    {
        get;
    }

    [DispId(124)]
    string DomainID
    {
        get;
    }

    [DispId(125)]
    string MD5Checksum
    {
        get;
    }

    [DispId(126)]
    string DisplayName
    {
        get;
    }

    [DispId(127)]
    long NumSignatures
    {
        get;
    }

    [DispId(128)]
    bool LatestRevision
    {
        get;
    }

    [DispId(129)]
    string CheckoutUser
    {
        get;
    }

    [DispId(130)]
    string CheckoutTime
    {
        get;
    }

    [DispId(131)]
    string CheckoutLocation
    {
        get;
    }

    [DispId(132)]
    string CheckoutReason
    {
        get;
    }

    [DispId(133)]
    string CompoundUserID
    {
        get;
    }

    /// <summary>
    /// COState is typed by enumCheckoutState, while the other checkout fields (user, time,
    /// location, reason) are plain strings.
    /// </summary>
    [DispId(134)]
    enumCheckoutState COState
    {
        get;
    }

    [DispId(135)]
    void GetDetails();

    /// <summary>
    /// These ix getters return related collections as interface types; IFileInfo_api declares the
    /// same getters without the prefix, returning the concrete collection classes.
    /// </summary>
    [DispId(136)]
    IFileGroupInfos ixGetFileGroupInfos();

    [DispId(137)]
    IUserDefinedKeys ixGetUserDefinedKeys();

    [DispId(138)]
    IFileKeySets ixGetFileKeySets();

    /// <summary>
    /// ixGetActivityLogEntries is overloaded: this form takes no argument and the one at 184 takes
    /// a dontLoadFromECM flag. Their distinct DispIds let dispatch callers tell the two apart.
    /// </summary>
    [DispId(139)]
    IFileActivityLogEntries ixGetActivityLogEntries();

    [DispId(140)]
    IElectronicSignatures ixGetElectronicSignatures();

    [DispId(141)]
    string SaveToXML();

    [DispId(142)]
    void LoadFromXML(string sData);

    /// <summary>
    /// The SearchResult_ properties are read-only strings with CustomSet_ methods at 179–181.
    /// </summary>
    [DispId(143)]
    string SearchResult_FolderName
    {
        get;
    }

    [DispId(144)]
    string SearchResult_FullPath
    {
        get;
    }

    [DispId(145)]
    string SearchResult_FinalDisposition
    {
        get;
    }

    /// <summary>
    /// Each CustomSet_ method takes a string token first and then a value of its property's type
    /// (string, long, bool, enumCheckoutState or IECMObjectID), and returns a bool.
    /// </summary>
    [DispId(146)]
    bool CustomSet_CreateDate(
        string	token,
        string   value
    );

    [DispId(147)]
    bool CustomSet_ModifiedDate(
        string	token,
        string   value
    );

    [DispId(148)]
    bool CustomSet_FileSize(
        string	token,
        long   value
    );

    [DispId(149)]
    bool CustomSet_Permanent(
        string	token,
        bool   value
    );

    [DispId(150)]
    bool CustomSet_OriginalName(
        string	token,
        string   value
    );

    [DispId(151)]
    bool CustomSet_RevisionNumber(
        string	token,
        long   value
    );

    [DispId(152)]
    bool CustomSet_MaxRevisions(
        string	token,
        long   value
    );

    [DispId(153)]
    bool CustomSet_CanHaveRevisions(
        string	token,
        bool   value
    );

    [DispId(154)]
    bool CustomSet_CanHaveSignatures(
        string	token,
        bool   value
    );

    [DispId(155)]
    bool CustomSet_CheckSum(
        string	token,
        long   value
    );

    [DispId(156)]
    bool CustomSet_Comment(
        string	token,
        string   value
    );

    [DispId(157)]
    bool CustomSet_SourceFolder(
        string	token,
        string   value
    );

    [DispId(158)]
    bool CustomSet_SourceComputerName(
        string	token,
        string   value
    );

    [DispId(159)]
    bool CustomSet_UploadReason(
        string	token,
        string   value
    );

    [DispId(160)]
    bool CustomSet_UploadDate(
        string	token,
        string   value
    );

    [DispId(161)]
    bool CustomSet_UploadUser(
        string	token,
        string   value
    );

    [DispId(162)]
    bool CustomSet_ReadOnly(
        string	token,
        bool   value
    );

    [DispId(163)]
    bool CustomSet_ShortDisplayName(
        string	token,
        string   value
    );

    [DispId(164)]
    bool ixCustomSet_FolderID(
        string	token,
        IECMObjectID   value
    );

    [DispId(165)]
    bool CustomSet_OSOwnerAtUpload(
        string	token,
        string   value
    );

    [DispId(166)]
    bool CustomSet_LoggedInUserAtUpload(
        string	token,
        string   value
    );

    [DispId(167)]
    bool CustomSet_DocumentRetentionClass(
        string	token,
        string   value
    );

    [DispId(168)]
    bool CustomSet_DomainID(
        string	token,
        string   value
    );

    [DispId(169)]
    bool CustomSet_MD5Checksum(
        string	token,
        string   value
    );

    [DispId(170)]
    bool CustomSet_DisplayName(
        string	token,
        string   value
    );

    [DispId(171)]
    bool CustomSet_NumSignatures(
        string	token,
        long   value
    );

    [DispId(172)]
    bool CustomSet_LatestRevision(
        string	token,
        bool   value
    );

    [DispId(173)]
    bool CustomSet_COState(
        string	token,
        enumCheckoutState   value
    );

    [DispId(174)]
    bool CustomSet_CheckoutUser(
        string	token,
        string   value
    );

    [DispId(175)]
    bool CustomSet_CheckoutTime(
        string	token,
        string   value
    );

    [DispId(176)]
    bool CustomSet_CheckoutLocation(
        string	token,
        string   value
    );

    [DispId(177)]
    bool CustomSet_CheckoutReason(
        string	token,
        string   value
    );

    [DispId(178)]
    bool CustomSet_CompoundUserID(
        string	token,
        string   value
    );

    [DispId(179)]
    bool CustomSet_SearchResult_FolderName(
        string	token,
        string   value
    );

    [DispId(180)]
    bool CustomSet_SearchResult_FullPath(
        string	token,
        string   value
    );

    [DispId(181)]
    bool CustomSet_SearchResult_FinalDisposition(
        string	token,
        string   value
    );

    [DispId(182)]
    bool CustomSet_ProcessingState(
        string	token,
        string   value
    );

    /// <summary>
    /// ProcessingState is the one property here with both a setter and a CustomSet_ method at 182,
    /// so the interface declares two ways to write it.
    /// </summary>
    [DispId(183)]
    string ProcessingState
    {
        get;
        set;
    }

    [DispId(184)]
    IFileActivityLogEntries ixGetActivityLogEntries(
        bool    dontLoadFromECM
    );

    /// <summary>
    /// A long above 2,147,483,647 (int.MaxValue), such as a FileSize of 3,000,000,000, cannot be
    /// held unchanged in an int result like this one.
    /// </summary>
    [DispId(185)]
    int FileSizeAsInt
    {
        get;
    }

    [DispId(186)]
    int RevisionNumberAsInt
    {
        get;
    }

    /// <summary>
    /// Late-bound clients find this member by the exact name CheckSumAtInt or by DispId 187, so
    /// renaming it or changing the ID breaks them.
    /// </summary>
    [DispId(187)]
    int CheckSumAtInt
    {
        get;
    }

    [DispId(188)]
    int MaxRevisionsAsInt
    {
        get;
    }

    [DispId(189)]
    int NumSignaturesAsInt
    {
        get;
    }

    }

}
