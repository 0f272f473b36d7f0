/*
 * Declares the dual COM interface for one user account record. It carries the account's name and
 * contact fields, password rules, expiry days and a disabled flag, together with its ECM object ID
 * and instance. The record can be saved to and loaded from an XML string, and every property
 * except Password can be both read and set.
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
  [ComVisible(true), Guid("DAC9DC99-D5C7-404d-9C9F-417DF98F5F44"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserInfo
  {
    [DispId(101)]
    IECMObjectID ixID 
    {
      get;
      set;      
    }  

    [DispId(102)]
    IECM  ixECMInstance  {  get ;   set;    }
    
    [DispId(103)]
    string UserName 
    {
      get;
      set;      
    }

    [DispId(104)]
    string FullName 
    {
      get;
      set;      
    }

    /// <summary>
    /// Password has only a setter, so callers can assign it but can never read it back through this
    /// interface.
    /// </summary>
    [DispId(105)]
		string Password
    {
      set;            
    }
    
    [DispId(106)]
    string Title 
    {
      get;
      set;      
    }

    [DispId(107)]
    string Description 
    {
      get;
      set;      
    }

    [DispId(108)]
    string Email 
    {
      get;
      set;      
    }

    [DispId(109)]
    bool CanChangePassword
    {
      get;
      set;      
    }

    [DispId(110)]
    bool MustChangePassword
    {
      get;
      set;      
    }

    /// <summary>
    /// An int; no range is enforced here, so it can be negative or zero.
    /// </summary>
    [DispId(111)]
    int DaysToExpire 
    {
      get;
      set;      
    }


    [DispId(112)]
    bool AccountDisabled
    {
      get;
      set;      
    }

    [DispId(113)]
    string SaveToXML();
    
    [DispId(114)]
    void LoadFromXML(string data);

    /// <summary>
    /// Takes two token strings and returns a string, and this declaration leaves open what the
    /// tokens select.
    /// </summary>
    [DispId(115)]
    string CustomGet_Custom(string token, string token2);

    /// <summary>
    /// FullUserID is a read-write string that is separate from UserName and sits at DispId 116,
    /// after the XML members.
    /// </summary>
    [DispId(116)]
    string FullUserID
    {
      get;
      set;      
    }
    
  }
}
