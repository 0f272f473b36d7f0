/*
 * Offers the same folder key-default collection through concrete class types such as ECMObjectID
 * and ECM instead of their interfaces, plus list-style editing. Its DispIds start at 1000, which
 * keeps them clear of the 100 and 200 ranges used by the companion interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace Agilent.ECMAPI
{
  ///<summary>
  ///
  ///      Folder user-defined keys collection
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("B62B5F92-F2C3-4909-9844-0F68ED60A471"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserDefinedKeyDefaults_api
  {
    #region Instance ECM

    [DispId(1000)]
    ECMObjectID FolderID
    {
      get;         			
    }        
    
    [DispId(1001)]
    ECM  ECMInstance  {  get ;   set;    }
	
    [DispId(1002)]
    void LoadFromECM(ECMObjectID folderID);
    #endregion Instance ECM
    
    #region Object method
    /// <summary>
    /// This indexer and the members below it have no DispId attribute, so this code fixes no
    /// dispatch ID for them.
    /// </summary>
    UserDefinedKeyDefault this[int index]{get; set;}
		
    int Count {get; }
    
    void Add(UserDefinedKeyDefault item);
	
    void Clear();
    
    void Remove (UserDefinedKeyDefault item);
    
    void RemoveAt(int iIndex);        
    
    /// <summary>
    /// GetType and ToString match public System.Object members, so any implementing class already
    /// satisfies them, and declaring them here makes them callable through this interface.
    /// </summary>
    Type GetType();

    String ToString();    
    #endregion Object method
  }
}
