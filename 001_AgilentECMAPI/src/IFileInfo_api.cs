/*
 * Declares the dual COM interface that restates IFileInfo's ECM context, identity, folder-ID
 * setter and related-collection getters at DispIds 1000–1008. It uses concrete classes such as
 * ECM, ECMObjectID, FileGroupInfos and FileActivityLogEntries.
 */
using System;
using System.Runtime.InteropServices;

using Agilent.ECMAPI;
using Agilent.ECMAPI.Internal;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("2C98DD0F-10F1-4026-8EE0-B63E97AA2C50")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileInfo_api{

    [DispId(1000)]
    ECM ECMInstance
    {
        get;
        set;
    }

    [DispId(1001)]
    ECMObjectID ID
    {
        get;
        set;
    }

    [DispId(1002)]
    FileGroupInfos GetFileGroupInfos();

    [DispId(1003)]
    UserDefinedKeys GetUserDefinedKeys();

    [DispId(1004)]
    FileKeySets GetFileKeySets();

    [DispId(1005)]
    FileActivityLogEntries GetActivityLogEntries();

    [DispId(1006)]
    ElectronicSignatures GetElectronicSignatures();

    [DispId(1007)]
    bool CustomSet_FolderID(
        string	token,
        ECMObjectID   value
    );

    /// <summary>
    /// This second GetActivityLogEntries overload mirrors ixGetActivityLogEntries(bool) and has its
    /// own DispId 1008, separate from 1005.
    /// </summary>
    [DispId(1008)]
    FileActivityLogEntries GetActivityLogEntries(
        bool    dontLoadFromECM
    );

    }

}
