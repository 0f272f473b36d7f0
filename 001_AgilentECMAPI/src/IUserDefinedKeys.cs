/*
 * Declares the dual COM interface for a file's collection of user-defined keys. Compared with the
 * folder variant, it can also write the keys back to the ECM instance by file ID and has a switch
 * for validation on save. Keys come in from the instance or from an XML string and are then
 * changed by index, add and remove.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace Agilent.ECMAPI
{
  ///<summary>
  ///
  ///      File user-defined keys
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("19FB3729-B79E-4773-90C0-B5F38C3BD967"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserDefinedKeys
  {
    #region Instance ECM
    [DispId(100)]
    bool  Loaded  {  get ;   }
    
    [DispId(101)]
    IECMObjectID ixFileID 
    {
      get;      
    }  

    [DispId(102)]
    IECM  ixECMInstance  {  get ;   set;    }
    
    [DispId(103)]
    void ixLoadFromECM(IECMObjectID fileID);
    
    [DispId(104)]
    string SaveToXML();
    
    [DispId(105)]
    void LoadFromXML(string data);

    [DispId(106)]
    void ixSaveToECM(IECMObjectID fileID);

    /// <summary>
    /// The flag is passed as a method argument rather than as a property, so it can be set but not
    /// read back through this interface.
    /// </summary>
    [DispId(107)]
    void ValidateOnSave(bool value);
    #endregion Instance ECM
    
    #region Object method
            
    [DispId(200)]
    int  ixCount  {  get ;   }
    
    [DispId(201)]
    void ixAdd(IUserDefinedKey item);
    
    [DispId(202)]
    void ixRemove(IUserDefinedKey item);
    
    [DispId(203)]
    IUserDefinedKey ixItem(int index);
    #endregion Object method
  }

}
