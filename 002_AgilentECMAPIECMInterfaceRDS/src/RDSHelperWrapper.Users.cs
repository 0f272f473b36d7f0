/*
 * Runs user, group, role, privilege and folder-access operations through CallHelper, calling it by
 * method name with one object array of arguments. Every public method checks sMagic with
 * IsCallValid before calling CallHelper. Each method packs its inputs in a fixed order and leaves
 * trailing slots (null, "", false or 0) for results, which it reads back from the same array after
 * a successful call. List results come back as two-dimensional record sets indexed by column, then
 * row. The internal loaders turn each row into a new object from an m_ecm factory and append it to
 * the caller's collection. On failure a method returns false with iErrorCode and sErrorMessage as
 * IsCallValid or CallHelper left them, and it skips every read-back step.
 */
using System;

using Agilent.ECMAPI;


namespace Agilent.ECMAPI.ECMInterfaceRDS
{
  /// <summary>
  /// Users and groups, roles and privileges, and the access that users and groups hold on
  /// locations, cabinets, drawers and folders (LCDF).
  /// </summary>
  public partial class RDSHelperWrapper
  {
    /// <summary>
    /// Second token with which a user info hands out its password (CustomGet_Custom).
    /// </summary>
    private const string cUserInfoPasswordToken = "C62665C4-61FC-466e-AC87-CAB19A5E4C45";

    #region "Users and groups"

    /// <summary>
    /// Lists the users for sDomainName. Slot 3 starts null and is read back as the users record
    /// set, and internalAddUserInfos appends one IUserInfo per row to oUserInfos.
    /// </summary>
    public bool GetUsers(string sMagic, string sDomainID, string sUserID, string sDomainName, IUserInfos oUserInfos,
                         ref int iErrorCode, ref string sErrorMessage)
    {
      // A failed check returns before any argument is built, so neither CallHelper nor the
      // caller's collection is touched.
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The trailing null is the output slot that CallHelper fills. It is read back below as a
      // System.Array, so the loader needs a real two-dimensional array there.
      object[] args = { sDomainID, sUserID, sDomainName, null };
      if (!CallHelper("GetUsers", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // A record set with zero rows adds nothing. Rows are appended after whatever oUserInfos
      // already holds, because nothing here clears it first.
      internalAddUserInfos((System.Array)args[3], oUserInfos);
      return true;
    }

    /// <summary>
    /// Sends every editable user field plus the password. The new user's ID comes back in the last
    /// slot, which starts as an empty string.
    /// </summary>
    public bool AddUser(string sMagic, string sDomainID, string sUserID, IUserInfo oUserInfo,
                        ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The password is not read as a plain property but through CustomGet_Custom with m_magic and
      // the fixed token. It travels in slot 4, between FullName and Title.
      string sPassword = oUserInfo.CustomGet_Custom(m_magic, cUserInfoPasswordToken);
      // The slots are positional, so their order must match the helper's AddUser layout. The two
      // password flags, DaysToExpire and AccountDisabled go as their own types, not as text.
      object[] args = { sDomainID, sUserID, oUserInfo.UserName, oUserInfo.FullName, sPassword, oUserInfo.Title,
                        oUserInfo.Description, oUserInfo.Email, oUserInfo.CanChangePassword, oUserInfo.MustChangePassword,
                        oUserInfo.DaysToExpire, oUserInfo.AccountDisabled, "" };
      if (!CallHelper("AddUser", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The server's ID for the new user goes back into the caller's user info.
      oUserInfo.ixID.StringValue = (string)args[12];
      return true;
    }

    /// <summary>
    /// The user is picked by ixID.StringValue in slot 2, so the info should carry the ID that
    /// GetUsers or AddUser put there.
    /// </summary>
    public bool UpdateUser(string sMagic, string sDomainID, string sUserID, IUserInfo oUserInfo,
                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // An empty password keeps the present one.
      string sPassword = oUserInfo.CustomGet_Custom(m_magic, cUserInfoPasswordToken);
      // Same field order as AddUser with the ID placed after sUserID. There is no output slot, so
      // the method returns CallHelper's result directly.
      object[] args = { sDomainID, sUserID, oUserInfo.ixID.StringValue, oUserInfo.UserName, oUserInfo.FullName, sPassword,
                        oUserInfo.Title, oUserInfo.Description, oUserInfo.Email, oUserInfo.CanChangePassword,
                        oUserInfo.MustChangePassword, oUserInfo.DaysToExpire, oUserInfo.AccountDisabled };
      return CallHelper("UpdateUser", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// Same flow as GetUsers with sGroupID added, so the record set moves to slot 4. It uses the
    /// same eleven-column user layout.
    /// </summary>
    public bool GetAllUsersInGroup(string sMagic, string sDomainID, string sUserID, string sGroupID, string sDomainName,
                                   IUserInfos oUserInfos, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sGroupID, sDomainName, null };
      if (!CallHelper("GetAllUsersInGroup", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddUserInfos((System.Array)args[4], oUserInfos);
      return true;
    }

    /// <summary>
    /// Groups come back in slot 3 as rows of ID, NAME and DESCRIPTION, which internalAddGroupInfos
    /// loads.
    /// </summary>
    public bool GetGroupInfos(string sMagic, string sDomainID, string sUserID, string sDomainName, IGroupInfos oList,
                              ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sDomainName, null };
      if (!CallHelper("GetGroupInfos", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddGroupInfos((System.Array)args[3], oList);
      return true;
    }

    /// <summary>
    /// The leading sDomainID and sUserID go with the call as in every other method here. The three
    /// ...ToUse values name the user whose groups are listed, and the record set lands in slot 5.
    /// </summary>
    public bool GetGroupsForUser(string sMagic, string sDomainID, string sUserID, string sDomainIDToUse, string sUserIDToUse,
                                 string sDomainNameToUse, IGroupInfos oIGroupInfos, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sDomainIDToUse, sUserIDToUse, sDomainNameToUse, null };
      if (!CallHelper("GetGroupsForUser", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddGroupInfos((System.Array)args[5], oIGroupInfos);
      return true;
    }

    public bool AddGroup(string sMagic, string sDomainID, string sUserID, IGroupInfo oGroupInfo,
                         ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slot 4, seeded with "", returns the new group's ID. Name and Description are passed as
      // they stand, null included.
      object[] args = { sDomainID, sUserID, oGroupInfo.Name, oGroupInfo.Description, "" };
      if (!CallHelper("AddGroup", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The server's ID for the new group goes back into the caller's group info.
      oGroupInfo.CustomSet_ID(m_magic, (string)args[4]);
      return true;
    }

    public bool UpdateGroup(string sMagic, string sDomainID, string sUserID, IGroupInfo oGroupInfo,
                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // A null ID or Name becomes an empty string before the call. Description is passed as it
      // stands, null included.
      object[] args = { sDomainID, sUserID, oGroupInfo.ID ?? "", oGroupInfo.Name ?? "", oGroupInfo.Description };
      return CallHelper("UpdateGroup", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeleteGroup(string sMagic, string sDomainID, string sUserID, IGroupInfo oGroupInfo,
                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The group is sent by both ID and name, and each null is turned into an empty string.
      object[] args = { sDomainID, sUserID, oGroupInfo.ID ?? "", oGroupInfo.Name ?? "" };
      return CallHelper("DeleteGroup", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool AddUserToGroup(string sMagic, string sDomainID, string sUserID, IUserInfo oUserInfo, IGroupInfo oGroupInfo,
                               ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Sends the user's ID and name, then the group's ID and name. Only the group values get the
      // null-to-empty step.
      object[] args = { sDomainID, sUserID, oUserInfo.ixID.StringValue, oUserInfo.UserName, oGroupInfo.ID ?? "", oGroupInfo.Name ?? "" };
      return CallHelper("AddUserToGroup", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool RemoveUserFromGroup(string sMagic, string sDomainID, string sUserID, IUserInfo oUserInfo, IGroupInfo oGroupInfo,
                                    ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Same six slots, in the same order, as AddUserToGroup.
      object[] args = { sDomainID, sUserID, oUserInfo.ixID.StringValue, oUserInfo.UserName, oGroupInfo.ID ?? "", oGroupInfo.Name ?? "" };
      return CallHelper("RemoveUserFromGroup", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// The result is the answer; false with iErrorCode 0 means "not an administrator".
    /// </summary>
    public bool IsUserAdministrator(string sMagic, string sDomainID, string sUserID, string sFullUserIDToCheck,
                                    ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slot 3 is seeded with false and read back as the answer. A failed check or call returns
      // false before the slot is read.
      object[] args = { sDomainID, sUserID, sFullUserIDToCheck, false };
      if (!CallHelper("IsUserAdministrator", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The unboxing cast needs the helper to leave a boxed bool in slot 3. Any other type there
      // throws InvalidCastException.
      return (bool)args[3];
    }

    #endregion

    #region "Roles"

    /// <summary>
    /// Roles come back in slot 3, and internalAddRoles loads them with seven columns per row.
    /// </summary>
    public bool GetRoles(string sMagic, string sDomainID, string sUserID, IRoles oRoles,
                         ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, null };
      if (!CallHelper("GetRoles", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddRoles((System.Array)args[2], oRoles);
      return true;
    }

    /// <summary>
    /// The ...ToTest pair names the user whose roles are listed, and the record set comes back in
    /// slot 4.
    /// </summary>
    public bool GetRolesAssignedToUser(string sMagic, string sDomainID, string sUserID, string sDomainIDToTest, string sUserIDToTest,
                                       IRoles oRoles, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sDomainIDToTest, sUserIDToTest, null };
      if (!CallHelper("GetRolesAssignedToUser", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddRoles((System.Array)args[4], oRoles);
      return true;
    }

    /// <summary>
    /// Mirrors GetRolesAssignedToUser with a group ID in slot 3 in place of the user ID.
    /// </summary>
    public bool GetRolesAssignedToGroup(string sMagic, string sDomainID, string sUserID, string sDomainIDToTest, string sGroupIDToTest,
                                        IRoles oRoles, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sDomainIDToTest, sGroupIDToTest, null };
      if (!CallHelper("GetRolesAssignedToGroup", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddRoles((System.Array)args[4], oRoles);
      return true;
    }

    public bool AddRole(string sMagic, string sDomainID, string sUserID, string sFolderID, string sRoleName, string sDescription,
                        bool bAvailableInLCDF, bool bIsInstrumentRole, bool bIsProjectRole, out string sNewRoleID,
                        ref int iErrorCode, ref string sErrorMessage)
    {
      // An out parameter must be assigned on every path, so it is set to "" first. A failed check
      // or call leaves it empty.
      sNewRoleID = "";
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Slot 8 is the output for the new role's ID. The three flags travel as bools after the
      // description.
      object[] args = { sDomainID, sUserID, sFolderID, sRoleName, sDescription, bAvailableInLCDF, bIsInstrumentRole, bIsProjectRole, "" };
      if (!CallHelper("AddRole", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sNewRoleID = (string)args[8];
      return true;
    }

    public bool UpdateRole(string sMagic, string sDomainID, string sUserID, string sFolderID, string sRoleID, string sRoleName,
                           string sDescription, bool bAvailableInLCDF, bool bIsInstrumentRole, bool bIsProjectRole,
                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Same values as AddRole, with sRoleID inserted after the folder ID and no output slot.
      object[] args = { sDomainID, sUserID, sFolderID, sRoleID, sRoleName, sDescription, bAvailableInLCDF, bIsInstrumentRole, bIsProjectRole };
      return CallHelper("UpdateRole", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeleteRole(string sMagic, string sDomainID, string sUserID, string sFolderID, string sRoleID, string sRoleName,
                           ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The role is given by both ID and name, under the folder sFolderID.
      object[] args = { sDomainID, sUserID, sFolderID, sRoleID, sRoleName };
      return CallHelper("DeleteRole", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// Members come back in slot 3 in the four-column layout that internalAddUserGroupInfos reads.
    /// </summary>
    public bool GetAllUsersInRole(string sMagic, string sDomainID, string sUserID, string sRoleID, IUserGroupInfos oUserGroupInfos,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sRoleID, null };
      if (!CallHelper("GetAllUsersInRole", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddUserGroupInfos((System.Array)args[3], oUserGroupInfos);
      return true;
    }

    /// <summary>
    /// Same argument layout and same loader as GetAllUsersInRole. Only the helper method name
    /// differs.
    /// </summary>
    public bool GetAllGroupsInRole(string sMagic, string sDomainID, string sUserID, string sRoleID, IUserGroupInfos oUserGroupInfos,
                                   ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sRoleID, null };
      if (!CallHelper("GetAllGroupsInRole", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddUserGroupInfos((System.Array)args[3], oUserGroupInfos);
      return true;
    }

    public bool AddUserGroupToRole(string sMagic, string sDomainID, string sUserID, string sFolderID, string sRoleID, string sAddUserID,
                                   string sAddGroupID, string sDomainName, string sNTUserName, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Both sAddUserID and sAddGroupID are sent unchanged. Nothing here checks which of the two
      // is set.
      object[] args = { sDomainID, sUserID, sFolderID, sRoleID, sAddUserID, sAddGroupID, sDomainName, sNTUserName };
      return CallHelper("AddUserGroupToRole", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool RemoveUserFromRole(string sMagic, string sDomainID, string sUserID, string sFolderID, string sRoleID,
                                   string sUserIDToRemove, string sDomainName, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The user to remove goes in slot 4, ahead of sDomainName.
      object[] args = { sDomainID, sUserID, sFolderID, sRoleID, sUserIDToRemove, sDomainName };
      return CallHelper("RemoveUserFromRole", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool RemoveGroupFromRole(string sMagic, string sDomainID, string sUserID, string sFolderID, string sRoleID,
                                    string sGroupIDToRemove, string sDomainName, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Mirrors RemoveUserFromRole with the group ID in slot 4.
      object[] args = { sDomainID, sUserID, sFolderID, sRoleID, sGroupIDToRemove, sDomainName };
      return CallHelper("RemoveGroupFromRole", args, ref iErrorCode, ref sErrorMessage);
    }

    #endregion

    #region "Privileges"

    public bool GetPrivilege(string sMagic, string sDomainID, string sUserID, string sFolderID, IPrivilege oPrivilege,
                             ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The ID string is parsed to an int. For example, "17" becomes 17 and a null string becomes
      // 0, while non-numeric text throws FormatException before the helper is called.
      object[] args = { sDomainID, sUserID, sFolderID, Convert.ToInt32(oPrivilege.ixID.StringValue), null };
      if (!CallHelper("GetPrivilege", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Row 0 of the returned set fills the caller's own privilege, so a column that comes back
      // null leaves its earlier value in place. A set with no row 0 throws on the first GetValue.
      internalLoadPrivilegeDetail(oPrivilege, (System.Array)args[4], 0);
      return true;
    }

    public bool GetPrivileges(string sMagic, string sDomainID, string sUserID, string sFolderID, IPrivileges oPrivileges,
                              ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Privileges come back in slot 3, and each row becomes a new IPrivilege.
      object[] args = { sDomainID, sUserID, sFolderID, null };
      if (!CallHelper("GetPrivileges", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddPrivileges((System.Array)args[3], oPrivileges);
      return true;
    }

    public bool GetPrivilegesForRole(string sMagic, string sDomainID, string sUserID, string sFolderID, IECMObjectID roleID,
                                     IPrivileges oPrivileges, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // roleID is sent as its string value, while privilege IDs elsewhere go as ints. The set
      // comes back in slot 4.
      object[] args = { sDomainID, sUserID, sFolderID, roleID.StringValue, null };
      if (!CallHelper("GetPrivilegesForRole", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      internalAddPrivileges((System.Array)args[4], oPrivileges);
      return true;
    }

    /// <summary>
    /// An ID or group ID of 0 lets the server choose one; both are written back into the
    /// privilege.
    /// </summary>
    public bool AddPrivilege(string sMagic, string sDomainID, string sUserID, string sFolderID, IPrivilege oPrivilege,
                             ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // ActionType goes as its int value. The two trailing zeros are the output slots for the
      // privilege ID and the group ID.
      object[] args = { sDomainID, sUserID, sFolderID, Convert.ToInt32(oPrivilege.ixID.StringValue), oPrivilege.Name,
                        oPrivilege.AlternateID, oPrivilege.GroupID, (int)oPrivilege.ActionType, oPrivilege.IsEnabled,
                        oPrivilege.IsSystem, 0, 0 };
      if (!CallHelper("AddPrivilege", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // A fresh IPrivilegeID wraps the returned ID. Convert.ToString accepts whatever type the
      // helper leaves, so a boxed 25 becomes "25".
      IPrivilegeID oID = m_ecm.Factory_IPrivilegeID();
      oID.StringValue = Convert.ToString(args[10]);
      oPrivilege.CustomSet_ID(m_magic, oID);
      // Convert.ToInt32 likewise takes a boxed number or numeric text, so "3" gives 3.
      oPrivilege.CustomSet_GroupID(m_magic, Convert.ToInt32(args[11]));
      return true;
    }

    public bool UpdatePrivilege(string sMagic, string sDomainID, string sUserID, string sFolderID, IPrivilege oPrivilege,
                                ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Same ten leading values as AddPrivilege, without the two output slots.
      object[] args = { sDomainID, sUserID, sFolderID, Convert.ToInt32(oPrivilege.ixID.StringValue), oPrivilege.Name,
                        oPrivilege.AlternateID, oPrivilege.GroupID, (int)oPrivilege.ActionType, oPrivilege.IsEnabled,
                        oPrivilege.IsSystem };
      return CallHelper("UpdatePrivilege", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeletePrivilege(string sMagic, string sDomainID, string sUserID, string sFolderID, IPrivilegeID oPrivilegeID,
                                ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Only the numeric ID is sent, under the same parsing rules as GetPrivilege.
      object[] args = { sDomainID, sUserID, sFolderID, Convert.ToInt32(oPrivilegeID.StringValue) };
      return CallHelper("DeletePrivilege", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeletePrivilegeGroup(string sMagic, string sDomainID, string sUserID, string sFolderID, int groupID,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The group is given as a plain int, not wrapped in an ID object.
      object[] args = { sDomainID, sUserID, sFolderID, groupID };
      return CallHelper("DeletePrivilegeGroup", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool AddPrivilegeToRole(string sMagic, string sDomainID, string sUserID, string sFolderID, string sRoleID,
                                   IPrivilegeID oPrivilegeID, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The role goes as a string and the privilege as the int parsed from its ID string.
      object[] args = { sDomainID, sUserID, sFolderID, sRoleID, Convert.ToInt32(oPrivilegeID.StringValue) };
      return CallHelper("AddPrivilegeToRole", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool RemovePrivilegeFromRole(string sMagic, string sDomainID, string sUserID, string sFolderID, string sRoleID,
                                        IPrivilegeID oPrivilegeID, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sFolderID, sRoleID, Convert.ToInt32(oPrivilegeID.StringValue) };
      return CallHelper("RemovePrivilegeFromRole", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool AddPrivilegeGroupToRole(string sMagic, string sDomainID, string sUserID, int groupID, IECMObjectID roleID,
                                        ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Unlike AddPrivilegeToRole, no folder ID is sent, and the group number comes before the
      // role ID.
      object[] args = { sDomainID, sUserID, groupID, roleID.StringValue };
      return CallHelper("AddPrivilegeGroupToRole", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool RemovePrivilegeGroupFromRole(string sMagic, string sDomainID, string sUserID, int groupID, IECMObjectID roleID,
                                             ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Same four slots as AddPrivilegeGroupToRole, sent under the remove method name.
      object[] args = { sDomainID, sUserID, groupID, roleID.StringValue };
      return CallHelper("RemovePrivilegeGroupFromRole", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// The result is the answer: false with iErrorCode 0 means the user lacks a privilege.
    /// </summary>
    public bool HasPrivilege(string sMagic, string sDomainID, string sUserID, string sObjectID, enumPrivilegeType[] privileges,
                             ref int iErrorCode, ref string sErrorMessage)
    {
      // The enum array is copied before any check, so a null privileges array throws
      // NullReferenceException even when sMagic would fail IsCallValid. An empty array is still
      // sent, as an empty int array.
      int[] aiPrivileges = new int[privileges.Length];
      for (int i = 0; i < privileges.Length; i++)
      {
        // Each element passes as its underlying enum number.
        aiPrivileges[i] = (int)privileges[i];
      }
      // The name passed along tells CallHelper which of the three variants was called. All three
      // share one argument layout.
      return internalHasPrivilege("HasPrivilege", sMagic, sDomainID, sUserID, sObjectID, aiPrivileges, ref iErrorCode, ref sErrorMessage);
    }

    public bool HasPrivilege_intarray(string sMagic, string sDomainID, string sUserID, string sObjectID, int[] privileges,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      // The caller's int array is passed on as it is, with no copy.
      return internalHasPrivilege("HasPrivilege_intarray", sMagic, sDomainID, sUserID, sObjectID, privileges, ref iErrorCode, ref sErrorMessage);
    }

    public bool HasPrivilege_privilegesarray(string sMagic, string sDomainID, string sUserID, string sObjectID, IPrivileges privileges,
                                             ref int iErrorCode, ref string sErrorMessage)
    {
      // ixItem is called with indexes 0 to ixCount - 1, and each privilege's ID string is parsed.
      // For example, IDs "12" and "40" give {12, 40}.
      int[] aiPrivileges = new int[privileges.ixCount];
      for (int i = 0; i < privileges.ixCount; i++)
      {
        aiPrivileges[i] = Convert.ToInt32(privileges.ixItem(i).ixID.StringValue);
      }
      return internalHasPrivilege("HasPrivilege_privilegesarray", sMagic, sDomainID, sUserID, sObjectID, aiPrivileges, ref iErrorCode, ref sErrorMessage);
    }

    #endregion

    #region "Folder access (LCDF)"

    public bool AddLCDFAccess(string sMagic, string sDomainID, string sUserID, string sDomainName, string sUserGroupID, string sType,
                              IECMObjectID oRoleID, IECMObjectID oLCDFID, ref string sNewID, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // sUserGroupID and sType are passed unchanged, and the role and LCDF IDs go as their string
      // values.
      object[] args = { sDomainID, sUserID, sDomainName, sUserGroupID, sType, oRoleID.StringValue, oLCDFID.StringValue, "" };
      if (!CallHelper("AddLCDFAccess", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // sNewID is ref, not out, so on failure it keeps the caller's value.
      sNewID = (string)args[7];
      return true;
    }

    /// <summary>
    /// Unlike the other methods here, this call sends no domain or user ID. Slot 1 returns the LCDF
    /// ID for strObjectID, and strLCDFID keeps its old value on failure.
    /// </summary>
    public bool GetLCDFID(string sMagic, string strObjectID, ref string strLCDFID, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { strObjectID, "" };
      if (!CallHelper("GetLCDFID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      strLCDFID = (string)args[1];
      return true;
    }

    public bool DeleteRoles_UserGroupHasInLCDF(string sMagic, string sDomainID, string sUserID, string sDomainName, string sUserGroupID,
                                               string sType, IECMObjectID oFolderID, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Same arguments as DeleteRole_UserGroupHasInLCDF, without the role ID.
      object[] args = { sDomainID, sUserID, sDomainName, sUserGroupID, sType, oFolderID.StringValue };
      return CallHelper("DeleteRoles_UserGroupHasInLCDF", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool DeleteRole_UserGroupHasInLCDF(string sMagic, string sDomainID, string sUserID, string sDomainName, string sUserGroupID,
                                              string sType, IECMObjectID oRoleID, IECMObjectID oFolderID,
                                              ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The role ID goes before the folder ID, and both are sent as strings.
      object[] args = { sDomainID, sUserID, sDomainName, sUserGroupID, sType, oRoleID.StringValue, oFolderID.StringValue };
      return CallHelper("DeleteRole_UserGroupHasInLCDF", args, ref iErrorCode, ref sErrorMessage);
    }

    public bool GetLCDFAccessData(string sMagic, string sDomainID, string sUserID, IECMObjectID oFolderID,
                                  IFolderAccessInfos oFolderAccessInfos, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The record set comes back in slot 3. Unlike the other list calls, the row loop sits here
      // and hands one row at a time to internalLoadFolderAccessDetail.
      object[] args = { sDomainID, sUserID, oFolderID.StringValue, null };
      if (!CallHelper("GetLCDFAccessData", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      System.Array saRecordSet = (System.Array)args[3];
      // GetLength(1) is the row count, so an empty set adds nothing to oFolderAccessInfos.
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IFolderAccessInfo oInfo = m_ecm.Factory_IFolderAccessInfo();
        // Each new info is tied to m_ecm before its fields are loaded.
        oInfo.ixECMInstance = m_ecm;
        internalLoadFolderAccessDetail(oInfo, saRecordSet, i);
        oFolderAccessInfos.ixAdd(oInfo);
      }
      return true;
    }

    #endregion

    #region "Users, roles and access: internal methods"

    /// <summary>
    /// Shared body of the three HasPrivilege variants. The whole int array goes as one argument in
    /// slot 3, and slot 4, seeded with false, returns the answer.
    /// </summary>
    private bool internalHasPrivilege(string sMethod, string sMagic, string sDomainID, string sUserID, string sObjectID, int[] aiPrivileges,
                                      ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sObjectID, aiPrivileges, false };
      if (!CallHelper(sMethod, args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      return (bool)args[4];
    }

    /// <summary>
    /// Users record set: ID, NAME, FULLNAME, TITLE, DESCRIPTION, EMAIL, CANCHANGEPWD,
    /// MUSTCHANGEPWD, DAYSTOEXPIRE, DISABLED, FULLUSERID.
    /// </summary>
    internal void internalAddUserInfos(/* object[,] */System.Array saRecordSet, IUserInfos oUserInfos)
    {
      // The array is indexed column first and row second. With three users, GetLength(1) is 3 and
      // GetValue(1, 2) is the third user's NAME.
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IUserInfo oInfo = m_ecm.Factory_IUserInfo();
        oInfo.ixECMInstance = m_ecm;
        // Each null column is skipped, so that property keeps whatever the factory gave the new
        // info.
        Object o = saRecordSet.GetValue(0, i);
        if (o != null)
        {
          oInfo.ixID.StringValue = o.ToString();
        }
        o = saRecordSet.GetValue(1, i);
        if (o != null)
        {
          oInfo.UserName = o.ToString();
        }
        o = saRecordSet.GetValue(2, i);
        if (o != null)
        {
          oInfo.FullName = o.ToString();
        }
        o = saRecordSet.GetValue(3, i);
        if (o != null)
        {
          oInfo.Title = o.ToString();
        }
        o = saRecordSet.GetValue(4, i);
        if (o != null)
        {
          oInfo.Description = o.ToString();
        }
        o = saRecordSet.GetValue(5, i);
        if (o != null)
        {
          oInfo.Email = o.ToString();
        }
        o = saRecordSet.GetValue(6, i);
        if (o != null)
        {
          // Only the exact text "1" counts as true. "0", "true" or any other non-null value sets
          // false.
          oInfo.CanChangePassword = (o.ToString() == "1");
        }
        o = saRecordSet.GetValue(7, i);
        if (o != null)
        {
          oInfo.MustChangePassword = (o.ToString() == "1");
        }
        o = saRecordSet.GetValue(8, i);
        if (o != null)
        {
          // Convert.ToInt32 takes a boxed number or numeric text, so 30 and "30" both give 30.
          // Other text throws FormatException and stops the loop, and rows already added stay in
          // oUserInfos.
          oInfo.DaysToExpire = Convert.ToInt32(o);
        }
        o = saRecordSet.GetValue(9, i);
        if (o != null)
        {
          oInfo.AccountDisabled = (o.ToString() == "1");
        }
        o = saRecordSet.GetValue(10, i);
        if (o != null)
        {
          oInfo.FullUserID = o.ToString();
        }
        oUserInfos.ixAdd(oInfo);
      }
    }

    /// <summary>
    /// Groups record set: ID, NAME, DESCRIPTION.
    /// </summary>
    internal void internalAddGroupInfos(/* object[,] */System.Array saRecordSet, IGroupInfos oGroupInfos)
    {
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IGroupInfo oInfo = m_ecm.Factory_IGroupInfo();
        oInfo.ixECMInstance = m_ecm;
        Object o = saRecordSet.GetValue(0, i);
        if (o != null)
        {
          // Group fields are set through CustomSet_ methods with m_magic, whereas the user loader
          // sets plain properties.
          oInfo.CustomSet_ID(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(1, i);
        if (o != null)
        {
          oInfo.CustomSet_Name(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(2, i);
        if (o != null)
        {
          oInfo.CustomSet_Description(m_magic, o.ToString());
        }
        oGroupInfos.ixAdd(oInfo);
      }
    }

    /// <summary>
    /// Roles record set: ID, NAME, DESCRIPTION, AVAILINFOLDER, ISINSTRUMENT, ISPROJECT, ISSYSTEM.
    /// </summary>
    internal void internalAddRoles(/* object[,] */System.Array saRecordSet, IRoles oRoles)
    {
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IRole oRole = m_ecm.Factory_IRole();
        oRole.ixECMInstance = m_ecm;
        Object o = saRecordSet.GetValue(0, i);
        if (o != null)
        {
          // The role ID is wrapped in a new IECMObjectID before it is set.
          IECMObjectID oID = m_ecm.Factory_IECMObjectID();
          oID.StringValue = o.ToString();
          oRole.CustomSet_ID(m_magic, oID);
        }
        o = saRecordSet.GetValue(1, i);
        if (o != null)
        {
          oRole.CustomSet_Name(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(2, i);
        if (o != null)
        {
          oRole.CustomSet_Description(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(3, i);
        if (o != null)
        {
          // Same flag rule as for users: only "1" is true.
          oRole.CustomSet_AvailableInFolder(m_magic, o.ToString() == "1");
        }
        o = saRecordSet.GetValue(4, i);
        if (o != null)
        {
          oRole.CustomSet_IsInstrumentRole(m_magic, o.ToString() == "1");
        }
        o = saRecordSet.GetValue(5, i);
        if (o != null)
        {
          oRole.CustomSet_IsProjectRole(m_magic, o.ToString() == "1");
        }
        o = saRecordSet.GetValue(6, i);
        if (o != null)
        {
          oRole.CustomSet_IsSystemRole(m_magic, o.ToString() == "1");
        }
        oRoles.ixAdd(oRole);
      }
    }

    /// <summary>
    /// Each row gets a new IPrivilege, filled by the same per-row loader that GetPrivilege uses on
    /// the caller's single object.
    /// </summary>
    internal void internalAddPrivileges(/* object[,] */System.Array saRecordSet, IPrivileges oPrivileges)
    {
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        IPrivilege oPrivilege = m_ecm.Factory_IPrivilege();
        oPrivilege.ixECMInstance = m_ecm;
        internalLoadPrivilegeDetail(oPrivilege, saRecordSet, i);
        oPrivileges.ixAdd(oPrivilege);
      }
    }

    /// <summary>
    /// Privileges record set: ID, NAME, ALTERNATEID, GROUPID, ACTIONTYPE, ISENABLED, ISSYSTEM.
    /// </summary>
    internal void internalLoadPrivilegeDetail(IPrivilege oPrivilege, /* object[,] */System.Array saRecordSet, int iIndex)
    {
      Object o = saRecordSet.GetValue(0, iIndex);
      if (o != null)
      {
        IPrivilegeID oID = m_ecm.Factory_IPrivilegeID();
        oID.StringValue = o.ToString();
        oPrivilege.CustomSet_ID(m_magic, oID);
      }
      o = saRecordSet.GetValue(1, iIndex);
      if (o != null)
      {
        oPrivilege.CustomSet_Name(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(2, iIndex);
      if (o != null)
      {
        oPrivilege.CustomSet_AlternateID(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(3, iIndex);
      if (o != null)
      {
        // GROUPID is converted as in the user loader. ACTIONTYPE below is cast to the enum with no
        // range check, so an unknown number is stored as it comes.
        oPrivilege.CustomSet_GroupID(m_magic, Convert.ToInt32(o));
      }
      o = saRecordSet.GetValue(4, iIndex);
      if (o != null)
      {
        oPrivilege.CustomSet_ActionType(m_magic, (enumPrivilegeActionType)Convert.ToInt32(o));
      }
      o = saRecordSet.GetValue(5, iIndex);
      if (o != null)
      {
        oPrivilege.CustomSet_IsEnabled(m_magic, o.ToString() == "1");
      }
      o = saRecordSet.GetValue(6, iIndex);
      if (o != null)
      {
        // ISSYSTEM is the only column here set through a plain property rather than a CustomSet_
        // method.
        oPrivilege.IsSystem = (o.ToString() == "1");
      }
    }

    /// <summary>
    /// Role members record set: USERID, GROUPID, DOMAINNAME, USERNAME (a group's name for a
    /// group).
    /// </summary>
    internal void internalAddUserGroupInfos(/* object[,] */System.Array saRecordSet, IUserGroupInfos oUserGroupInfos)
    {
      for (int i = 0; i < saRecordSet.GetLength(1); i++)
      {
        // All four columns are read for every row, whether the member is a user or a group, and
        // each null is skipped.
        IUserGroupInfo oInfo = m_ecm.Factory_IUserGroupInfo();
        Object o = saRecordSet.GetValue(0, i);
        if (o != null)
        {
          oInfo.CustomSet_UserID(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(1, i);
        if (o != null)
        {
          oInfo.CustomSet_GroupID(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(2, i);
        if (o != null)
        {
          oInfo.CustomSet_DomainName(m_magic, o.ToString());
        }
        o = saRecordSet.GetValue(3, i);
        if (o != null)
        {
          oInfo.CustomSet_UserName(m_magic, o.ToString());
        }
        oUserGroupInfos.ixAdd(oInfo);
      }
    }

    /// <summary>
    /// Folder access record set: TYPE ("u" user, "g" group), ID, DOMAINID, DOMAINNAME, USERID,
    /// USERNAME, GROUPID, GROUPNAME, ROLEID, ROLENAME, FOLDERID.
    /// </summary>
    internal void internalLoadFolderAccessDetail(IFolderAccessInfo oInfo, /* object[,] */System.Array saRecordSet, int iIndex)
    {
      Object o = saRecordSet.GetValue(0, iIndex);
      if (o != null)
      {
        // Only "g" maps to Group. "u" and any other non-null text map to User, and a null column
        // leaves the factory default.
        oInfo.CustomSet_Type(m_magic, o.ToString() == "g" ? enumFolderAccessInfoType.Group : enumFolderAccessInfoType.User);
      }
      o = saRecordSet.GetValue(1, iIndex);
      if (o != null)
      {
        oInfo.CustomSet_ID(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(2, iIndex);
      if (o != null)
      {
        oInfo.CustomSet_DomainID(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(3, iIndex);
      if (o != null)
      {
        oInfo.CustomSet_DomainName(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(4, iIndex);
      if (o != null)
      {
        oInfo.CustomSet_UserID(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(5, iIndex);
      if (o != null)
      {
        oInfo.CustomSet_UserName(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(6, iIndex);
      if (o != null)
      {
        oInfo.CustomSet_GroupID(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(7, iIndex);
      if (o != null)
      {
        oInfo.CustomSet_GroupName(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(8, iIndex);
      if (o != null)
      {
        oInfo.CustomSet_RoleID(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(9, iIndex);
      if (o != null)
      {
        oInfo.CustomSet_RoleName(m_magic, o.ToString());
      }
      o = saRecordSet.GetValue(10, iIndex);
      if (o != null)
      {
        // FOLDERID, the last column, is wrapped in a new IECMObjectID, as role IDs are in
        // internalAddRoles.
        IECMObjectID oID = m_ecm.Factory_IECMObjectID();
        oID.StringValue = o.ToString();
        oInfo.CustomSet_FolderID(m_magic, oID);
      }
    }

    #endregion
  }
}
