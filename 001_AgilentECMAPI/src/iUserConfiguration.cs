/*
 * Exposes a settable name and value pair with creation and modification dates held as strings,
 * plus XML persistence.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IUserConfiguration
    {
        #region Properties (2)

        [DispIdAttribute(100)]
        string Name { get; set; }
        [DispIdAttribute(101)]
        string Value { get; set; }

        #endregion
        /// <summary>
        /// The dates are typed as strings, not DateTime, in this contract.
        /// </summary>
        [DispIdAttribute(102)]
        string CreateDate { get; set; }
        [DispIdAttribute(103)]
        string ModifiedDate { get; set; }

       [DispIdAttribute(104)]
        string SaveToXML();
        [DispIdAttribute(105)]
        void LoadFromXML(string data);
    }
}
