/*
 * Adds the concrete ECM instance at dispatch ID 1000.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface ISystemUDK_api
    {
        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }
    }
}
