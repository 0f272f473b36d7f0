/*
 * Declares the dual COM interface that gives the FileKey set a list-style surface (Item indexer,
 * Count, Add, Clear, Remove, RemoveAt) plus GetType and ToString. Unlike the other _api
 * collections, it declares no 1000-series members.
 */
using System;
using System.Runtime.InteropServices;

using Agilent.ECMAPI;
using Agilent.ECMAPI.Internal;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("A9649DBC-9DAF-474c-80D2-93129A3E8ED9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileKeySet_api{

    #region Indexer - this[]

    [System.Runtime.CompilerServices.IndexerName("Item")]
    Agilent.ECMAPI.FileKey this[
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
        Agilent.ECMAPI.FileKey item
    );

    void Clear();

    void Remove(
        Agilent.ECMAPI.FileKey item
    );

    /// <summary>
    /// RemoveAt takes an int position, while IFileKeySet offers only item-based ixRemove, so this
    /// interface alone declares removal by index for key sets.
    /// </summary>
    void RemoveAt(
        int iIndex
    );

    #region Standard object methods

    new Type GetType();

    new string ToString();

    #endregion


    }

}
