/*
 * Dual COM interface for a collection of IUserGroupInfo entries, with count, add, remove and
 * indexed read under DispIds 200 to 203. Unlike the key collections, it has no load or XML
 * members.
 */
using System; 
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace Agilent.ECMAPI
{
  ///<summary>
  ///
  ///      Collection of user group info
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("F97FB2F1-9DF7-497e-B405-1CD2CDA2832C"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserGroupInfos
  {

    #region Object method
            
    [DispId(200)]
    int  ixCount  {  get ;   }
    
    [DispId(201)]
    void ixAdd(IUserGroupInfo item);
    
    [DispId(202)]
    void ixRemove(IUserGroupInfo item);
    
    [DispId(203)]
    IUserGroupInfo ixItem(int index);
    #endregion Object method
  }

}
