/*
 * Repeats Copy, CopyFrom and the equality test with the concrete PrivilegeID type, at IDs
 * 1000–1002.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IPrivilegeID_api
    {
        [DispIdAttribute(1000)]
        PrivilegeID Copy();
        [DispIdAttribute(1001)]
        void CopyFrom(PrivilegeID oFrom);
        /// <summary>
        /// Overloads Equals for PrivilegeID, alongside object's Equals(object).
        /// </summary>
        [DispIdAttribute(1002)]
        bool Equals(PrivilegeID id);
    }
}
