/*
 * Declares the dual COM interface that restates IFileGroupInfo's ID, ECM context and file
 * operations at DispIds 1000–1005. It uses the concrete ECMObjectID, ECM, FileInfos and FileInfo
 * types in place of the interface types, and RemoveFiles keeps the out bool.
 */
using System;
using System.Runtime.InteropServices;

using Agilent.ECMAPI;
using Agilent.ECMAPI.Internal;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("8E3CA96D-388B-4ade-9848-ABA0AFC97AF9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileGroupInfo_api{

    [DispId(1000)]
    ECMObjectID ID
    {
        get;
        set;
    }

    [DispId(1001)]
    ECM ECMInstance
    {
        get;
        set;
    }

    [DispId(1002)]
    FileInfos GetFileInfos();

    [DispId(1003)]
    void AddFiles(
        FileInfos   fileInfos
        );

    [DispId(1004)]
    void RemoveFiles(
        FileInfos    fileInfos,
        out bool    groupWasRemoved
        );

    [DispId(1005)]
    FileInfo FindFileInfoByFileID(
        ECMObjectID   id
        );

    }

}
