/*
 * Declares a dual COM interface for a file group with a settable ixID and ECM context. It returns
 * its member files, adds or removes files in IFileInfos batches, returns one IFileInfo for a given
 * IECMObjectID, and saves to and loads from XML.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("3A406651-F13E-4e6f-A4D4-2ABFBC0677BA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileGroupInfo{

    [DispId(100)]
    IECMObjectID ixID
    {
        get;
        set;
    }

    [DispId(101)]
    IECM ixECMInstance
    {
        get;
        set;
    }

    [DispId(102)]
    IFileInfos ixGetFileInfos();

    [DispId(103)]
    void ixAddFiles(
        IFileInfos   fileInfos
        );

    /// <summary>
    /// ixRemoveFiles gives a second result through the out bool groupWasRemoved, which callers
    /// should read after the call; as an out parameter it is assigned whenever the method returns
    /// normally.
    /// </summary>
    [DispId(104)]
    void ixRemoveFiles(
        IFileInfos    fileInfos,
        out bool    groupWasRemoved
        );

    [DispId(105)]
    IFileInfo ixFindFileInfoByFileID(
        IECMObjectID   id
        );

    [DispId(106)]
    string SaveToXML();

    [DispId(107)]
    void LoadFromXML(string data);

    }

}
