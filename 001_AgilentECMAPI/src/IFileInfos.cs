/*
 * Declares a dual COM interface for a collection of IFileInfo items under a settable folder ID.
 * Items load through ixLoadFromECM, in further chunks through LoadNextChunk, or from XML, with
 * settable ChunkSize, ChunkFetchOrder and NextChunkIndex. ixFindByFileID takes an IECMObjectID and
 * returns one IFileInfo, and the 200-series members give count, add, remove and indexed access.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("2C4A6449-D88A-4088-AA40-19F1E53FF517")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileInfos{

    [DispId(100)]
    bool Loaded
    {
        get;
    }

    [DispId(101)]
    IECMObjectID ixFolderID
    {
        get;
        set;
    }

    [DispId(102)]
    IECM ixECMInstance
    {
        get;
        set;
    }

    [DispId(103)]
    int ChunkSize
    {
        get;
        set;
    }

    [DispId(104)]
    enumChunkFetchOrder ChunkFetchOrder
    {
        get;
        set;
    }

    [DispId(105)]
    void ixLoadFromECM(
        IECMObjectID parentID
    );

    [DispId(106)]
    void LoadNextChunk();

    [DispId(107)]
    IFileInfo ixFindByFileID(
        IECMObjectID   id
    );

    [DispId(108)]
    string SaveToXML();

    [DispId(109)]
    void LoadFromXML(string data);

    /// <summary>
    /// NextChunkIndex has a setter, so a caller can change it between LoadNextChunk calls. Its
    /// DispId 110 follows the XML methods rather than sitting next to ChunkSize at 103.
    /// </summary>
    [DispId(110)]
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
    void ixAdd(IFileInfo item);

    [DispId(202)]
    void ixRemove(IFileInfo item);

    [DispId(203)]
    IFileInfo ixItem(int index);

    }

}
