/*
 * Declares a dual COM interface for a configurable search. Settable inputs cover search type,
 * folder, group and file IDs, filters, expression, sort and display columns, date range, start
 * index and chunk size. DoSearch runs the search, and read-only outputs cover SearchGUID,
 * ixSearchStatus, RowCount and the file and folder results. Outputs without setters get CustomSet_
 * methods that take a token with the value.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("4419A458-88C6-4bb7-AEEC-1FF2034DB022")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileFinder{

    [DispId(100)]
    IECM ixECMInstance
    {
        get;
        set;
    }

    [DispId(101)]
    enumSearchType SrchType
    {
        get;
        set;
    }

    [DispId(102)]
    bool GetCount
    {
        get;
        set;
    }

    [DispId(103)]
    bool GetFoldersOnly
    {
        get;
        set;
    }

    [DispId(104)]
    IECMObjectID ixFolderID
    {
        get;
        set;
    }

    [DispId(105)]
    string[] FiletypeFilter
    {
        get;
        set;
    }

    /// <summary>
    /// SearchExpression and StartIndex use System.String and System.Int32, the same types as string
    /// and int elsewhere in this interface.
    /// </summary>
    [DispId(106)]
    System.String SearchExpression
    {
        get;
        set;
    }

    [DispId(107)]
    System.String[] SortColumns
    {
        get;
        set;
    }

    [DispId(108)]
    bool SortAscending
    {
        get;
        set;
    }

    [DispId(109)]
    System.Int32 StartIndex
    {
        get;
        set;
    }

    [DispId(110)]
    bool Asyncronous
    {
        get;
        set;
    }

    [DispId(111)]
    string RecordRetentionClass
    {
        get;
        set;
    }

    [DispId(112)]
    IECMObjectID ixGroupID
    {
        get;
        set;
    }

    [DispId(113)]
    IECMObjectID ixFileID
    {
        get;
        set;
    }

    [DispId(114)]
    int ChunkSize
    {
        get;
        set;
    }

    [DispId(115)]
    int MetatableNumber
    {
        get;
        set;
    }

    [DispId(116)]
    int LastMetatableNumber
    {
        get;
        set;
    }

    [DispId(117)]
    string SearchGUID
    {
        get;
    }

    [DispId(118)]
    IAsyncSearchStatus ixSearchStatus
    {
        get;
    }

    [DispId(119)]
    int RowCount
    {
        get;
    }

    [DispId(120)]
    IFileInfos ixFileResults
    {
        get;
    }

    [DispId(121)]
    IFolderInfos ixFolderResults
    {
        get;
    }

    /// <summary>
    /// MetatableNumber and LastMetatableNumber already have setters yet also get CustomSet_
    /// methods. SearchGUID, RowCount and ixSearchStatus have only getters, so their CustomSet_
    /// methods are the sole write path declared for them. No member uses DispId 122.
    /// </summary>
    [DispId(123)]
    bool CustomSet_MetatableNumber(string token, int value);

    [DispId(124)]
    bool CustomSet_LastMetatableNumber(string token, int value);

    [DispId(125)]
    bool ixCustomSet_SearchStatus(string token, IAsyncSearchStatus value);

    [DispId(126)]
    bool CustomSet_SearchGUID(string token, string value);

    [DispId(127)]
    bool CustomSet_RowCount(string token, int value);

    [DispId(128)]
    string[] DisplayColumns
    {
        get;
        set;
    }

    /// <summary>
    /// StartDate and EndDate are plain strings, so the interface fixes no date format and no check
    /// that StartDate precedes EndDate.
    /// </summary>
    [DispId(129)]
    string StartDate
    {
        get;
        set;
    }

    [DispId(130)]
    string EndDate
    {
        get;
        set;
    }

    /// <summary>
    /// DoSearch takes no arguments, so the search inputs have to be set as properties on this
    /// object before calling it.
    /// </summary>
    [DispId(131)]
    void DoSearch();

    [DispId(132)]
    void ixInitFromSearchXML(ISearchXML oSearchXML);

    }

}
