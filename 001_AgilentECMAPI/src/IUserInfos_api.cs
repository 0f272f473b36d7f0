/*
 * Concrete-typed counterpart of the user list that finds users by ECMObjectID or by name and
 * returns UserInfo objects. It also has an indexer and list-style editing without DispId
 * attributes.
 */
using System; 
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Xml.Serialization;
namespace Agilent.ECMAPI
{
  ///<summary>
  ///
  ///      Collection of user IDs 
  ///    
  ///</summary>	
  [ComVisible(true), Guid("082B5E3C-D56D-4710-98DC-B471D78756AB"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserInfos_api
  {
    #region Instance ECM
    
    [DispId(1000)]
    ECM  ECMInstance  {  get ;   set;    }
	
    [DispId(1001)]
    UserInfo FindByID(ECMObjectID id);
    
    /// <summary>
    /// LoadFromECM is not declared on this interface, so filling the list by domain has to go
    /// through IUserInfos.
    /// </summary>
    [DispId(1002)]
    UserInfo FindByUserName(string name);
    #endregion Instance ECM
    
    #region Object method
    UserInfo this[int index]{get; set;}
		
    int Count {get; }
    
    void Add(UserInfo item);
	
    void Clear();
    
    void Remove (UserInfo item);
    
    void RemoveAt(int iIndex);        
    
    Type GetType();

    String ToString();    
    #endregion Object method
  }
}
