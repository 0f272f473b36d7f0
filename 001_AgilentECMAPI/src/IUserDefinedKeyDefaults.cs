/*
 * Declares a COM-visible dual interface over a folder's collection of user-defined key defaults.
 * The collection can be filled from the ECM instance by folder ID or loaded from an XML string,
 * saved back to XML, and then read or edited by index. Every member has a fixed DispId, so
 * late-bound COM clients can call each one by number, and all parameters and results are interface
 * types.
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
  [ComVisible(true), Guid("A2BD8CA0-4B34-44d6-B55A-8B5D3F210DB3"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserDefinedKeyDefaults
  {
    #region Instance ECM
    /// <summary>
    /// Read-only here, so callers can check this flag but cannot set it through this interface.
    /// </summary>
    [DispId(100)]
    bool  Loaded  {  get ;   }
    
    [DispId(101)]
    IECMObjectID ixFolderID 
    {
      get;      
    }  

    [DispId(102)]
    IECM  ixECMInstance  {  get ;   set;    }
    
    [DispId(103)]
    void ixLoadFromECM(IECMObjectID folderID);
    
    [DispId(104)]
    string SaveToXML();
    
    [DispId(105)]
    void LoadFromXML(string data);
    #endregion Instance ECM
    
    #region Object method
            
    [DispId(200)]
    int  ixCount  {  get ;   }
    
    [DispId(201)]
    void ixAdd(IUserDefinedKeyDefault item);
    
    [DispId(202)]
    void ixRemove(IUserDefinedKeyDefault item);
    
    [DispId(203)]
    IUserDefinedKeyDefault ixItem(int index);
    #endregion Object method
  }
}
