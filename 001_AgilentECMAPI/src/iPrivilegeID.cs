/*
 * Defines the COM contract for a privilege identifier that exposes its value as a string and
 * supports copying and comparison.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IPrivilegeID
    {
        [DispIdAttribute(100)]
        IPrivilegeID ixCopy();
        [DispIdAttribute(101)]
        void ixCopyFrom(IPrivilegeID from);
        [DispIdAttribute(102)]
        bool ixEquals(IPrivilegeID id);

        /// <summary>
        /// Takes dispatch ID 105, leaving 103 and 104 unused.
        /// </summary>
        [DispIdAttribute(105)]
        string StringValue { get; set; }
    }
}
