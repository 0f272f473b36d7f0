/*
 * Declares the dual COM interface that gives the FileInfo collection a list-style surface (Item
 * indexer, Count, Add, Clear, Remove, RemoveAt). It restates FolderID, ECMInstance, LoadFromECM
 * and FindByFileID at DispIds 1000–1003 with the concrete ECMObjectID, ECM and FileInfo types.
 */
using System;
using System.Runtime.InteropServices;

using Agilent.ECMAPI;
using Agilent.ECMAPI.Internal;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("F970C108-86E2-41e9-9FAB-952D36542787")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileInfos_api{

    #region Indexer - this[]

    [System.Runtime.CompilerServices.IndexerName("Item")]
    Agilent.ECMAPI.FileInfo this[
        int index
    ]
    {
        get;
        set;
    }

    #endregion

    /// <summary>
    /// Count, Add, Clear, Remove and RemoveAt carry no DispId attribute, so unlike the 1000-series
    /// members their dispatch IDs are not pinned in source.
    /// </summary>
    int Count
    {
        get;
    }

    void Add(
        Agilent.ECMAPI.FileInfo item
    );

    void Clear();

    void Remove(
        Agilent.ECMAPI.FileInfo item
    );

    void RemoveAt(
        int iIndex
    );

    #region Standard object methods

    new Type GetType();

    new string ToString();

    #endregion


    [DispId(1000)]
    ECMObjectID FolderID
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
    void LoadFromECM(
        ECMObjectID parentID
    );

    [DispId(1003)]
    FileInfo FindByFileID(
        ECMObjectID id
    );

    }

}
