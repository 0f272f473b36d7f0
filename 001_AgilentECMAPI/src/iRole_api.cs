/*
 * Adds concrete-typed members to the role: ECM, GetPrivileges returning the Privileges class, and
 * Copy and CopyFrom working with the Role class.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IRole_api
    {
        #region Properties (1)
        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }
        #endregion

        #region Methods (3)

        // Public Methods (3) 
        [DispIdAttribute(1001)]
        Privileges GetPrivileges();
        [DispIdAttribute(1002)]
        Role Copy();
        [DispIdAttribute(1003)]
        void CopyFrom(Role oRole);
        #endregion
    }   
}
