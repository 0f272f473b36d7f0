/*
 * Declares a dual COM interface for a collection of IFileActivityLogEntry items. The 100-series
 * members hold the ECM context, a file ID, a Loaded flag, XML save and load, and chunk settings
 * beside LoadNextChunk. The 200-series members (ixCount, ixAdd, ixRemove, ixItem) give element
 * access.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI{

    /// <summary>
    /// The Guid fixes the interface ID, and the dual interface type exposes members both through
    /// the vtable and through IDispatch by DispId. Changing a Guid, a DispId or the member order
    /// breaks COM clients built against them.
    /// </summary>
    [CoVariantReturnTypes]
    [Guid("F7AE5E1A-5FC8-4476-A19E-593CE56EC65A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileActivityLogEntries{

    [DispId(100)]
    IECM ixECMInstance
    {
        get;
        set;
    }

    [DispId(101)]
    bool Loaded
    {
        get;
    }

    [DispId(102)]
    IECMObjectID ixFileID
    {
        get;
        set;
    }

    [DispId(103)]
    void ixLoadFromECM(IECMObjectID oFileID );

    [DispId(104)]
    string SaveToXML();

    [DispId(105)]
    void LoadFromXML(string sData);

    [DispId(106)]
    void LoadNextChunk();

    [DispId(107)]
    int ChunkSize
    {
        get;
        set;
    }

    [DispId(108)]
    int NextChunkIndex
    {
        get;
        set;
    }

    [DispId(200)]
    int ixCount
    {
        get;
    }

    [DispId(201)]
    void ixAdd(IFileActivityLogEntry item);

    [DispId(202)]
    void ixRemove(IFileActivityLogEntry item);

    [DispId(203)]
    IFileActivityLogEntry ixItem(int index);

    }

}
