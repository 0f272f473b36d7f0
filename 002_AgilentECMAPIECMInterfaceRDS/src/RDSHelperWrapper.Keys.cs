/*
 * Moves user-defined keys, system UDK definitions, search results, activity log entries,
 * electronic signatures and meta data between the ECM object model and a helper that is called by
 * name through CallHelper. Each public method first checks sMagic with IsCallValid, or with
 * IsPrivateKeyCallValid for the private-key call. It then packs its inputs into an object array in
 * the exact positional order the helper call expects, ending with null, 0 or "" placeholders for
 * the outputs. After a successful call the code reads those trailing slots back. Record sets there
 * are two-dimensional arrays indexed [column, row]; each row becomes an object made by an m_ecm
 * factory, filled through setters keyed by m_magic, and added to the caller's collection. A false
 * from the check or from CallHelper returns false at once, with iErrorCode and sErrorMessage
 * passed through by ref and the caller's objects not yet touched.
 */
using System;

using Agilent.ECMAPI;


namespace Agilent.ECMAPI.ECMInterfaceRDS
{
  /// <summary>
  /// User-defined keys of files and folders, system UDKs, the file search, the activity log,
  /// electronic signatures and the meta data tree.
  /// </summary>
  public partial class RDSHelperWrapper
  {
    #region user-defined keys

    /// <summary>
    /// Reads the keys of one file. The fourth args slot starts as null and is read back after the
    /// call as a record set whose first dimension is the column (0 key, 1 value, 2 data type) and
    /// whose second is the row, so GetLength(1) is the row count and a set with zero rows adds
    /// nothing. Rows are added to oUserDefinedKeys in record-set order, and the collection is not
    /// cleared first.
    /// </summary>
    public bool GetUserDefinedKeysByFileID(string sMagic, string sDomainID, string sUserID,
                                           string sFileID, IUserDefinedKeys oUserDefinedKeys,
                                           ref int iErrorCode, ref string sErrorMessage)
    {
      // The magic check runs before anything is packed or sent, so a rejected call makes no helper
      // call at all.
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFileID, null };
      if (!CallHelper("GetUserDefinedKeysByFileID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IUserDefinedKey oKey = m_ecm.Factory_IUserDefinedKey();
        oKey.ixECMInstance = m_ecm;
        // The values go onto the key object through CustomSet_ calls with the wrapper's own
        // m_magic, not the caller's sMagic.
        oKey.CustomSet_Key(m_magic, Convert.ToString(saRecordSet.GetValue(0, i)));   //KEY
        oKey.CustomSet_Value(m_magic, Convert.ToString(saRecordSet.GetValue(1, i))); //VALUE
        // Convert.ToInt32 turns a null cell into 0, and the plain enum cast does not check that
        // the number is a defined enumUserDefinedKeyDataType member.
        oKey.CustomSet_DataType(m_magic, (enumUserDefinedKeyDataType)Convert.ToInt32(saRecordSet.GetValue(2, i))); //DATATYPE
        oUserDefinedKeys.ixAdd(oKey);
      }
      return true;
    }

    /// <summary>
    /// Replaces the keys of the file named by the collection's file ID with its items.
    /// </summary>
    public bool SetFileUDKs(string sMagic, string sDomainID, string sUserID,
                            IUserDefinedKeys oUDKs,
                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The three arrays are parallel: index i in saKeys, saValues and iaDataTypes all describe
      // ixItem(i). With an empty collection n is 0, and three zero-length arrays are sent.
      int n = oUDKs.ixCount;
      string[] saKeys = new string[n];
      string[] saValues = new string[n];
      int[] iaDataTypes = new int[n];
      for (int i = 0; i < n; i++)
      {
        IUserDefinedKey oKey = oUDKs.ixItem(i);
        saKeys[i] = oKey.Key;
        saValues[i] = oKey.Value;
        // The enum is sent as its int value, the same number that GetUserDefinedKeysByFileID casts
        // back from column 2.
        iaDataTypes[i] = (int)oKey.DataType;
      }
      // The target file comes from oUDKs.ixFileID, not from a parameter, so the collection must
      // carry the right file ID before this call.
      object[] args = { sDomainID, sUserID, oUDKs.ixFileID.StringValue, saKeys, saValues, iaDataTypes };
      return CallHelper("SetFileUDKs", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// Uses the same record-set layout and loop as GetUserDefinedKeysByFileID, but for a folder;
    /// each row becomes an IUserDefinedKeyDefault added to oUserDefinedKeyDefaults.
    /// </summary>
    public bool GetUDKDefaultsForFolder(string sMagic, string sDomainID, string sUserID,
                                        string sFolderID, IUserDefinedKeyDefaults oUserDefinedKeyDefaults,
                                        ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFolderID, null };
      if (!CallHelper("GetUDKDefaultsForFolder", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IUserDefinedKeyDefault oKey = m_ecm.Factory_IUserDefinedKeyDefault();
        oKey.ixECMInstance = m_ecm;
        oKey.CustomSet_Key(m_magic, Convert.ToString(saRecordSet.GetValue(0, i)));   //KEY
        oKey.CustomSet_Value(m_magic, Convert.ToString(saRecordSet.GetValue(1, i))); //VALUE
        oKey.CustomSet_DataType(m_magic, (enumUserDefinedKeyDataType)Convert.ToInt32(saRecordSet.GetValue(2, i))); //DATATYPE
        oUserDefinedKeyDefaults.ixAdd(oKey);
      }
      return true;
    }

    /// <summary>
    /// Replaces the folder's key defaults with the items of the collection.
    /// </summary>
    public bool SetUserDefinedKeyDefaultsForFolder(string sMagic, string sDomainID, string sUserID,
                                                   string sFolderID, IUserDefinedKeyDefaults oUserDefinedKeyDefaults,
                                                   ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Packs the defaults into parallel arrays the same way as SetFileUDKs. Here the folder is
      // named by sFolderID instead of being taken from the collection.
      int n = oUserDefinedKeyDefaults.ixCount;
      string[] saKeys = new string[n];
      string[] saValues = new string[n];
      int[] iaDataTypes = new int[n];
      for (int i = 0; i < n; i++)
      {
        IUserDefinedKeyDefault oKey = oUserDefinedKeyDefaults.ixItem(i);
        saKeys[i] = oKey.Key;
        saValues[i] = oKey.Value;
        iaDataTypes[i] = (int)oKey.DataType;
      }
      object[] args = { sDomainID, sUserID, sFolderID, saKeys, saValues, iaDataTypes };
      return CallHelper("SetUserDefinedKeyDefaultsForFolder", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// The attribute is a system UDK (a user-defined attribute), which joins the folder's key
    /// defaults.
    /// </summary>
    public bool AddAttributeToFolder(string sMagic, string sDomainID, string sUserID,
                                     IECMObjectID oFolderID, int iAttributeID,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Only the folder ID's string form and the attribute number go to the helper, so
      // iAttributeID must be a system UDK's AttributeID, such as one loaded by GetSystemUDKs.
      object[] args = { sDomainID, sUserID, oFolderID.StringValue, iAttributeID };
      return CallHelper("AddAttributeToFolder", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// Mirrors AddAttributeToFolder with the same four arguments, sent to the
    /// RemoveAttributeFromFolder helper call.
    /// </summary>
    public bool RemoveAttributeFromFolder(string sMagic, string sDomainID, string sUserID,
                                          IECMObjectID oFolderID, int iAttributeID,
                                          ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, oFolderID.StringValue, iAttributeID };
      return CallHelper("RemoveAttributeFromFolder", args, ref iErrorCode, ref sErrorMessage);
    }
    #endregion

    #region system UDKs

    /// <summary>
    /// Each row has eight columns: ID, name, data type, key format, then the required and active
    /// flags, custom data and the custom flag. Unlike the user-defined key loaders, the properties
    /// are assigned directly rather than through CustomSet_ calls.
    /// </summary>
    public bool GetSystemUDKs(string sMagic, string sDomainID, string sUserID,
                              ISystemUDKs oSystemUDKs,
                              ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Only the domain and the user are sent; slot 2 receives the record set.
      object[] args = { sDomainID, sUserID, null };
      if (!CallHelper("GetSystemUDKs", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[2];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        ISystemUDK oUDK = m_ecm.Factory_ISystemUDK();
        oUDK.ixECMInstance = m_ecm;
        oUDK.AttributeID = Convert.ToInt32(saRecordSet.GetValue(0, i));                          //ID
        oUDK.AttributeName = Convert.ToString(saRecordSet.GetValue(1, i));                       //NAME
        oUDK.DataType = (enumSystemUDKDataType)Convert.ToInt32(saRecordSet.GetValue(2, i));      //DATATYPE
        oUDK.KeyFormat = Convert.ToString(saRecordSet.GetValue(3, i));                           //KEYFORMAT
        // A flag is true only when the cell's string form is exactly "1". For example, a cell
        // holding 1 gives true, while 0, an empty cell, or a null cell (which Convert.ToString
        // turns into an empty string) gives false.
        oUDK.Required = (Convert.ToString(saRecordSet.GetValue(4, i)) == "1");                   //REQUIRED
        oUDK.IsActive = (Convert.ToString(saRecordSet.GetValue(5, i)) == "1");                   //ISACTIVE
        oUDK.CustomData = Convert.ToString(saRecordSet.GetValue(6, i));                          //CUSTOMDATA
        oUDK.IsCustom = (Convert.ToString(saRecordSet.GetValue(7, i)) == "1");                   //ISCUSTOM
        oSystemUDKs.ixAdd(oUDK);
      }
      return true;
    }

    /// <summary>
    /// The server gives the new system UDK its ID, which is set on the object passed in.
    /// </summary>
    public bool AddSystemUDK(string sMagic, string sDomainID, string sUserID,
                             ISystemUDK oSystemUDK,
                             ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The ten slots follow the helper's order, and the last one, 0, is the out slot for the new
      // attribute ID. The flags are sent as bools here, although GetSystemUDKs reads them back as
      // "1" strings.
      object[] args = { sDomainID, sUserID, oSystemUDK.AttributeName, (int)oSystemUDK.DataType, oSystemUDK.KeyFormat,
                        oSystemUDK.Required, oSystemUDK.IsActive, oSystemUDK.CustomData, oSystemUDK.IsCustom, 0 };
      if (!CallHelper("AddSystemUDK", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The ID is written back onto the caller's object only after a successful call, so on
      // failure AttributeID keeps whatever value it had.
      oSystemUDK.AttributeID = Convert.ToInt32(args[9]);
      return true;
    }

    public bool UpdateSystemUDK(string sMagic, string sDomainID, string sUserID,
                                ISystemUDK oSystemUDK,
                                ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The entry to change is chosen by AttributeID, which must already hold the server's ID, for
      // example one set by AddSystemUDK or loaded by GetSystemUDKs. Every other field is sent as
      // it stands on the object.
      object[] args = { sDomainID, sUserID, oSystemUDK.AttributeID, oSystemUDK.AttributeName, (int)oSystemUDK.DataType,
                        oSystemUDK.KeyFormat, oSystemUDK.Required, oSystemUDK.IsActive, oSystemUDK.CustomData, oSystemUDK.IsCustom };
      return CallHelper("UpdateSystemUDK", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeleteSystemUDK(string sMagic, string sDomainID, string sUserID,
                                ISystemUDK oSystemUDK, string sReason,
                                ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Only the ID and sReason are sent; no other property of oSystemUDK is read or changed.
      object[] args = { sDomainID, sUserID, oSystemUDK.AttributeID, sReason };
      return CallHelper("DeleteSystemUDK", args, ref iErrorCode, ref sErrorMessage);
    }
    #endregion

    #region search

    /// <summary>
    /// Runs the finder's search. Folders come back as [ID, NAME], files in the file loader's
    /// layout with the folder name after it; the row count, search GUID, metatable numbers and
    /// a completed search status are set on the finder.
    /// </summary>
    public bool DoSearch(string sMagic, string sDomainID, string sUserID,
                         IFileFinder oFileFinder,
                         ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slots 0 to 17 carry the finder's inputs in the helper's order. Slots 18 to 24 are outputs:
      // the folder and file record sets, the row count, the search GUID, the original search type,
      // the metatable number and the last metatable number. Their null, 0 and "" starting values
      // only reserve the positions, so adding or moving an input shifts every output index read
      // below.
      object[] args = { sDomainID, sUserID, (int)oFileFinder.SrchType, oFileFinder.SearchExpression,
                        oFileFinder.ixFolderID.StringValue, oFileFinder.FiletypeFilter, oFileFinder.SortColumns,
                        oFileFinder.SortAscending, oFileFinder.StartIndex, oFileFinder.ChunkSize, oFileFinder.GetCount,
                        oFileFinder.GetFoldersOnly, oFileFinder.StartDate, oFileFinder.EndDate,
                        oFileFinder.ixFileID.StringValue, oFileFinder.SearchGUID,
                        oFileFinder.ixGroupID.StringValue, oFileFinder.RecordRetentionClass,
                        null, null, 0, "", 0, 0, 0 };
      if (!CallHelper("DoSearch", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }

      // Each folder row i is filled by internalLoadFolderDetailChunk from the folder record set.
      System.Array saFolders = (System.Array)args[18];
      for (int i = 0; i < saFolders.GetLength(1); i++)
      {
        IFolderInfo oInfo = m_ecm.Factory_IFolderInfo();
        oInfo.ixECMInstance = m_ecm;
        internalLoadFolderDetailChunk(oInfo, saFolders, i);
        // The finder's result collections are added to, not cleared here, so a finder reused for
        // another search keeps its earlier results unless something else clears them.
        oFileFinder.ixFolderResults.ixAdd(oInfo);
      }

      // File rows use the file loader's columns plus a folder name at column 26. A null cell there
      // leaves the result's folder name unset instead of setting an empty string.
      System.Array saFiles = (System.Array)args[19];
      for (int i = 0; i < saFiles.GetLength(1); i++)
      {
        IFileInfo oInfo = m_ecm.Factory_IFileInfo();
        oInfo.ixECMInstance = m_ecm;
        internalLoadFileDetailSINGLE(oInfo, saFiles, i);
        object o = saFiles.GetValue(26, i); //FOLDERNAME
        if (o != null)
        {
          oInfo.CustomSet_SearchResult_FolderName(m_magic, o.ToString());
        }
        oFileFinder.ixFileResults.ixAdd(oInfo);
      }

      // The paging figures come from slots 20, 21, 23 and 24 and overwrite the finder's earlier
      // values, so the finder shows only the latest call's figures.
      oFileFinder.CustomSet_RowCount(m_magic, Convert.ToInt32(args[20]));
      oFileFinder.CustomSet_SearchGUID(m_magic, Convert.ToString(args[21]));
      oFileFinder.CustomSet_MetatableNumber(m_magic, Convert.ToInt32(args[23]));
      oFileFinder.CustomSet_LastMetatableNumber(m_magic, Convert.ToInt32(args[24]));

      // The helper call has already returned when this runs, so the status is built as Complete
      // directly. Slot 22 is cast to enumSearchType without a range check.
      IAsyncSearchStatus oStatus = m_ecm.Factory_IAsyncSearchStatus();
      oStatus.CustomSet_StatusCode(m_magic, enumAsyncSearchStatusCode.Complete);
      oStatus.CustomSet_OriginalSearchType(m_magic, (enumSearchType)Convert.ToInt32(args[22]));
      oFileFinder.ixCustomSet_SearchStatus(m_magic, oStatus);
      return true;
    }
    #endregion

    #region activity log

    /// <summary>
    /// Writes one log entry. All ten values are passed through unchanged, with the object ID as a
    /// string and the object type and log type as plain ints.
    /// </summary>
    public bool AddActivityLogEntry(string sMagic, string sDomainID, string sUserID,
                                    string sDescription, string sReason, int iActivityID,
                                    string sComputerName, string sApplication, string sObjectID,
                                    int iObjectType, int iLogType,
                                    ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sDescription, sReason, iActivityID, sComputerName, sApplication,
                        sObjectID, iObjectType, iLogType };
      return CallHelper("AddActivityLogEntry", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// Loads every matching entry in one call. The filter strings and the five bool flags go to the
    /// helper as given, and the record set in slot 14 is read row by row through
    /// internalLoadActivityLogEntry.
    /// </summary>
    public bool GetActivityLogEntries(string sMagic, string sDomainID, string sUserID,
                                      int iLogType, string sObjectID, string sFromDatetime, string sToDatetime,
                                      string sUser, string sDescription, string sReason,
                                      bool bFiles, bool bFolders, bool bSystem, bool bScheduler, bool bInstrument,
                                      IActivityLogEntries oActivityLogEntries,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, iLogType, sObjectID, sFromDatetime, sToDatetime, sUser, sDescription,
                        sReason, bFiles, bFolders, bSystem, bScheduler, bInstrument, null };
      if (!CallHelper("GetActivityLogEntries", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[14];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IActivityLogEntry oEntry = m_ecm.Factory_IActivityLogEntry();
        oEntry.ixECMInstance = m_ecm;
        internalLoadActivityLogEntry(oEntry, saRecordSet, i);
        oActivityLogEntries.ixAdd(oEntry);
      }
      return true;
    }

    /// <summary>
    /// One chunk from the 1-based lStartIndexIn; lStartIndexOut is the start of the next chunk,
    /// 0 at the end.
    /// </summary>
    public bool GetActivityLogEntriesChunk(string sMagic, string sDomainID, string sUserID,
                                           int iLogType, string sObjectID, string sFromDatetime, string sToDatetime,
                                           string sUser, string sDescription, string sReason,
                                           bool bFiles, bool bFolders, bool bSystem, bool bScheduler, bool bInstrument,
                                           IActivityLogEntries oActivityLogEntries,
                                           int lStartIndexIn, int lChunkSize,
                                           ref int lStartIndexOut, ref int lMetatableNumber, ref int lLastMetatableNumber,
                                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Takes the same filter arguments as GetActivityLogEntries, followed by the start index and
      // chunk size. Slot 16 holds the record set, and slots 17 to 19 hold the next start index and
      // the two metatable numbers.
      object[] args = { sDomainID, sUserID, iLogType, sObjectID, sFromDatetime, sToDatetime, sUser, sDescription,
                        sReason, bFiles, bFolders, bSystem, bScheduler, bInstrument, lStartIndexIn, lChunkSize,
                        null, 0, 0, 0 };
      if (!CallHelper("GetActivityLogEntriesChunk", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[16];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IActivityLogEntry oEntry = m_ecm.Factory_IActivityLogEntry();
        oEntry.ixECMInstance = m_ecm;
        internalLoadActivityLogEntry(oEntry, saRecordSet, i);
        oActivityLogEntries.ixAdd(oEntry);
      }
      // The ref outputs are set only after success. To page through all entries, feed
      // lStartIndexOut back as lStartIndexIn with the same filters until it comes back 0.
      lStartIndexOut = Convert.ToInt32(args[17]);
      lMetatableNumber = Convert.ToInt32(args[18]);
      lLastMetatableNumber = Convert.ToInt32(args[19]);
      return true;
    }

    /// <summary>
    /// Works like GetActivityLogEntries but is scoped to one file, building IFileActivityLogEntry
    /// objects through internalLoadFileActivityLogEntry from the record set in slot 3.
    /// </summary>
    public bool GetActivityLogByFileID(string sMagic, string sDomainID, string sUserID,
                                       string sFileID, IFileActivityLogEntries oFileActivityLogEntries,
                                       ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFileID, null };
      if (!CallHelper("GetActivityLogByFileID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFileActivityLogEntry oEntry = m_ecm.Factory_IFileActivityLogEntry();
        oEntry.ixECMInstance = m_ecm;
        internalLoadFileActivityLogEntry(oEntry, saRecordSet, i);
        oFileActivityLogEntries.ixAdd(oEntry);
      }
      return true;
    }

    /// <summary>
    /// Here the ref outputs come before the collection, unlike in GetActivityLogEntriesChunk, so
    /// callers must follow this parameter order.
    /// </summary>
    public bool GetActivityLogByFileIDChunk(string sMagic, string sDomainID, string sUserID,
                                            string sFileID, int lStartIndexIn, int lChunkSize,
                                            ref int lStartIndexOut, ref int lMetatableNumber, ref int lLastMetatableNumber,
                                            IFileActivityLogEntries oFileActivityLogEntries,
                                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The outputs sit in slots 5 to 8: the record set, the next start index, and the two
      // metatable numbers.
      object[] args = { sDomainID, sUserID, sFileID, lStartIndexIn, lChunkSize, null, 0, 0, 0 };
      if (!CallHelper("GetActivityLogByFileIDChunk", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[5];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFileActivityLogEntry oEntry = m_ecm.Factory_IFileActivityLogEntry();
        oEntry.ixECMInstance = m_ecm;
        internalLoadFileActivityLogEntry(oEntry, saRecordSet, i);
        oFileActivityLogEntries.ixAdd(oEntry);
      }
      lStartIndexOut = Convert.ToInt32(args[6]);
      lMetatableNumber = Convert.ToInt32(args[7]);
      lLastMetatableNumber = Convert.ToInt32(args[8]);
      return true;
    }

    /// <summary>
    /// Layout [9]: LOGDATE, USERNAME, DESCRIPTION, REASON, ACTIVITYTYPE, OBJECTTYPE, COMPUTER,
    /// APPLICATION, OBJECTID.
    /// </summary>
    internal void internalLoadActivityLogEntry(IActivityLogEntry oEntry,
                                               /* object[,] */System.Array saRecordSet, int iIndex)
    {
      // Reads columns 0 to 8 of row iIndex. Convert.ToString turns a null cell into an empty
      // string and Convert.ToInt32 turns it into 0, so a missing cell gives empty text or enum
      // value 0 rather than an exception. The enum casts do not check range.
      oEntry.CustomSet_DateTime(m_magic, Convert.ToString(saRecordSet.GetValue(0, iIndex)));
      oEntry.CustomSet_User(m_magic, Convert.ToString(saRecordSet.GetValue(1, iIndex)));
      oEntry.CustomSet_Description(m_magic, Convert.ToString(saRecordSet.GetValue(2, iIndex)));
      oEntry.CustomSet_Reason(m_magic, Convert.ToString(saRecordSet.GetValue(3, iIndex)));
      oEntry.CustomSet_LogActivityType(m_magic, (enumLogActivityType)Convert.ToInt32(saRecordSet.GetValue(4, iIndex)));
      oEntry.CustomSet_LogObjectType(m_magic, (enumLogObjectType)Convert.ToInt32(saRecordSet.GetValue(5, iIndex)));
      oEntry.CustomSet_ComputerName(m_magic, Convert.ToString(saRecordSet.GetValue(6, iIndex)));
      oEntry.CustomSet_Application(m_magic, Convert.ToString(saRecordSet.GetValue(7, iIndex)));
      oEntry.CustomSet_ObjectID(m_magic, Convert.ToString(saRecordSet.GetValue(8, iIndex)));
    }

    /// <summary>
    /// The same layout as internalLoadActivityLogEntry.
    /// </summary>
    internal void internalLoadFileActivityLogEntry(IFileActivityLogEntry oEntry,
                                                   /* object[,] */System.Array saRecordSet, int iIndex)
    {
      // The entry interface differs, so the code is a separate copy; any change to the column
      // layout must be made in both loaders.
      oEntry.CustomSet_DateTime(m_magic, Convert.ToString(saRecordSet.GetValue(0, iIndex)));
      oEntry.CustomSet_User(m_magic, Convert.ToString(saRecordSet.GetValue(1, iIndex)));
      oEntry.CustomSet_Description(m_magic, Convert.ToString(saRecordSet.GetValue(2, iIndex)));
      oEntry.CustomSet_Reason(m_magic, Convert.ToString(saRecordSet.GetValue(3, iIndex)));
      oEntry.CustomSet_LogActivityType(m_magic, (enumLogActivityType)Convert.ToInt32(saRecordSet.GetValue(4, iIndex)));
      oEntry.CustomSet_LogObjectType(m_magic, (enumLogObjectType)Convert.ToInt32(saRecordSet.GetValue(5, iIndex)));
      oEntry.CustomSet_ComputerName(m_magic, Convert.ToString(saRecordSet.GetValue(6, iIndex)));
      oEntry.CustomSet_Application(m_magic, Convert.ToString(saRecordSet.GetValue(7, iIndex)));
      oEntry.CustomSet_ObjectID(m_magic, Convert.ToString(saRecordSet.GetValue(8, iIndex)));
    }
    #endregion

    #region electronic signatures

    /// <summary>
    /// Each row has five string columns: signing date, user, location, reason and title. Rows are
    /// added to oElectronicSignatures in record-set order.
    /// </summary>
    public bool GetElectronicSignaturesByFileID(string sMagic, string sDomainID, string sUserID,
                                                string sFileID, IElectronicSignatures oElectronicSignatures,
                                                ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFileID, null };
      if (!CallHelper("GetElectronicSignaturesByFileID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IElectronicSignature oSignature = m_ecm.Factory_IElectronicSignature();
        oSignature.CustomSet_SignatureDate(m_magic, Convert.ToString(saRecordSet.GetValue(0, i))); //SIGNDATE
        oSignature.CustomSet_User(m_magic, Convert.ToString(saRecordSet.GetValue(1, i)));          //USER
        oSignature.CustomSet_Location(m_magic, Convert.ToString(saRecordSet.GetValue(2, i)));      //LOCATION
        oSignature.CustomSet_Reason(m_magic, Convert.ToString(saRecordSet.GetValue(3, i)));        //REASON
        oSignature.CustomSet_Title(m_magic, Convert.ToString(saRecordSet.GetValue(4, i)));         //TITLE
        oElectronicSignatures.ixAdd(oSignature);
      }
      return true;
    }
    #endregion

    #region meta data

    /// <summary>
    /// Top level of the meta data tree. Each row has four columns: a numeric ID, then name, type
    /// and type name as strings.
    /// </summary>
    public bool GetMetaBases(string sMagic, string sDomainID, string sUserID,
                             IMetaBases oMetaBases,
                             ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, null };
      if (!CallHelper("GetMetaBases", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[2];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IMetaBase oBase = m_ecm.Factory_IMetaBase();
        oBase.ixECMInstance = m_ecm;
        oBase.CustomSet_ID(m_magic, Convert.ToInt32(saRecordSet.GetValue(0, i)));        //ID
        oBase.CustomSet_Name(m_magic, Convert.ToString(saRecordSet.GetValue(1, i)));     //NAME
        oBase.CustomSet_Type(m_magic, Convert.ToString(saRecordSet.GetValue(2, i)));     //TYPE
        oBase.CustomSet_TypeName(m_magic, Convert.ToString(saRecordSet.GetValue(3, i))); //TYPENAME
        oMetaBases.ixAdd(oBase);
      }
      return true;
    }

    public bool GetMetaCategories(string sMagic, string sDomainID, string sUserID,
                                  int metaBaseID, IMetaCategories oMetaCategories,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The base ID goes in slot 2, and the category record set comes back in slot 3 with ID and
      // name columns.
      object[] args = { sDomainID, sUserID, metaBaseID, null };
      if (!CallHelper("GetMetaCategories", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IMetaCategory oCategory = m_ecm.Factory_IMetaCategory();
        oCategory.ixECMInstance = m_ecm;
        oCategory.CustomSet_ID(m_magic, Convert.ToInt32(saRecordSet.GetValue(0, i)));    //ID
        oCategory.CustomSet_Name(m_magic, Convert.ToString(saRecordSet.GetValue(1, i))); //NAME
        oMetaCategories.ixAdd(oCategory);
      }
      return true;
    }

    public bool GetMetaAttributes(string sMagic, string sDomainID, string sUserID,
                                  int metaCategoryID, IMetaAttributes oMetaAttributes,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Works like GetMetaCategories one level down, keyed by the category ID. Column 2 is passed
      // on as a plain int data type, not cast to an enum.
      object[] args = { sDomainID, sUserID, metaCategoryID, null };
      if (!CallHelper("GetMetaAttributes", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IMetaAttribute oAttribute = m_ecm.Factory_IMetaAttribute();
        oAttribute.ixECMInstance = m_ecm;
        oAttribute.CustomSet_ID(m_magic, Convert.ToInt32(saRecordSet.GetValue(0, i)));       //ID
        oAttribute.CustomSet_Name(m_magic, Convert.ToString(saRecordSet.GetValue(1, i)));    //NAME
        oAttribute.CustomSet_Datatype(m_magic, Convert.ToInt32(saRecordSet.GetValue(2, i))); //DATATYPE
        oMetaAttributes.ixAdd(oAttribute);
      }
      return true;
    }

    /// <summary>
    /// All meta attributes as XML (see the helper). Called with the private key instead of a
    /// user; a wrong key is refused.
    /// </summary>
    public bool GetMetaDataAttributes(string sMagic, string sDomainID, string sPrivateKey,
                                      bool bIncludeSynonyms, ref string sOutputXML,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      // This check takes the private key in place of IsCallValid, so no user ID is passed to the
      // helper.
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slot 2 starts as an empty string, so if the helper leaves it unchanged, sOutputXML becomes
      // empty rather than null.
      object[] args = { sDomainID, bIncludeSynonyms, "" };
      if (!CallHelper("GetMetaDataAttributes", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sOutputXML = Convert.ToString(args[2]);
      return true;
    }
    #endregion
  }
}
