/*
 * Declares the dual COM interface that gives the FileGroupInfo collection a list-style surface
 * (Item indexer, Count, Add, Clear, Remove, RemoveAt). It restates ECMInstance and LoadFromECM at
 * DispIds 1000–1001 with the concrete ECM and ECMObjectID classes.
 */
using System;
using System.Runtime.InteropServices;

using Agilent.ECMAPI;
using Agilent.ECMAPI.Internal;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("1EE7C2B6-96F4-4fa7-B046-9498B6842D7E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileGroupInfos_api{

    #region Indexer - this[]

    /// <summary>
    /// The indexer has a setter, so an element can be replaced by position through this interface,
    /// which ixItem does not allow.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    Agilent.ECMAPI.FileGroupInfo this[
        int index
    ]
    {
        get;
        set;
    }

    #endregion

    int Count
    {
        get;
    }

    void Add(
        Agilent.ECMAPI.FileGroupInfo item
    );

    void Clear();

    void Remove(
        Agilent.ECMAPI.FileGroupInfo item
    );

    void RemoveAt(
        int iIndex
    );

    #region Standard object methods

    new Type GetType();

    new string ToString();

    #endregion


    [DispId(1000)]
    ECM ECMInstance
    {
        get;
        set;
    }

    [DispId(1001)]
    void LoadFromECM(
        ECMObjectID fileID
    );

    }

}
