/*
 * Declares the same members, with the same dispatch IDs 100–109, for a default user-defined key:
 * key, value, enum data type, text form, XML persistence and CustomSet_ methods.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IUserDefinedKeyDefault
    {
        #region Properties

        [DispIdAttribute(100)]
        IECM ixECMInstance { get; set; }
        [DispIdAttribute(101)]
        string Key { get; set; }
        [DispIdAttribute(102)]
        string Value { get; set; }
        [DispIdAttribute(103)]
        enumUserDefinedKeyDataType DataType { get; set; }
        #endregion

        #region Methods

        // Public Methods (6)

        [DispIdAttribute(104)]
        string DataTypeAsString();
        /// <summary>
        /// SaveToXML and LoadFromXML use IDs 105 and 106, the same as IUserDefinedKey.
        /// </summary>
        [DispIdAttribute(105)]
        string SaveToXML();
        [DispIdAttribute(106)]
        void LoadFromXML(string data);

        /// <summary>
        /// These token-based setters sit alongside the plain property setters and report success as
        /// a bool.
        /// </summary>
        [DispIdAttribute(107)]
        bool CustomSet_Key(string token, string value);
        [DispIdAttribute(108)]
        bool CustomSet_Value(string token, string value);
        [DispIdAttribute(109)]
        bool CustomSet_DataType(string token, enumUserDefinedKeyDataType value);

        #endregion
    }   
}
