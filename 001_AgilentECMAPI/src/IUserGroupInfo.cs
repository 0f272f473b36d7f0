/*
 * Describes one user or group entry as four strings that have only getters. Through this
 * interface, each value can be changed only by its matching CustomSet method, which takes a token
 * and the new value and returns a bool.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace Agilent.ECMAPI
{
  ///<summary>
  ///
  ///      Used by Report Generator tool
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("2ADEC1ED-ED32-4869-AD36-017023B94E0A"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserGroupInfo
  {
    [DispId(100)]
    string UserID{  get ;    }
    
    [DispId(101)]
    string GroupID{  get ;    }
    
    [DispId(102)]
    string DomainName{  get ;    }
    
    [DispId(103)]
    string UserName{  get ;    }
    
    /// <summary>
    /// The token comes before the value, and this declaration does not say what the returned bool
    /// means.
    /// </summary>
    [DispId(104)]
    bool CustomSet_UserID(string token, string value);

    [DispId(105)]
    bool CustomSet_GroupID(string token, string value);

    [DispId(106)]
    bool CustomSet_DomainName(string token, string value);

    [DispId(107)]
    bool CustomSet_UserName(string token, string value);
  }

}
