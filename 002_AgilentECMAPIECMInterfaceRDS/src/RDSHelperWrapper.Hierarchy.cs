/*
 * The four-level hierarchy of locations, cabinets, drawers and folders is exposed through the same
 * pattern as the file calls: IsCallValid on sMagic, an object array of positional arguments,
 * CallHelper by operation name, and result slots read back once it succeeds. List calls turn a
 * record set indexed [column, row] into IFolderInfo objects made by m_ecm. Each object is loaded
 * by the internalLoad method for its level and appended to the caller's collection. Detail calls
 * fill one IFolderInfo from row 0 after setting its ID to the requested one. Path lookups, ID
 * lookups and the add calls read string slots that start as "", so a slot the helper leaves alone
 * comes back "".
 */
using System;

using Agilent.ECMAPI;


namespace Agilent.ECMAPI.ECMInterfaceRDS
{
  /// <summary>
  /// The hierarchy of locations, cabinets, drawers and folders: listing, details, object types,
  /// paths and IDs, and the changes to folders.
  /// </summary>
  public partial class RDSHelperWrapper
  {
    #region "Hierarchy"

    /// <summary>
    /// Locations are the top level, so no parent ID is sent, and the record set sits in slot 2
    /// instead of 3.
    /// </summary>
    public bool GetLocations(string sMagic, string sDomainID, string sUserID, IFolderInfos oFolderInfos,
                             ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, null };
      if (!CallHelper("GetLocations", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[2];
      // Rows are appended without clearing oFolderInfos, so a record set with zero rows leaves the
      // collection unchanged.
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFolderInfo oInfo = m_ecm.Factory_IFolderInfo();
        oInfo.ixECMInstance = m_ecm;
        internalLoadLocationDetail(oInfo, saRecordSet, i);
        oFolderInfos.ixAdd(oInfo);
      }
      return true;
    }

    /// <summary>
    /// Lists the cabinets under sParentID and loads each row with the cabinet loader.
    /// </summary>
    public bool GetCabinets(string sMagic, string sDomainID, string sUserID, string sParentID, IFolderInfos oFolderInfos,
                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sParentID, null };
      if (!CallHelper("GetCabinets", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFolderInfo oInfo = m_ecm.Factory_IFolderInfo();
        oInfo.ixECMInstance = m_ecm;
        internalLoadCabinetDetail(oInfo, saRecordSet, i);
        oFolderInfos.ixAdd(oInfo);
      }
      return true;
    }

    public bool GetDrawers(string sMagic, string sDomainID, string sUserID, string sParentID, IFolderInfos oFolderInfos,
                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sParentID, null };
      if (!CallHelper("GetDrawers", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFolderInfo oInfo = m_ecm.Factory_IFolderInfo();
        oInfo.ixECMInstance = m_ecm;
        internalLoadDrawerDetail(oInfo, saRecordSet, i);
        oFolderInfos.ixAdd(oInfo);
      }
      return true;
    }

    /// <summary>
    /// GetCabinets, GetDrawers and GetFolders differ only in the helper name and in the
    /// internalLoad method chosen for the rows.
    /// </summary>
    public bool GetFolders(string sMagic, string sDomainID, string sUserID, string sParentID, IFolderInfos oFolderInfos,
                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sParentID, null };
      if (!CallHelper("GetFolders", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFolderInfo oInfo = m_ecm.Factory_IFolderInfo();
        oInfo.ixECMInstance = m_ecm;
        internalLoadFolderDetail(oInfo, saRecordSet, i);
        oFolderInfos.ixAdd(oInfo);
      }
      return true;
    }

    /// <summary>
    /// One chunk of the children of sParentID ("" for the locations). lStartIndexIn is 1-based;
    /// lStartIndexOut comes back 0 after the last chunk, lTotalCount as the number of children.
    /// </summary>
    public bool GetFoldersChunk(string sMagic, string sDomainID, string sUserID, string sParentID,
                                string sLCDFContainerType, int lStartIndexIn, int lChunkSize, int iSortType,
                                ref int lStartIndexOut, ref int lTotalCount, IFolderInfos oFolderInfos,
                                ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slots 7 and 8 start as 0 rather than null. Convert.ToInt32 gives 0 for either, so
      // lStartIndexOut and lTotalCount read 0 if the helper leaves them unchanged.
      object[] args = { sDomainID, sUserID, sParentID, sLCDFContainerType, lStartIndexIn, lChunkSize, iSortType, 0, 0, null };
      if (!CallHelper("GetFoldersChunk", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The caller passes each lStartIndexOut back as lStartIndexIn and stops at 0. Every chunk is
      // appended to the same oFolderInfos.
      lStartIndexOut = Convert.ToInt32(args[7]);
      lTotalCount = Convert.ToInt32(args[8]);
      System.Array saRecordSet = (System.Array)args[9];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFolderInfo oInfo = m_ecm.Factory_IFolderInfo();
        oInfo.ixECMInstance = m_ecm;
        // Chunk rows always use internalLoadFolderDetailChunk, whatever level sParentID is at,
        // instead of the per-level loaders of the other list calls.
        internalLoadFolderDetailChunk(oInfo, saRecordSet, i);
        oFolderInfos.ixAdd(oInfo);
      }
      return true;
    }

    /// <summary>
    /// The objects of level nLevel (0 location .. 3 folder) named sName; with bLike, sName is a
    /// pattern.
    /// </summary>
    public bool GetFoldersByName(string sMagic, string sDomainID, string sUserID, int nLevel, string sName, bool bLike,
                                 IFolderInfos oFolderInfos, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, nLevel, sName, bLike, null };
      if (!CallHelper("GetFoldersByName", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[5];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFolderInfo oInfo = m_ecm.Factory_IFolderInfo();
        oInfo.ixECMInstance = m_ecm;
        // The loader is chosen by nLevel, not by the row. 0, 1 and 2 pick the location, cabinet
        // and drawer loaders, and every other value, 3 but also 4 or -1, falls to the folder
        // loader.
        switch (nLevel)
        {
          case 0:
            internalLoadLocationDetail(oInfo, saRecordSet, i);
            break;
          case 1:
            internalLoadCabinetDetail(oInfo, saRecordSet, i);
            break;
          case 2:
            internalLoadDrawerDetail(oInfo, saRecordSet, i);
            break;
          default:
            internalLoadFolderDetail(oInfo, saRecordSet, i);
            break;
        }
        oFolderInfos.ixAdd(oInfo);
      }
      return true;
    }

    /// <summary>
    /// Fills oFolderInfo in place. Its ixID must already exist, since its StringValue is assigned
    /// here.
    /// </summary>
    public bool GetLocationDetails(string sMagic, string sDomainID, string sUserID, string sObjectID, IFolderInfo oFolderInfo,
                                   ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sObjectID, null };
      if (!CallHelper("GetLocationDetails", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      // The ID is taken from the argument first, and row 0 is loaded after it; any other rows are
      // ignored.
      oFolderInfo.ixID.StringValue = sObjectID;
      internalLoadLocationDetailSINGLE(oFolderInfo, saRecordSet, 0);
      return true;
    }

    /// <summary>
    /// Same steps as GetLocationDetails, with the cabinet helper name and the cabinet single-row
    /// loader.
    /// </summary>
    public bool GetCabinetDetails(string sMagic, string sDomainID, string sUserID, string sObjectID, IFolderInfo oFolderInfo,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sObjectID, null };
      if (!CallHelper("GetCabinetDetails", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      oFolderInfo.ixID.StringValue = sObjectID;
      internalLoadCabinetDetailSINGLE(oFolderInfo, saRecordSet, 0);
      return true;
    }

    /// <summary>
    /// Same steps as GetLocationDetails, with the drawer helper name and the drawer single-row
    /// loader.
    /// </summary>
    public bool GetDrawerDetails(string sMagic, string sDomainID, string sUserID, string sObjectID, IFolderInfo oFolderInfo,
                                 ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sObjectID, null };
      if (!CallHelper("GetDrawerDetails", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      oFolderInfo.ixID.StringValue = sObjectID;
      internalLoadDrawerDetailSINGLE(oFolderInfo, saRecordSet, 0);
      return true;
    }

    /// <summary>
    /// Serves cabinets and drawers too: internalGetParentIDFromTypeAndID asks it for the parent
    /// of any of them.
    /// </summary>
    public bool GetFolderDetails(string sMagic, string sDomainID, string sUserID, string sObjectID, IFolderInfo oFolderInfo,
                                 ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sObjectID, null };
      if (!CallHelper("GetFolderDetails", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      oFolderInfo.ixID.StringValue = sObjectID;
      // Always uses the folder single-row loader, whatever level sObjectID is at.
      internalLoadFolderDetailSINGLE(oFolderInfo, saRecordSet, 0);
      return true;
    }

    /// <summary>
    /// iType: 0 location, 1 cabinet, 2 drawer, 3 folder, 4 file.
    /// </summary>
    public bool DetermineObjectTypeFromID(string sMagic, string sDomainID, string sUserID, string strID, ref int iType,
                                          ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slot 3 starts as 0, so if the helper leaves it unchanged, iType reads 0, the same value as
      // a location.
      object[] args = { sDomainID, sUserID, strID, 0 };
      if (!CallHelper("DetermineObjectTypeFromID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      iType = Convert.ToInt32(args[3]);
      return true;
    }

    public bool GetFullPathFromID(string sMagic, string sDomainID, string sUserID, string strID, ref string sPath,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, strID, "" };
      if (!CallHelper("GetFullPathFromID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // A plain cast, so slot 3 must hold a string or null. A null there reaches sPath as null,
      // not "", unlike the Convert.ToString reads in the file calls.
      sPath = (string)args[3];
      return true;
    }

    /// <summary>
    /// Each level the path passes through gets its ID (sFolderID the deepest folder, sFileID
    /// the file the path ends in); the levels it does not reach come back "".
    /// </summary>
    public bool GetObjectIDFromPath(string sMagic, string sDomainID, string sUserID, string sFullPath,
                                    ref string sLocationID, ref string sCabinetID, ref string sDrawerID,
                                    ref string sFolderID, ref string sFileID,
                                    ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Five "" result slots follow the three inputs: slot 3 is the location, 4 the cabinet, 5 the
      // drawer, 6 the folder and 7 the file.
      object[] args = { sDomainID, sUserID, sFullPath, "", "", "", "", "" };
      if (!CallHelper("GetObjectIDFromPath", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sLocationID = (string)args[3];
      sCabinetID = (string)args[4];
      sDrawerID = (string)args[5];
      sFolderID = (string)args[6];
      sFileID = (string)args[7];
      return true;
    }

    /// <summary>
    /// As GetObjectIDFromPath for the path of a file; sFileID is that of revision sRevision.
    /// </summary>
    public bool GetObjectIDFromPathWithVersion(string sMagic, string sDomainID, string sUserID, string sFullPath, string sRevision,
                                               ref string sLocationID, ref string sCabinetID, ref string sDrawerID,
                                               ref string sFolderID, ref string sFileID,
                                               ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // sRevision takes slot 3, so every result sits one place later than in GetObjectIDFromPath:
      // location in slot 4 through file in slot 8.
      object[] args = { sDomainID, sUserID, sFullPath, sRevision, "", "", "", "", "" };
      if (!CallHelper("GetObjectIDFromPathWithVersion", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sLocationID = (string)args[4];
      sCabinetID = (string)args[5];
      sDrawerID = (string)args[6];
      sFolderID = (string)args[7];
      sFileID = (string)args[8];
      return true;
    }

    /// <summary>
    /// sFolderID comes back "" with no error when the files are not all in one folder.
    /// </summary>
    public bool GetCommonFolderID(string sMagic, string sDomainID, string sUserID, string[] aFileIDs, ref string sFolderID,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // aFileIDs goes in as one array element. The answer is read from slot 3 with a plain cast,
      // so a null there reaches sFolderID as null.
      object[] args = { sDomainID, sUserID, aFileIDs, "" };
      if (!CallHelper("GetCommonFolderID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sFolderID = (string)args[3];
      return true;
    }

    /// <summary>
    /// The top level has no parent, so the new ID is in slot 3. The other add calls put sParentID
    /// before the name and read slot 4.
    /// </summary>
    public bool AddLocation(string sMagic, string sDomainID, string sUserID, string sName, ref string sID,
                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sName, "" };
      if (!CallHelper("AddLocation", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sID = (string)args[3];
      return true;
    }

    /// <summary>
    /// AddCabinet, AddDrawer and AddFolder pack the same five arguments and differ only in the
    /// helper name. sID is written only on success.
    /// </summary>
    public bool AddCabinet(string sMagic, string sDomainID, string sUserID, string sParentID, string sName, ref string sID,
                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sParentID, sName, "" };
      if (!CallHelper("AddCabinet", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sID = (string)args[4];
      return true;
    }

    public bool AddDrawer(string sMagic, string sDomainID, string sUserID, string sParentID, string sName, ref string sID,
                          ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sParentID, sName, "" };
      if (!CallHelper("AddDrawer", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sID = (string)args[4];
      return true;
    }

    public bool AddFolder(string sMagic, string sDomainID, string sUserID, string sParentID, string sName, ref string sID,
                          ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sParentID, sName, "" };
      if (!CallHelper("AddFolder", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sID = (string)args[4];
      return true;
    }

    /// <summary>
    /// Refused for an object that still holds folders or files; DeleteFolderDeep removes those
    /// too.
    /// </summary>
    public bool DeleteFolder(string sMagic, string sDomainID, string sUserID, string sObjectID, string sReason,
                             ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // sReason goes with the ID, and only the bool comes back.
      object[] args = { sDomainID, sUserID, sObjectID, sReason };
      return CallHelper("DeleteFolder", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// Same arguments as DeleteFolder under its own helper name. Only the bool comes back, and
    /// nothing lists what was removed.
    /// </summary>
    public bool DeleteFolderDeep(string sMagic, string sDomainID, string sUserID, string sObjectID, string sReason,
                                 ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sObjectID, sReason };
      return CallHelper("DeleteFolderDeep", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool RenameFolder(string sMagic, string sDomainID, string sUserID, string sObjectID, string sNewName,
                             ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Takes the object ID and the new name only, with no reason, unlike the delete and move
      // calls.
      object[] args = { sDomainID, sUserID, sObjectID, sNewName };
      return CallHelper("RenameFolder", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool MoveFolder(string sMagic, string sDomainID, string sUserID, string sSourceFolderID, string sDestinationFolderID, string sReason,
                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Both folders are named by ID, and sReason is sent last.
      object[] args = { sDomainID, sUserID, sSourceFolderID, sDestinationFolderID, sReason };
      return CallHelper("MoveFolder", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// Copies the folder at sFolderPath, with the folders below it but without files, beside
    /// itself under sNewName.
    /// </summary>
    public bool CloneFolder(string sMagic, string sServerURL, string sDomainID, string sUserID,
                            string sFolderPath, string sNewName,
                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // sServerURL goes first in the array, and the folder is named by path rather than ID, so the
      // argument order differs from the other calls here.
      object[] args = { sServerURL, sDomainID, sUserID, sFolderPath, sNewName };
      return CallHelper("CloneFolder", args, ref iErrorCode, ref sErrorMessage);
    }
    #endregion
  }
}
