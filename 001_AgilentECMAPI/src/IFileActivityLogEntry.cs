/*
 * Declares a dual COM interface for one activity log entry. It has nine read-only string or enum
 * properties describing the logged event, XML save and load, and one CustomSet_ method for each of
 * those nine properties. Only ixECMInstance has a setter.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("CE58A183-ECB2-47f2-B0B5-D3A189599F9E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileActivityLogEntry{

    [DispId(100)]
    IECM ixECMInstance
    {
        get;
        set;
    }

    /// <summary>
    /// DateTime is declared as a string, not System.DateTime, so callers receive text and must
    /// parse it themselves.
    /// </summary>
    [DispId(101)]
    string DateTime
    {
        get;
    }

    [DispId(102)]
    string User
    {
        get;
    }

    [DispId(103)]
    string Description
    {
        get;
    }

    [DispId(104)]
    string Reason
    {
        get;
    }

    [DispId(105)]
    enumLogActivityType LogActivityType
    {
        get;
    }

    [DispId(106)]
    enumLogObjectType LogObjectType
    {
        get;
    }

    [DispId(107)]
    string ComputerName
    {
        get;
    }

    [DispId(108)]
    string Application
    {
        get;
    }

    [DispId(109)]
    string ObjectID
    {
        get;
    }

    [DispId(110)]
    string SaveToXML();

    [DispId(111)]
    void LoadFromXML(string sData);

    /// <summary>
    /// Each CustomSet_ method takes a string token and the new value and returns a bool, giving a
    /// write path for a property that has only a getter. DispIds 112–120 follow the order of the
    /// properties at 101–109, each offset by 11.
    /// </summary>
    [DispId(112)]
    bool CustomSet_DateTime(
        string	token,
        string   value
    );

    [DispId(113)]
    bool CustomSet_User(
        string	token,
        string   value
    );

    [DispId(114)]
    bool CustomSet_Description(
        string	token,
        string   value
    );

    [DispId(115)]
    bool CustomSet_Reason(
        string	token,
        string   value
    );

    [DispId(116)]
    bool CustomSet_LogActivityType(
        string	token,
        enumLogActivityType   value
    );

    [DispId(117)]
    bool CustomSet_LogObjectType(
        string	token,
        enumLogObjectType   value
    );

    [DispId(118)]
    bool CustomSet_ComputerName(
        string	token,
        string   value
    );

    [DispId(119)]
    bool CustomSet_Application(
        string	token,
        string   value
    );

    [DispId(120)]
    bool CustomSet_ObjectID(
        string	token,
        string   value
    );

    }

}
