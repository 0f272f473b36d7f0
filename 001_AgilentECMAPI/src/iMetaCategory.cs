/*
 * Defines the COM contract for one category, with a read-only ID and Name, its attribute
 * collection, and XML persistence.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaCategory
    {
        [DispIdAttribute(100)]
        IECM ixECMInstance { get; set; }
        [DispIdAttribute(101)]
        int ID { get; }
        [DispIdAttribute(102)]
        string Name { get; }
        /// <summary>
        /// The numbering skips 103 and 104 and resumes at 105.
        /// </summary>
        [DispIdAttribute(105)]
        IMetaAttributes ixGetMetaAttributes();     
        [DispIdAttribute(106)]
        string SaveToXML();
        [DispIdAttribute(107)]
        void LoadFromXML(string data);
        /// <summary>
        /// ID and Name are get-only, so these CustomSet_ methods are this interface's only way to
        /// assign them.
        /// </summary>
        [DispIdAttribute(108)]
        bool CustomSet_ID(string token, Int32 value);
        [DispIdAttribute(109)]
        bool CustomSet_Name(string token, string value);
    }
}
