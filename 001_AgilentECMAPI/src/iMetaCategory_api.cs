/*
 * Adds the ECM instance at dispatch ID 1000 and GetMetaAtributes at 1002, which returns the
 * concrete MetaAttributes class.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaCategory_api
    {
        #region Properties (1)
         [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }
        #endregion

        #region Methods (1)

        // Public Methods (1)
         [DispIdAttribute(1002)]
        MetaAttributes GetMetaAtributes();
        #endregion
    }
}
