/*
 * Adds concrete-typed members: ECM at ID 1000, and Copy and CopyFrom, which work with the
 * Privilege class.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IPrivilege_api
    {
        #region Properties (1)
        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }
        #endregion

        #region Methods (2)

        // Public Methods (2) 
        [DispIdAttribute(1001)]
        Privilege Copy();
        /// <summary>
        /// CopyFrom takes a Privilege and returns nothing.
        /// </summary>
        [DispIdAttribute(1002)]
        void CopyFrom(Privilege privilege);
        #endregion
    }    
}
