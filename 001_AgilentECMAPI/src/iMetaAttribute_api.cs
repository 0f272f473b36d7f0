/*
 * Adds the ECM instance property, typed as the concrete class, at dispatch ID 1000.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaAttribute_api
    {
        #region Properties (1)
        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }
        #endregion
    }
}
