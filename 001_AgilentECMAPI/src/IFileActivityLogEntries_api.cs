/*
 * Declares the dual COM interface that mirrors IFileActivityLogEntries with concrete classes. It
 * offers a list-style surface over FileActivityLogEntry (Item indexer, Count, Add, Clear, Remove,
 * RemoveAt). ECMInstance, FileID and LoadFromECM sit at DispIds 1000–1002, typed with ECM and
 * ECMObjectID instead of IECM and IECMObjectID.
 */
using System;
using System.Runtime.InteropServices;

using Agilent.ECMAPI;
using Agilent.ECMAPI.Internal;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("CED4C870-E49F-481E-9081-E11B0E757F84")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileActivityLogEntries_api{

    #region Indexer - this[]

    /// <summary>
    /// The indexer has a setter, so an entry can be replaced by position here, which ixItem on
    /// IFileActivityLogEntries does not allow.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    Agilent.ECMAPI.FileActivityLogEntry this[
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
        Agilent.ECMAPI.FileActivityLogEntry item
    );

    void Clear();

    void Remove(
        Agilent.ECMAPI.FileActivityLogEntry item
    );

    void RemoveAt(
        int iIndex
    );

    #region Standard object methods

    /// <summary>
    /// The new modifier re-declares object's GetType and ToString on the interface so they join its
    /// COM-visible members; without it the compiler warns that they hide the inherited members.
    /// </summary>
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
    ECMObjectID FileID
    {
        get;
        set;
    }

    [DispId(1002)]
    void LoadFromECM(
        ECMObjectID oFileID
    );

    }

}
