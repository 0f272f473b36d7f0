/*
 * Declares a dual COM interface for a collection of IFileGroupInfo items. It loads through
 * ixLoadFromECM taking a file ID or from XML, has a read-only Loaded flag, and offers the
 * 200-series ixCount, ixAdd, ixRemove and ixItem for element access.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("C70934B6-5838-497e-A8E6-4BF28259EE83")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileGroupInfos{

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

    /// <summary>
    /// Unlike IFileInfos and IFileActivityLogEntries, this collection declares no ChunkSize or
    /// LoadNextChunk, so ixLoadFromECM is its only ECM load call.
    /// </summary>
    [DispId(102)]
    void ixLoadFromECM(
        IECMObjectID fileID
    );

    [DispId(103)]
    string SaveToXML();

    [DispId(104)]
    void LoadFromXML(string data);

    [DispId(200)]
    int ixCount
    {
        get;
    }

    [DispId(201)]
    void ixAdd(IFileGroupInfo item);

    [DispId(202)]
    void ixRemove(IFileGroupInfo item);

    [DispId(203)]
    IFileGroupInfo ixItem(int index);

    }

}
