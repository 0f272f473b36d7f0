/*
 * Concrete-typed counterpart of IUserInfo that exposes only the ECM instance and a read-write
 * ECMObjectID, under DispIds 1000 and 1001.
 */
using System; 
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
  ///<summary>
  ///
  ///      Used by user/group management    
  ///    
  ///</summary>	
  [ComVisible(true), Guid("1133CCD4-C5F5-4038-97C8-3C95B0BA3663"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserInfo_api
  {
    #region Instance ECM
    [DispId(1000)]
    ECM  ECMInstance  {  get ;   set;    }
    
    [DispId(1001)]
    ECMObjectID ID 
    {
      get;
      set;      
    }        
    #endregion Instance ECM
  }
}
