/*
 * Declares a dual COM interface for one key: read-only Name, Value, DataType and KeyType, a
 * DataTypeAsString method, and XML save and load. It has no ECM context member and no setters.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("4E6FB98B-1FB5-45dd-AB89-CFE9C4E55AEF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileKey{

    [DispId(100)]
    string Name
    {
        get;
    }

    /// <summary>
    /// Value is declared as a string whatever enumFileKeyDataType DataType reports.
    /// </summary>
    [DispId(101)]
    string Value
    {
        get;
    }

    [DispId(102)]
    enumFileKeyDataType DataType
    {
        get;
    }

    [DispId(103)]
    string KeyType
    {
        get;
    }

    [DispId(104)]
    string DataTypeAsString();

    [DispId(105)]
    string SaveToXML();

    [DispId(106)]
    void LoadFromXML(string data);

    }

}
