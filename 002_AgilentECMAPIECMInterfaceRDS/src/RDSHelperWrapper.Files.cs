/*
 * Each file operation of the ECM repository is wrapped as a call by name to a helper, so callers
 * get typed arguments and results instead of an object array. Every public method here runs the
 * same steps. IsCallValid checks sMagic. The inputs go into an object array in a fixed order, with
 * null slots left for results. CallHelper runs the named operation, and the result slots are
 * converted back into ref or out parameters once it succeeds. Methods that list files turn the
 * returned two-dimensional record set into IFileInfo objects made by m_ecm and filled by
 * internalLoadFileDetailSINGLE. A false return comes only from IsCallValid or CallHelper failing,
 * and both receive iErrorCode and sErrorMessage by ref.
 */
using System;

using Agilent.ECMAPI;


namespace Agilent.ECMAPI.ECMInterfaceRDS
{
  /// <summary>
  /// The file members: adding and uploading, check-out and check-in, deleting and moving, the
  /// file flags, file lists and details, metadata export, the download queue and staging cache,
  /// secure download links and expiry dates.
  /// </summary>
  public partial class RDSHelperWrapper
  {
    /// <summary>
    /// Adds the local file sLocalInFile to folder sFolderID and passes the new file ID back through
    /// sFileID. On failure sFileID keeps whatever the caller passed in, because it is written only
    /// after CallHelper succeeds.
    /// </summary>
    public bool AddFile(string sMagic, string sDomainID, string sUserID,
                        string sLocalInFile, string sFolderID, ref string sFileID,
                        ref int iErrorCode, ref string sErrorMessage)
    {
      // This check runs before any argument is packed. A rejected sMagic therefore never reaches
      // CallHelper, and no result parameter is written.
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sLocalInFile, sFolderID, null };
      if (!CallHelper("AddFile", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slot 4 was packed as null for the answer. Convert.ToString maps a null left there to "",
      // so sFileID is never null after a successful call.
      sFileID = Convert.ToString(args[4]);
      return true;
    }

    /// <summary>
    /// Sends the upload as nine positional arguments, with the folder given as its StringValue.
    /// oFolderID must not be null, because its property is read while the array is built. There is
    /// no result slot, so the bool from CallHelper is the only answer.
    /// </summary>
    public bool UploadFileFromTemp(string sMagic, string sDomainID, string sUserID,
                                   string sSourcePathAndFile, string sFinalFileName, string sSourcePath,
                                   string sOwner, IECMObjectID oFolderID, string sReason, bool bHaveNewSignature,
                                   ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sSourcePathAndFile, sFinalFileName, sSourcePath, sOwner,
                        oFolderID.StringValue, sReason, bHaveNewSignature };
      return CallHelper("UploadFileFromTemp", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DoesFileCheckSumMatch(string sMagic, string sDomainID, string sUserID,
                                      string sPath, string sFileName, IECMObjectID sFolderID,
                                      out bool bFileCheckSumMatch, out bool bNewFile,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      // Both out flags are set to false before anything else, as C# requires on every return path.
      // A caller that ignores the bool therefore reads false for both after a failure.
      bFileCheckSumMatch = false;
      bNewFile = false;
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sPath, sFileName, sFolderID.StringValue, null, null };
      if (!CallHelper("DoesFileCheckSumMatch", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slots 5 and 6 hold the two flags. Convert.ToBoolean maps a null slot to false, so a slot
      // the helper leaves empty reads as no match and not new.
      bFileCheckSumMatch = Convert.ToBoolean(args[5]);
      bNewFile = Convert.ToBoolean(args[6]);
      return true;
    }

    public bool CheckInFiles(string sMagic, string sDomainID, string sUserID,
                             string sFolderID, string[] aFileIDs, string sReason,
                             bool bDeleteFileAfterUpload, string sLocalFolder,
                             ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // aFileIDs goes into the array as a single element, so the helper receives the whole string
      // array in slot 3 rather than one argument per file.
      object[] args = { sDomainID, sUserID, sFolderID, aFileIDs, sReason, bDeleteFileAfterUpload, sLocalFolder };
      return CallHelper("CheckInFiles", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool CheckoutFiles(string sMagic, string sDomainID, string sUserID,
                              string[] aFileIDs, string sDownloadPath, bool bRecreateOriginalDirectory,
                              bool bOverwriteWithoutPrompt, bool bDontGetLocalCopy,
                              ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The three bools travel in slots 4 to 6 in declaration order. Every slot is object, so
      // swapping two of them in this array would pass the wrong option with no compile error.
      object[] args = { sDomainID, sUserID, aFileIDs, sDownloadPath, bRecreateOriginalDirectory,
                        bOverwriteWithoutPrompt, bDontGetLocalCopy };
      return CallHelper("CheckoutFiles", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool UndoCheckOutFile(string sMagic, string sDomainID, string sUserID,
                                 string sFileID, ref enumUndoCheckoutStatus status,
                                 ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFileID, null };
      // On success slot 3 is read with Convert.ToInt32, so a null there becomes 0 cast to
      // enumUndoCheckoutStatus. status is ref and keeps the caller's value when the call fails.
      if (!CallHelper("UndoCheckOutFile", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The helper answers with the enumUndoCheckoutStatus code.
      status = (enumUndoCheckoutStatus)Convert.ToInt32(args[3]);
      return true;
    }

    /// <summary>
    /// Single-file form. DeleteFiles below sends a string array under its own helper name, with one
    /// sReason for the whole array.
    /// </summary>
    public bool DeleteFile(string sMagic, string sDomainID, string sUserID,
                           string sFileID, string sReason,
                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFileID, sReason };
      return CallHelper("DeleteFile", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeleteFiles(string sMagic, string sDomainID, string sUserID,
                            string[] aFileIDs, string sReason,
                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, aFileIDs, sReason };
      return CallHelper("DeleteFiles", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool MoveFiles(string sMagic, string sDomainID, string sUserID,
                          string[] aFileIDs, string sDestinationFolderID, bool bMoveAllRevs,
                          int nOptions, string sReason,
                          ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // nOptions is passed through as a plain int with no checks. bMoveAllRevs and nOptions sit in
      // slots 4 and 5.
      object[] args = { sDomainID, sUserID, aFileIDs, sDestinationFolderID, bMoveAllRevs, nOptions, sReason };
      return CallHelper("MoveFiles", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// This method and SetFileReadOnly below each set one flag on one file, named by
    /// oFileID.StringValue, and return nothing but the bool.
    /// </summary>
    public bool AllowFileRevisions(string sMagic, string sDomainID, string sUserID,
                                   IECMObjectID oFileID, bool bCanHaveRevisions,
                                   ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, oFileID.StringValue, bCanHaveRevisions };
      return CallHelper("AllowFileRevisions", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool SetFileReadOnly(string sMagic, string sDomainID, string sUserID,
                                IECMObjectID oFileID, bool bIsReadOnly,
                                ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, oFileID.StringValue, bIsReadOnly };
      return CallHelper("SetFileReadOnly", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// Appends one IFileInfo per record-set row to oFileInfos. The collection is not cleared first,
    /// so entries already in it stay, and calling twice adds the rows twice.
    /// </summary>
    public bool GetFiles(string sMagic, string sDomainID, string sUserID,
                         string sParentID, IFileInfos oFileInfos,
                         ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sParentID, null };
      if (!CallHelper("GetFiles", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The record set is indexed [column, row], so GetLength(1) is the row count. Three files
      // give a loop over i = 0, 1, 2, and each load reads the columns of row i.
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFileInfo oInfo = m_ecm.Factory_IFileInfo();
        // Each new info is tied to m_ecm before its columns are loaded into it.
        oInfo.ixECMInstance = m_ecm;
        internalLoadFileDetailSINGLE(oInfo, saRecordSet, i);
        oFileInfos.ixAdd(oInfo);
      }
      return true;
    }

    /// <summary>
    /// Fills the caller's oFileInfo in place from row 0 of the record set and ignores any further
    /// rows. Unlike the folder detail calls, the ID is not set here from sFileID.
    /// </summary>
    public bool GetFileDetails(string sMagic, string sDomainID, string sUserID,
                               string sFileID, IFileInfo oFileInfo,
                               ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFileID, null };
      if (!CallHelper("GetFileDetails", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      internalLoadFileDetailSINGLE(oFileInfo, saRecordSet, 0);
      return true;
    }

    /// <summary>
    /// Pages through the files of sParentID. The caller feeds lStartIndexOut back in as the next
    /// lStartIndexIn until it comes back 0. Each chunk's rows are appended to oFileInfos, so a full
    /// walk gathers every page in one collection.
    /// </summary>
    public bool GetFilesChunk(string sMagic, string sDomainID, string sUserID,
                              string sParentID, int lStartIndexIn, int lChunkSize, int iSortType,
                              ref int lStartIndexOut, ref int lTotalCount, IFileInfos oFileInfos,
                              ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slots 6 to 8 start as null and receive, in order, the next start index, the total count
      // and the record set.
      object[] args = { sDomainID, sUserID, sParentID, lStartIndexIn, lChunkSize, iSortType, null, null, null };
      if (!CallHelper("GetFilesChunk", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Start index of the next chunk, 0 after the last one.
      lStartIndexOut = Convert.ToInt32(args[6]);
      // Convert.ToInt32 maps a null slot to 0, as for the start index above.
      lTotalCount = Convert.ToInt32(args[7]);
      System.Array saRecordSet = (System.Array)args[8];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFileInfo oInfo = m_ecm.Factory_IFileInfo();
        oInfo.ixECMInstance = m_ecm;
        internalLoadFileDetailSINGLE(oInfo, saRecordSet, i);
        oFileInfos.ixAdd(oInfo);
      }
      return true;
    }

    /// <summary>
    /// Runs the same row loop as GetFiles, but also copies the check-out columns of each row. Those
    /// are set through CustomSet_ calls that take m_magic rather than the caller's sMagic.
    /// </summary>
    public bool GetFilesCheckoutDetails(string sMagic, string sDomainID, string sUserID,
                                        string sFolderID, IFileInfos oFileInfos,
                                        ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFolderID, null };
      if (!CallHelper("GetFilesCheckoutDetails", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFileInfo oInfo = m_ecm.Factory_IFileInfo();
        oInfo.ixECMInstance = m_ecm;
        internalLoadFileDetailSINGLE(oInfo, saRecordSet, i);

        // Columns 26-31 follow the file layout: the check-out state and who, when, where, why.
        Object o = saRecordSet.GetValue(26, i); //COSTATE
        // A null cell is skipped. Only the check-out columns that hold a value are copied to the
        // info, and the others keep whatever the info had.
        if (o != null)
        {
          // The state is parsed from the cell's text, so a cell holding 2 or "2" both give
          // enumCheckoutState value 2. Non-numeric text makes Convert.ToInt32 throw a
          // FormatException.
          oInfo.CustomSet_COState(m_magic, (enumCheckoutState)Convert.ToInt32(o.ToString()));
        }
        o = saRecordSet.GetValue(27, i); //CHECKOUT USER
        if (o != null)
        {
          oInfo.CustomSet_CheckoutUser(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(28, i); //CHECKOUT TIME
        if (o != null)
        {
          oInfo.CustomSet_CheckoutTime(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(29, i); //CHECKOUT LOCATION
        if (o != null)
        {
          oInfo.CustomSet_CheckoutLocation(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(30, i); //CHECKOUT REASON
        if (o != null)
        {
          oInfo.CustomSet_CheckoutReason(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(31, i); //COMPOUND USER ID
        if (o != null)
        {
          oInfo.CustomSet_CompoundUserID(m_magic, o.ToString());
        }
        oFileInfos.ixAdd(oInfo);
      }
      return true;
    }

    /// <summary>
    /// Nothing is added to oFileStateInfoList. Each returned row is matched to an existing entry by
    /// its file ID, and only that entry's two states are updated.
    /// </summary>
    public bool GetFilesCheckoutState(string sMagic, string sDomainID, string sUserID,
                                      string[] aFileIDs, IFileStateInfoList oFileStateInfoList,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, aFileIDs, null };
      if (!CallHelper("GetFilesCheckoutState", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Rows of [FILEID, COSTATE, UNDOSTATE]; the list already holds an entry per file.
      System.Array saRecordSet = (System.Array)args[3];
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFileStateInfo oInfo = oFileStateInfoList.ixFindInfoByFileID(saRecordSet.GetValue(0, i).ToString());
        // A row whose file ID has no entry in the list is skipped without error, so its states are
        // dropped.
        if (oInfo != null)
        {
          // Both states stay plain ints here, parsed from the cells' text, rather than being cast
          // to an enum as in GetFilesCheckoutDetails.
          oInfo.CheckedOutState = Convert.ToInt32(saRecordSet.GetValue(1, i).ToString());
          oInfo.UndoCheckOutState = Convert.ToInt32(saRecordSet.GetValue(2, i).ToString());
        }
      }
      return true;
    }

    /// <summary>
    /// Returns the metadata XML through sXMLOut; a null slot gives "" through Convert.ToString.
    /// ExportFileMetadataToXMLFile below sends a target path instead, and only the bool comes back.
    /// </summary>
    public bool ExportFileMetadataToXMLString(string sMagic, string sDomainID, string sUserID,
                                              string sFileID, ref string sXMLOut,
                                              ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFileID, null };
      if (!CallHelper("ExportFileMetadataToXMLString", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sXMLOut = Convert.ToString(args[3]);
      return true;
    }

    public bool ExportFileMetadataToXMLFile(string sMagic, string sDomainID, string sUserID,
                                            string sFileID, string sTargetFile,
                                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFileID, sTargetFile };
      return CallHelper("ExportFileMetadataToXMLFile", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// Queues one file and returns a group ID. The polling methods below, AreFilesProcessed,
    /// IsFileReadyForView and IsFileInCacheForGroup, take that value as sGroupID or groupID.
    /// </summary>
    public bool AddFileToFileDownloadQueue(string sMagic, string sDomainID, string sUserID,
                                           IECMObjectID oFileID, out string sGroupID,
                                           ref int iErrorCode, ref string sErrorMessage)
    {
      // sGroupID starts as "", so a failed call hands back an empty group ID rather than an
      // unassigned one.
      sGroupID = "";
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, oFileID.StringValue, null };
      if (!CallHelper("AddFileToFileDownloadQueue", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sGroupID = Convert.ToString(args[3]);
      return true;
    }

    /// <summary>
    /// Works like the single-file form for every file in oFileInfos, with one group ID returned for
    /// the whole batch.
    /// </summary>
    public bool AddFilesToFileDownloadQueue(string sMagic, string sDomainID, string sUserID,
                                            IFileInfos oFileInfos, out string sGroupID,
                                            ref int iErrorCode, ref string sErrorMessage)
    {
      sGroupID = "";
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // IDs are copied in collection order, from index 0 to ixCount - 1. An empty collection sends
      // a zero-length array.
      string[] aFileIDs = new string[oFileInfos.ixCount];
      for (int i = 0; i < aFileIDs.Length; i++)
      {
        aFileIDs[i] = oFileInfos.ixItem(i).ixID.StringValue;
      }
      object[] args = { sDomainID, sUserID, aFileIDs, null };
      if (!CallHelper("AddFilesToFileDownloadQueue", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sGroupID = Convert.ToString(args[3]);
      return true;
    }

    public bool AreFilesProcessed(string sMagic, string sDomainID, string sUserID,
                                  string sGroupID, out bool allFilesProcessed,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      // allFilesProcessed stays false unless the helper returns true in slot 3, and it is also
      // false after any failure.
      allFilesProcessed = false;
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sGroupID, null };
      if (!CallHelper("AreFilesProcessed", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      allFilesProcessed = Convert.ToBoolean(args[3]);
      return true;
    }

    public bool IsFileReadyForView(string sMagic, string sDomainID, string sUserID,
                                   string sGroupID, out bool isReadyForView,
                                   ref int iErrorCode, ref string sErrorMessage)
    {
      // Same polling pattern as AreFilesProcessed. isReadyForView is false on failure and when
      // slot 3 is null.
      isReadyForView = false;
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sGroupID, null };
      if (!CallHelper("IsFileReadyForView", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      isReadyForView = Convert.ToBoolean(args[3]);
      return true;
    }

    public bool IsFileInCacheForGroup(string sMagic, string sDomainID, string sUserID,
                                      IECMObjectID fileID, string groupID,
                                      out bool fileInCache, out string fileError,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      // Asks about one file within a group. Besides the flag, fileError carries the helper's text
      // from slot 5, which is "" when that slot is null or the call fails.
      fileInCache = false;
      fileError = "";
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, fileID.StringValue, groupID, null, null };
      if (!CallHelper("IsFileInCacheForGroup", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      fileInCache = Convert.ToBoolean(args[4]);
      fileError = Convert.ToString(args[5]);
      return true;
    }

    public bool UpdateFileInCache(string sMagic, string sDomainID, string sUserID,
                                  IECMObjectID fileID, out bool fileInCache,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      // Takes only the file ID, with no group, and passes back the helper's cache flag. The flag
      // is false on failure.
      fileInCache = false;
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, fileID.StringValue, null };
      if (!CallHelper("UpdateFileInCache", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      fileInCache = Convert.ToBoolean(args[3]);
      return true;
    }

    public bool GetSecureFileDownload(string sMagic, string sDomainID, string sUserID,
                                      IECMObjectID fileID, out string url,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      // url starts as "", so a failed call hands back an empty link rather than null.
      url = "";
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, fileID.StringValue, null };
      if (!CallHelper("GetSecureFileDownload", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      url = Convert.ToString(args[3]);
      return true;
    }

    /// <summary>
    /// sDateTime is passed through unparsed, so its format is whatever the helper accepts. oFileIDs
    /// and each of its elements must be non-null, because every StringValue is read.
    /// </summary>
    public bool SetExpiryDateForFiles(string sMagic, string sDomainID, string sUserID,
                                      IECMObjectID[] oFileIDs, string sDateTime,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      string[] aFileIDs = new string[oFileIDs.Length];
      for (int i = 0; i < oFileIDs.Length; i++)
      {
        aFileIDs[i] = oFileIDs[i].StringValue;
      }
      object[] args = { sDomainID, sUserID, aFileIDs, sDateTime };
      return CallHelper("SetExpiryDateForFiles", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// sDateTime is ref and written only on success, so on failure it keeps the caller's value. The
    /// helper's date text is passed back without parsing.
    /// </summary>
    public bool GetExpiryDateForFile(string sMagic, string sDomainID, string sUserID,
                                     IECMObjectID oFileID, ref string sDateTime,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, oFileID.StringValue, null };
      if (!CallHelper("GetExpiryDateForFile", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // "" means no expiry date is set.
      sDateTime = Convert.ToString(args[3]);
      return true;
    }
  }
}
