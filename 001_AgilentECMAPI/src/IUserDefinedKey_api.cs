/*
 * Exposes a single read-write link from a user-defined key to its ECM instance, as a concrete ECM
 * class under DispId 1000.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace Agilent.ECMAPI
{
  ///<summary>
  ///
  ///      User-defined key
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("CEF5633F-DEF1-4ea0-8C6B-99E09B212D05"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserDefinedKey_api
  {
    #region Instance ECM

    [DispId(1000)]
    ECM  ECMInstance  {  get ;   set;    }
    #endregion Instance ECM
    
  }
}
