/*
 * Adds the concrete ECM instance at dispatch ID 1000.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IUserDefinedKeyDefault_api
    {
        #region Properties (1)
        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }
        #endregion
    }
}
