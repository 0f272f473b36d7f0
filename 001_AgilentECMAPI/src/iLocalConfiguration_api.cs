/*
 * Declares the ECM instance and the Copy and CopyFrom members using the concrete ECM and
 * LocalConfiguration classes, with dispatch IDs numbered from 1000 upward.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface ILocalConfiguration_api
    {
        #region Properties (1)

        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }

        #endregion

        #region Methods (2)
    
        // Public Methods (2) 
  
        [DispIdAttribute(1001)]
        LocalConfiguration Copy();
        [DispIdAttribute(1002)]
        void CopyFrom(LocalConfiguration oLocalConfiguration);

        #endregion
    
    
    }
}
