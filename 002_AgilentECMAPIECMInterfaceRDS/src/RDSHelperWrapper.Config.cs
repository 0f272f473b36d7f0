/*
 * Forwards configuration, litigation-hold, delete-lock and file-association requests to a helper,
 * which CallHelper invokes by operation name, and copies what comes back into the caller's
 * objects. Each public method works in the same order. It checks the caller's token, plus the
 * private key or the file-restrictions token where needed. It then packs the arguments into an
 * object array in the position order the operation expects, makes the call, and reads the trailing
 * output slots only on success. Record sets come back as two-dimensional arrays indexed as
 * (column, row). The loaders at the end turn rows into objects made by m_ecm's factories and set
 * them through CustomSet_ calls that carry m_magic.
 */
using System;

using Agilent.ECMAPI;


namespace Agilent.ECMAPI.ECMInterfaceRDS
{
  /// <summary>
  /// Configurations (user, local, global, general), litigation holds, delete locks and file
  /// associations.
  /// </summary>
  public partial class RDSHelperWrapper
  {
    #region "User configurations"

    /// <summary>
    /// A name the user has not stored comes back with an empty value, so that callers such as
    /// GetDefaultChunkSize keep their own default.
    /// </summary>
    public bool GetUserConfiguration(string sMagic, string sDomainID, string sUserID, string sConfigName,
                                     IUserConfiguration oUserConfiguration,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      // The token check runs before any argument is packed, so a rejected call returns false with
      // iErrorCode and sErrorMessage already filled and nothing is sent to the helper.
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The trailing null is the output position; after a successful call it is read back as the
      // record set, so its index must match the operation's parameter order.
      object[] args = { sDomainID, sUserID, sConfigName, null };
      if (!CallHelper("GetUserConfiguration", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Dimension 0 is the column and dimension 1 the row, so GetLength(1) is the number of rows
      // found; zero rows means the name is not stored.
      System.Array saRecordSet = (System.Array)args[3];
      if (saRecordSet.GetLength(1) == 0)
      {
        // A missing name still counts as success: the object gets the requested name and empty
        // strings for value and both dates, and true is returned.
        oUserConfiguration.Name = sConfigName;
        oUserConfiguration.Value = "";
        oUserConfiguration.CreateDate = "";
        oUserConfiguration.ModifiedDate = "";
        return true;
      }
      // Only row 0 is read, and its columns are taken in the order name, value, creation date,
      // modified date.
      oUserConfiguration.Name = Convert.ToString(saRecordSet.GetValue(0, 0));
      oUserConfiguration.Value = Convert.ToString(saRecordSet.GetValue(1, 0));
      oUserConfiguration.CreateDate = Convert.ToString(saRecordSet.GetValue(2, 0));
      oUserConfiguration.ModifiedDate = Convert.ToString(saRecordSet.GetValue(3, 0));
      return true;
    }

    public bool AddUserConfiguration(string sMagic, string sDomainID, string sUserID, string sConfigName, string sConfigVal,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sConfigName, sConfigVal };
      // The four arguments go in domain, user, name, value order, and CallHelper's result is
      // returned unchanged.
      return CallHelper("AddUserConfiguration", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeleteUserConfiguration(string sMagic, string sDomainID, string sUserID, string sConfigName,
                                        ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Deletion is by name alone; no value is sent.
      object[] args = { sDomainID, sUserID, sConfigName };
      return CallHelper("DeleteUserConfiguration", args, ref iErrorCode, ref sErrorMessage);
    }
    #endregion

    #region "Local configurations"

    public bool AddLocalConfiguration(string sMagic, string sPrivateKey, string sDomainID, string sConfigName, string sConfigVal,
                                      enumLocalConfigurationType eDataType, bool bEncrypt,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      // Local configuration calls use IsPrivateKeyCallValid instead of IsCallValid, and the
      // private key is also forwarded as the first argument.
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // MapLocalConfigurationTypeToRDS turns the enum into the helper's type code before packing;
      // bEncrypt travels as a boxed bool in the last slot.
      object[] args = { sPrivateKey, sDomainID, sConfigName, sConfigVal, MapLocalConfigurationTypeToRDS(eDataType), bEncrypt };
      return CallHelper("AddLocalConfiguration", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool UpdateLocalConfiguration(string sMagic, string sPrivateKey, string sDomainID, string sConfigName, string sConfigVal,
                                         enumLocalConfigurationType eDataType, bool bEncrypt,
                                         ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Update packs exactly the same six arguments as Add in the same order; only the operation
      // name differs.
      object[] args = { sPrivateKey, sDomainID, sConfigName, sConfigVal, MapLocalConfigurationTypeToRDS(eDataType), bEncrypt };
      return CallHelper("UpdateLocalConfiguration", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeleteLocalConfiguration(string sMagic, string sPrivateKey, string sDomainID, string sConfigName,
                                         ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sPrivateKey, sDomainID, sConfigName };
      return CallHelper("DeleteLocalConfiguration", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// An unknown name leaves oLocalConfiguration as it was (no name, no value).
    /// </summary>
    public bool GetLocalConfiguration(string sMagic, string sPrivateKey, string sDomainID, string sConfigName, bool decrypt,
                                      ILocalConfiguration oLocalConfiguration,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // decrypt sits just before the output slot, which puts the record set at index 4.
      object[] args = { sPrivateKey, sDomainID, sConfigName, decrypt, null };
      if (!CallHelper("GetLocalConfiguration", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[4];
      // With no rows the object is not touched at all, unlike GetUserConfiguration, which fills in
      // the requested name; an unchanged object is the only sign of "not found".
      if (saRecordSet.GetLength(1) > 0)
      {
        // Only row 0 is loaded; any further rows are ignored.
        internalLoadLocalConfiguration(oLocalConfiguration, saRecordSet, 0);
      }
      return true;
    }

    public bool GetLocalConfigurations(string sMagic, string sPrivateKey, string sDomainID,
                                       ILocalConfigurations oLocalConfigurations,
                                       ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sPrivateKey, sDomainID, null };
      if (!CallHelper("GetLocalConfigurations", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[2];
      // Each row becomes a new object: for a record set with 3 rows, i runs 0, 1, 2 and three
      // objects are appended. The collection is not cleared first, so passing the same collection
      // twice adds the rows twice.
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        ILocalConfiguration oInfo = m_ecm.Factory_ILocalConfiguration();
        // The new object is bound to m_ecm before its fields are loaded and before it is added.
        oInfo.ixECMInstance = m_ecm;
        internalLoadLocalConfiguration(oInfo, saRecordSet, i);
        oLocalConfigurations.ixAdd(oInfo);
      }
      return true;
    }
    #endregion

    #region "Global configurations"

    public bool AddGlobalConfiguration(string sMagic, string sPrivateKey, string sDomainID, string sConfigName, string sConfigVal,
                                       enumGlobalConfigurationType eDataType, bool bEncrypt,
                                       ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Same pattern as the local calls, except that MapGlobalConfigurationTypeToRDS chooses the
      // helper's type code.
      object[] args = { sPrivateKey, sDomainID, sConfigName, sConfigVal, MapGlobalConfigurationTypeToRDS(eDataType), bEncrypt };
      return CallHelper("AddGlobalConfiguration", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool UpdateGlobalConfiguration(string sMagic, string sPrivateKey, string sDomainID, string sConfigName, string sConfigVal,
                                          enumGlobalConfigurationType eDataType, bool bEncrypt,
                                          ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Same six arguments as AddGlobalConfiguration, in the same order.
      object[] args = { sPrivateKey, sDomainID, sConfigName, sConfigVal, MapGlobalConfigurationTypeToRDS(eDataType), bEncrypt };
      return CallHelper("UpdateGlobalConfiguration", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeleteGlobalConfiguration(string sMagic, string sPrivateKey, string sDomainID, string sConfigName,
                                          ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sPrivateKey, sDomainID, sConfigName };
      return CallHelper("DeleteGlobalConfiguration", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// An unknown name leaves oGlobalConfiguration as it was (no name, no value).
    /// </summary>
    public bool GetGlobalConfiguration(string sMagic, string sPrivateKey, string sDomainID, string sConfigName, bool decrypt,
                                       IGlobalConfiguration oGlobalConfiguration,
                                       ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // As with the local getter, decrypt precedes the output slot at index 4.
      object[] args = { sPrivateKey, sDomainID, sConfigName, decrypt, null };
      if (!CallHelper("GetGlobalConfiguration", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[4];
      // Zero rows leave oGlobalConfiguration untouched and still return true.
      if (saRecordSet.GetLength(1) > 0)
      {
        internalLoadGlobalConfiguration(oGlobalConfiguration, saRecordSet, 0);
      }
      return true;
    }

    public bool GetGlobalConfigurations(string sMagic, string sPrivateKey, string sDomainID,
                                        IGlobalConfigurations oGlobalConfigurations,
                                        ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sPrivateKey, sDomainID, null };
      if (!CallHelper("GetGlobalConfigurations", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[2];
      // Same row-per-object loop as GetLocalConfigurations, appending to whatever the collection
      // already holds.
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IGlobalConfiguration oInfo = m_ecm.Factory_IGlobalConfiguration();
        oInfo.ixECMInstance = m_ecm;
        internalLoadGlobalConfiguration(oInfo, saRecordSet, i);
        oGlobalConfigurations.ixAdd(oInfo);
      }
      return true;
    }
    #endregion

    #region "General configuration"

    public bool GetGeneralConfiguration(string sMagic, string sDomainID, string sUserID,
                                        IGeneralConfiguration oGeneralConfiguration,
                                        ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // This call checks only the general token; no private key is involved.
      object[] args = { sDomainID, sUserID, null };
      if (!CallHelper("GetGeneralConfiguration", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // [DOMAINID, USERID, AUTOLOGOUTMINUTES, REQUIREREASON, SYSADMINEMAIL, ARCHIVEADMINEMAIL,
      //  MINPASSWORDLENGTH, MAXLOGINATTEMPTS, ACTIVITYLOGENABLED, SERVERNAME, APPLICATIONNAME,
      //  FTCLUSTERNAME, FTPROTOCOL], one row
      System.Array saRecordSet = (System.Array)args[2];
      // Row 0 is read unconditionally; unlike the other getters there is no GetLength(1) check
      // before it.
      oGeneralConfiguration.CustomSet_DomainID(m_magic, Convert.ToString(saRecordSet.GetValue(0, 0)));
      oGeneralConfiguration.CustomSet_UserID(m_magic, Convert.ToString(saRecordSet.GetValue(1, 0)));
      // Numeric columns go through Convert.ToInt32, so the text "15" becomes 15 and a null slot
      // becomes 0.
      oGeneralConfiguration.CustomSet_AutoLogoutMinutes(m_magic, Convert.ToInt32(saRecordSet.GetValue(2, 0)));
      // Flags compare the column text with "1": "1" gives true, while "0", "" or "True" all give
      // false.
      oGeneralConfiguration.CustomSet_RequireReason(m_magic, Convert.ToString(saRecordSet.GetValue(3, 0)) == "1");
      oGeneralConfiguration.CustomSet_SysAdminEmail(m_magic, Convert.ToString(saRecordSet.GetValue(4, 0)));
      oGeneralConfiguration.CustomSet_ArchiveAdminEmail(m_magic, Convert.ToString(saRecordSet.GetValue(5, 0)));
      oGeneralConfiguration.CustomSet_MinPasswordLength(m_magic, Convert.ToInt32(saRecordSet.GetValue(6, 0)));
      oGeneralConfiguration.CustomSet_MaxLoginAttempts(m_magic, Convert.ToInt32(saRecordSet.GetValue(7, 0)));
      oGeneralConfiguration.CustomSet_IsActivityLogEnabled(m_magic, Convert.ToString(saRecordSet.GetValue(8, 0)) == "1");
      oGeneralConfiguration.CustomSet_ServerName(m_magic, Convert.ToString(saRecordSet.GetValue(9, 0)));
      oGeneralConfiguration.CustomSet_ApplicationName(m_magic, Convert.ToString(saRecordSet.GetValue(10, 0)));
      oGeneralConfiguration.CustomSet_FTClusterName(m_magic, Convert.ToString(saRecordSet.GetValue(11, 0)));
      oGeneralConfiguration.CustomSet_FTProtocol(m_magic, Convert.ToString(saRecordSet.GetValue(12, 0)));
      return true;
    }

    /// <summary>
    /// The domain and user travel in the object itself.
    /// </summary>
    public bool UpdateGeneralConfiguration(string sMagic, IGeneralConfiguration oGeneralConfiguration,
                                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The thirteen values are sent in the same order that GetGeneralConfiguration reads its
      // columns, starting with the domain and user taken from the object.
      object[] args = { oGeneralConfiguration.DomainID, oGeneralConfiguration.UserID,
                        oGeneralConfiguration.AutoLogoutMinutes, oGeneralConfiguration.RequireReason,
                        oGeneralConfiguration.SysAdminEmail, oGeneralConfiguration.ArchiveAdminEmail,
                        oGeneralConfiguration.MinPasswordLength, oGeneralConfiguration.MaxLoginAttempts,
                        oGeneralConfiguration.IsActivityLogEnabled, oGeneralConfiguration.ServerName,
                        oGeneralConfiguration.ApplicationName, oGeneralConfiguration.FTClusterName,
                        oGeneralConfiguration.FTProtocol };
      return CallHelper("UpdateGeneralConfiguration", args, ref iErrorCode, ref sErrorMessage);
    }
    #endregion

    #region "Litigation holds"

    public bool GetLitigationHolds(string sMagic, string sDomainID, string sUserID,
                                   ILitigationHolds oLitigationHolds,
                                   ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, null };
      if (!CallHelper("GetLitigationHolds", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The record set sits in the third slot; loading is shared with GetLitigationHoldsForFile.
      internalLoadLitigationHolds(oLitigationHolds, (System.Array)args[2]);
      return true;
    }

    public bool GetLitigationHoldsForFile(string sMagic, string sDomainID, string sUserID, IECMObjectID oFileID,
                                          ILitigationHolds oLitigationHolds,
                                          ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The file is identified by its StringValue, and the record set comes back in slot 3.
      object[] args = { sDomainID, sUserID, oFileID.StringValue, null };
      if (!CallHelper("GetLitigationHoldsForFile", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalLoadLitigationHolds(oLitigationHolds, (System.Array)args[3]);
      return true;
    }

    public bool IsFileUnderHold(string sMagic, string sDomainID, string sUserID, IECMObjectID oFileID,
                                ref bool bUnderHold,
                                ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The false in slot 3 reserves the output position; the cast below expects a boxed bool
      // there, so any other type raises InvalidCastException.
      object[] args = { sDomainID, sUserID, oFileID.StringValue, false };
      if (!CallHelper("IsFileUnderHold", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // bUnderHold is assigned only after a successful call; on failure it keeps the caller's
      // value.
      bUnderHold = (bool)args[3];
      return true;
    }

    /// <summary>
    /// The server numbers the new hold; its ID and creation time are written back into the object.
    /// </summary>
    public bool AddLitigationHold(string sMagic, string sDomainID, string sUserID, ILitigationHold oLitigationHold,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The 0 and "" reserve slots 5 and 6 for the new ID and creation time; name, reason and
      // initiator are sent as they stand.
      object[] args = { sDomainID, sUserID, oLitigationHold.Name, oLitigationHold.Reason, oLitigationHold.Initiator, 0, "" };
      if (!CallHelper("AddLitigationHold", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // These are written back only after success, so a failed add leaves ID and CreationTime as
      // they were.
      oLitigationHold.ID = Convert.ToInt32(args[5]);
      oLitigationHold.CreationTime = Convert.ToString(args[6]);
      return true;
    }

    public bool DeleteLitigationHold(string sMagic, string sDomainID, string sUserID, ILitigationHold oLitigationHold,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Only the hold's ID is sent; its name, reason and initiator play no part in deletion.
      object[] args = { sDomainID, sUserID, oLitigationHold.ID };
      return CallHelper("DeleteLitigationHold", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool ApplyLitigationHold(string sMagic, string sDomainID, string sUserID, IECMObjectID oFileID,
                                    ILitigationHold oLitigationHold,
                                    ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Apply and Remove send the same four arguments; only the hold ID, not the hold object,
      // reaches the helper.
      object[] args = { sDomainID, sUserID, oFileID.StringValue, oLitigationHold.ID };
      return CallHelper("ApplyLitigationHold", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool RemoveLitigationHold(string sMagic, string sDomainID, string sUserID, IECMObjectID oFileID,
                                     ILitigationHold oLitigationHold,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, oFileID.StringValue, oLitigationHold.ID };
      return CallHelper("RemoveLitigationHold", args, ref iErrorCode, ref sErrorMessage);
    }
    #endregion

    #region "Delete locks"

    public bool SetFileDeleteLock(string sMagic, string sFSMagic, string sDomainID, string sUserID, IECMObjectID oFileID,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      // Delete-lock calls validate two tokens through IsDeleteLockCallValid; sFSMagic itself is
      // not forwarded to the helper.
      if (!IsDeleteLockCallValid(sMagic, sFSMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, oFileID.StringValue };
      return CallHelper("SetFileDeleteLock", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool RemoveFileDeleteLock(string sMagic, string sFSMagic, string sDomainID, string sUserID, IECMObjectID oFileID,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsDeleteLockCallValid(sMagic, sFSMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Same three arguments as SetFileDeleteLock.
      object[] args = { sDomainID, sUserID, oFileID.StringValue };
      return CallHelper("RemoveFileDeleteLock", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool IsFileDeleteLocked(string sMagic, string sFSMagic, string sDomainID, string sUserID, IECMObjectID oFileID,
                                   ref bool bFileDeleteLocked,
                                   ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsDeleteLockCallValid(sMagic, sFSMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Same output-slot pattern as IsFileUnderHold, with bFileDeleteLocked set only on success.
      object[] args = { sDomainID, sUserID, oFileID.StringValue, false };
      if (!CallHelper("IsFileDeleteLocked", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      bFileDeleteLocked = (bool)args[3];
      return true;
    }
    #endregion

    #region "File associations"

    /// <summary>
    /// An empty sGroupID makes a new group, whose ID comes back in it.
    /// </summary>
    public bool AssociateFiles(string sMagic, string sDomainID, string sUserID, string[] aFileIDs, ref string sGroupID,
                               ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // sGroupID occupies slot 3 both as input and as output.
      object[] args = { sDomainID, sUserID, aFileIDs, sGroupID };
      if (!CallHelper("AssociateFiles", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Convert.ToString turns a null slot into "", so sGroupID is never null after success.
      sGroupID = Convert.ToString(args[3]);
      return true;
    }

    public bool BreakFileAssociation(string sMagic, string sDomainID, string sUserID, string[] aFileIDs, string sGroupID,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The files and group take the same positions as in AssociateFiles, but the group ID is not
      // read back.
      object[] args = { sDomainID, sUserID, aFileIDs, sGroupID };
      return CallHelper("BreakFileAssociation", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeleteFileAssociationGroup(string sMagic, string sDomainID, string sUserID, string sGroupID,
                                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sGroupID };
      return CallHelper("DeleteFileAssociationGroup", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DoesFileGroupExist(string sMagic, string sDomainID, string sUserID, string sGroupID, ref bool bExists,
                                   ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slot 3 starts as false and must come back as a boxed bool for the cast below.
      object[] args = { sDomainID, sUserID, sGroupID, false };
      if (!CallHelper("DoesFileGroupExist", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // bExists changes only on success.
      bExists = (bool)args[3];
      return true;
    }

    /// <summary>
    /// sXML is "" when the file is in no group, otherwise FileGroup elements as FileGroupInfos
    /// reads them: GroupID, GroupName and a FileInfo (FileID, FileName) per member.
    /// </summary>
    public bool GetFileAssociationsAsXML(string sMagic, string sDomainID, string sUserID, string sFileID, ref string sXML,
                                         ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The "" reserves slot 3 for the XML text.
      object[] args = { sDomainID, sUserID, sFileID, "" };
      if (!CallHelper("GetFileAssociationsAsXML", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // A null result becomes "" through Convert.ToString.
      sXML = Convert.ToString(args[3]);
      return true;
    }
    #endregion

    #region "Loaders and checks of this area"

    /// <summary>
    /// Row i of a [NAME, VALUE, TYPE] record set; TYPE is the server's source type code.
    /// </summary>
    internal void internalLoadLocalConfiguration(ILocalConfiguration oInfo, System.Array saRecordSet, int i)
    {
      // Columns 0 and 1 are copied as text. Column 2 is converted to an int and mapped back to the
      // enum by MapRDSToLocalConfigurationType, the reverse of the mapping used when adding.
      oInfo.CustomSet_Name(m_magic, Convert.ToString(saRecordSet.GetValue(0, i)));
      oInfo.CustomSet_Value(m_magic, Convert.ToString(saRecordSet.GetValue(1, i)));
      oInfo.CustomSet_SourceType(m_magic, MapRDSToLocalConfigurationType(Convert.ToInt32(saRecordSet.GetValue(2, i))));
    }

    internal void internalLoadGlobalConfiguration(IGlobalConfiguration oInfo, System.Array saRecordSet, int i)
    {
      oInfo.CustomSet_Name(m_magic, Convert.ToString(saRecordSet.GetValue(0, i)));
      oInfo.CustomSet_Value(m_magic, Convert.ToString(saRecordSet.GetValue(1, i)));
      // Same column layout as the local loader, with MapRDSGlobalConfigurationType converting the
      // type code.
      oInfo.CustomSet_SourceType(m_magic, MapRDSGlobalConfigurationType(Convert.ToInt32(saRecordSet.GetValue(2, i))));
    }

    /// <summary>
    /// Appends a hold per row of an [ID, NAME, REASON, INITIATOR, CREATED] record set.
    /// </summary>
    internal void internalLoadLitigationHolds(ILitigationHolds oLitigationHolds, System.Array saRecordSet)
    {
      // One hold per row: zero rows leave the collection unchanged, and entries already in it
      // stay.
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        ILitigationHold oHold = m_ecm.Factory_ILitigationHold();
        oHold.ixECMInstance = m_ecm;
        // ID is converted from column 0 to an int, while CreationTime keeps the helper's text as
        // it is.
        oHold.ID = Convert.ToInt32(saRecordSet.GetValue(0, i));
        oHold.Name = Convert.ToString(saRecordSet.GetValue(1, i));
        oHold.Reason = Convert.ToString(saRecordSet.GetValue(2, i));
        oHold.Initiator = Convert.ToString(saRecordSet.GetValue(3, i));
        oHold.CreationTime = Convert.ToString(saRecordSet.GetValue(4, i));
        oLitigationHolds.ixAdd(oHold);
      }
    }

    /// <summary>
    /// The delete-lock calls carry the file-restrictions token beside the usual one.
    /// </summary>
    private bool IsDeleteLockCallValid(string sMagic, string sFSMagic, ref int iErrorCode, ref string sErrorMessage)
    {
      // The general token is checked first, so when both tokens are wrong the error reported is
      // the one from IsCallValid.
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // This is an ordinal string comparison: the token must equal m_fileRestrictionsMagic
      // exactly, case included, and null matches only null.
      if (sFSMagic != m_fileRestrictionsMagic)
      {
        // A wrong file-restrictions token is reported under the code DOMAIN_CODE plus
        // UNKNOWN_ERROR, and iErrorCode and sErrorMessage are passed to GetInfoExt to be filled.
        m_ecm.Factory_IECMResource().GetInfoExt(ECMErrorCode.DOMAIN_CODE + (int)ECMErrorCode.UNKNOWN_ERROR, ref iErrorCode, ref sErrorMessage);
        return false;
      }
      return true;
    }
    #endregion
  }
}
