/*
 * Defines the COM contract for one base entry, with read-only ID, Name, Type and TypeName, XML
 * persistence, and access to its IMetaCategories collection.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaBase
    {
        [DispIdAttribute(100)]
        IECM ixECMInstance { get; set; }
        [DispIdAttribute(101)]
        int ID { get; }
        [DispIdAttribute(102)]
        string Name { get; }
        [DispIdAttribute(103)]
        string Type { get; }
        [DispIdAttribute(104)]
        string TypeName { get; }
        /// <summary>
        /// Returns a category collection, the level below a base, whose own LoadFromECM takes an
        /// int base ID.
        /// </summary>
        [DispIdAttribute(105)]
        IMetaCategories ixGetMetaCategories();
        [DispIdAttribute(106)]
        string SaveToXML();
        [DispIdAttribute(107)]
        void LoadFromXML(string data);
        /// <summary>
        /// ID, Name, Type and TypeName have no setters, so these four CustomSet_ methods, each
        /// taking a token and returning a bool, are the interface's only way to assign them.
        /// </summary>
        [DispIdAttribute(108)]
        bool CustomSet_ID(string token, Int32 value);
        [DispIdAttribute(109)]
        bool CustomSet_Name(string token, string value);
        [DispIdAttribute(110)]
        bool CustomSet_Type(string token, string value);
        [DispIdAttribute(111)]
        bool CustomSet_TypeName(string token, string value);
    }
}
