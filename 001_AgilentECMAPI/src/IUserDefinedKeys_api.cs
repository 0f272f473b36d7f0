/*
 * Concrete-typed counterpart of the file key collection that takes ECMObjectID and UserDefinedKey
 * classes instead of their interfaces. Loading and saving by file ID sit under DispIds 1000 to
 * 1003, and list-style editing follows.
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
  [ComVisible(true), Guid("3A3CFE42-3D2B-4b01-9C0D-AECB38020FCB"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IUserDefinedKeys_api
  {
    #region Instance ECM

    [DispId(1000)]
    ECMObjectID FileID
    {
      get;
      			
    }        
    
    [DispId(1001)]
    ECM  ECMInstance  {  get ;   set;    }
    
    [DispId(1002)]
    void LoadFromECM(ECMObjectID fileID);
    
    [DispId(1003)]
    void SaveToECM(ECMObjectID fileID);
    #endregion Instance ECM
    
    #region Object method
    /// <summary>
    /// The setter lets a caller replace an entry at a position, and the int index carries no stated
    /// range.
    /// </summary>
    UserDefinedKey this[int index]{get; set;}
		
    int Count {get; }
    
    void Add(UserDefinedKey item);
	
    void Clear();
    
    void Remove (UserDefinedKey item);
    
    void RemoveAt(int iIndex);        
    
    Type GetType();

    String ToString();    
    #endregion Object method
  }

}
