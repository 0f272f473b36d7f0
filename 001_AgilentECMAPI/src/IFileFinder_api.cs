/*
 * Declares the dual COM interface that restates IFileFinder's object-typed members with concrete
 * classes at DispIds 1000–1008. It uses ECMObjectID for the folder, group and file IDs;
 * AsyncSearchStatus, FileInfos and FolderInfos for the read-only results; and SearchXML for
 * InitFromSearchXML.
 */
using System;
using System.Runtime.InteropServices;

using Agilent.ECMAPI;
using Agilent.ECMAPI.Internal;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("856BB26F-16BE-44ff-BCEC-FBA71A7A1332")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileFinder_api{

    [DispId(1000)]
    ECM ECMInstance
    {
        get;
        set;
    }

    [DispId(1001)]
    ECMObjectID FolderID
    {
        get;
        set;
    }

    [DispId(1002)]
    ECMObjectID GroupID
    {
        get;
        set;
    }

    [DispId(1003)]
    ECMObjectID FileID
    {
        get;
        set;
    }

    [DispId(1004)]
    AsyncSearchStatus SearchStatus
    {
        get;
    }

    [DispId(1005)]
    FileInfos FileResults
    {
        get;
    }

    [DispId(1006)]
    FolderInfos FolderResults
    {
        get;
    }

    /// <summary>
    /// SearchStatus has no setter here, so this method is the only declared way to assign it
    /// through this interface, matching ixCustomSet_SearchStatus.
    /// </summary>
    [DispId(1007)]
    bool CustomSet_SearchStatus(
        string token,
        AsyncSearchStatus   value
    );

    [DispId(1008)]
    void InitFromSearchXML(
        SearchXML oSearchXML
    );

    }

}
