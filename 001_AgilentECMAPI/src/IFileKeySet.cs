/*
 * Declares a dual COM interface for a set of IFileKey items. The set has a read-only Index,
 * KeyType and Filter, XML save and load, and the 200-series ixCount, ixAdd, ixRemove and ixItem
 * for element access.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("075E8F21-5FFA-41d4-B7FC-70188D25AB92")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileKeySet{

    [DispId(100)]
    int Index
    {
        get;
    }

    [DispId(101)]
    string KeyType
    {
        get;
    }

    [DispId(102)]
    string Filter
    {
        get;
    }

    [DispId(103)]
    string SaveToXML();

    [DispId(104)]
    void LoadFromXML(string data);

    /// <summary>
    /// This 200–203 block has the same layout as the one on IFileInfos, IFileGroupInfos and
    /// IFileActivityLogEntries.
    /// </summary>
    [DispId(200)]
    int ixCount
    {
        get;
    }

    [DispId(201)]
    void ixAdd(IFileKey item);

    [DispId(202)]
    void ixRemove(IFileKey item);

    [DispId(203)]
    IFileKey ixItem(int index);

    }

}
