/*
 * Concrete-typed counterpart of the user group info collection that works on UserGroupInfo objects
 * through an indexer and list-style editing. None of its members has a DispId attribute, and
 * System.Object already satisfies GetType and ToString.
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
  [ComVisible(true), Guid("8747CE45-6657-4493-BA9A-EA5DE4D1E1A9"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserGroupInfos_api
  {

    #region Object method
    UserGroupInfo this[int index]{get; set;}
		
    int Count {get; }
    
    void Add(UserGroupInfo item);
	
    void Clear();
    
    void Remove (UserGroupInfo item);
    
    void RemoveAt(int iIndex);        
    
    Type GetType();

    String ToString();    
    #endregion Object method
  }

}
