/*
 * Dual COM interface for a list of users that is filled from the ECM instance for a named domain
 * or from XML. The list can then be searched by ID or by user name, or walked by index.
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
  [ComVisible(true), Guid("806ADF07-A6D2-4ffc-A9E2-27B4361F1A11"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserInfos
  {
    #region Instance ECM
	
    [DispId(100)]
    void LoadFromECM(string domainName);

    /// <summary>
    /// Returns an IUserInfo, and this declaration does not fix what comes back when no user
    /// matches.
    /// </summary>
    [DispId(101)]
    IUserInfo ixFindByID(IECMObjectID id);
    
    [DispId(102)]
    string SaveToXML();
    
    [DispId(103)]
    void LoadFromXML(string data);
    
    [DispId(104)]
    IUserInfo ixFindByUserName(string userName);
    #endregion Instance ECM
    
    #region Object method
            
    [DispId(200)]
    int  ixCount  {  get ;   }
    
    [DispId(201)]
    void ixAdd(IUserInfo item);
    
    [DispId(202)]
    void ixRemove(IUserInfo item);
    
    [DispId(203)]
    IUserInfo ixItem(int index);
    
    /// <summary>
    /// Unlike the key collections, this interface puts its ECM instance at DispId 204, inside the
    /// object-method range.
    /// </summary>
    [DispId(204)]
    IECM  ixECMInstance  {  get ;   set;    }
    #endregion Object method
  }
}
