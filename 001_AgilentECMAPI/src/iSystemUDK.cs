/*
 * Defines the COM contract for one system user-defined key definition. It has settable ID, name,
 * typed data type, key format, required, active and custom flags and custom data, plus a text form
 * of the data type and XML persistence.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface ISystemUDK
    {
        [DispIdAttribute(100)]
        IECM ixECMInstance { get; set; }
        [DispIdAttribute(101)]
        int AttributeID { get; set; }
        [DispIdAttribute(102)]
        string AttributeName { get; set; }
        /// <summary>
        /// DataType is an enumSystemUDKDataType value. DataTypeAsString returns its text form.
        /// </summary>
        [DispIdAttribute(103)]
        enumSystemUDKDataType DataType { get; set; }
        [DispIdAttribute(104)]
        string KeyFormat { get; set; }
        [DispIdAttribute(105)]
        bool Required { get; set; }
        [DispIdAttribute(106)]
        bool IsActive { get; set; }
        [DispIdAttribute(107)]
        string CustomData { get; set; }
        [DispIdAttribute(108)]
        bool IsCustom { get; set; }

        /// <summary>
        /// Returns a string for the current DataType.
        /// </summary>
        [DispIdAttribute(109)]
        string DataTypeAsString();

        [DispIdAttribute(110)]
        string SaveToXML();
        [DispIdAttribute(111)]
        void LoadFromXML(string data);
    }
   
}
