/*
 * Gives the COM contract for a single attribute. ID, Name and Datatype are get-only, so the three
 * CustomSet_ methods are the only way this interface offers to assign them. Each CustomSet_ method
 * takes a string token with the value and returns a bool.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaAttribute
    {
        [DispIdAttribute(100)]
        IECM ixECMInstance { get; set; }
        [DispIdAttribute(101)]
        int ID { get; }
        [DispIdAttribute(102)]
        string Name { get; }
        [DispIdAttribute(103)]
        int Datatype { get; }
        [DispIdAttribute(104)]
        string SaveToXML();
        [DispIdAttribute(105)]
        void LoadFromXML(string data);
        [DispIdAttribute(106)]
        bool CustomSet_ID(string token, Int32 value);
        [DispIdAttribute(107)]
        bool CustomSet_Name(string token, string value);
        [DispIdAttribute(108)]
        bool CustomSet_Datatype(string token, Int32 value);
    }
}
