// Part of the server stand-in "ECMAPIRDSHelper.RDSHelper" (see RDSHelper.cs): users and groups,
// roles and privileges, and the access that users and groups hold on locations, cabinets,
// drawers and folders (LCDF). It keeps these in its own tables beside the shared Domains, Users,
// Folders and Files, and computes every answer from them.
using System;
using System.Collections.Generic;
using System.Data;

namespace ECMAPIRDSHelper
{
    public partial class RDSHelper
    {
        // Groups of users, per domain, and their members.
        internal static readonly string[] GroupColumns = { "ID", "DOMAINID", "NAME", "DESCRIPTION" };
        internal static readonly string[] GroupMemberColumns = { "GROUPID", "USERID" };
        // Roles, and the users ("u") and groups ("g") a role is given to outside any folder.
        internal static readonly string[] RoleColumns = { "ID", "NAME", "DESCRIPTION", "AVAILINFOLDER", "ISINSTRUMENT", "ISPROJECT", "ISSYSTEM" };
        internal static readonly string[] RoleMemberColumns = { "ROLEID", "TYPE", "MEMBERID" };
        // Privileges have number IDs and belong to a privilege group; ACTIONTYPE is 1 view,
        // 2 edit, 3 delete, 4 add, 5 run.
        internal static readonly string[] PrivilegeColumns = { "ID", "NAME", "ALTERNATEID", "GROUPID", "ACTIONTYPE", "ISENABLED", "ISSYSTEM" };
        internal static readonly string[] RolePrivilegeColumns = { "ROLEID", "PRIVILEGEID" };
        // A user ("u") or group ("g") holding a role on a location, cabinet, drawer or folder.
        internal static readonly string[] FolderAccessColumns = { "ID", "TYPE", "MEMBERID", "ROLEID", "FOLDERID" };

        internal static DataTable Groups { get { return Table("Groups", GroupColumns); } }
        internal static DataTable GroupMembers { get { return Table("GroupMembers", GroupMemberColumns); } }
        internal static DataTable Roles { get { return Table("Roles", RoleColumns); } }
        internal static DataTable RoleMembers { get { return Table("RoleMembers", RoleMemberColumns); } }
        internal static DataTable Privileges { get { return Table("Privileges", PrivilegeColumns); } }
        internal static DataTable RolePrivileges { get { return Table("RolePrivileges", RolePrivilegeColumns); } }
        internal static DataTable FolderAccess { get { return Table("FolderAccess", FolderAccessColumns); } }

        // Members of the group of this name are administrators, as are users flagged ISADMIN.
        private const string AdministratorsGroupName = "Administrators";

        private const int AccessUnknownID = -201;
        private const int AccessDuplicate = -202;
        private const int AccessBadInput = -203;
        private const int AccessNotAssigned = -204;

        #region Users and groups

        public bool GetUsers(string domainID, string userID, string domainName, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow domain = DomainRowOf(domainID, domainName);
                if (domain == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown domain: " + domainName);
                }
                List<object[]> rows = new List<object[]>();
                foreach (DataRow u in Select(Users, "DOMAINID = " + Quote((string)domain["ID"])))
                {
                    rows.Add(UserRecord(u));
                }
                recordSet = RecordSet(rows, UserRecordWidth);
                return true;
            }
        }

        public bool AddUser(string domainID, string userID, string name, string fullName, string password, string title,
                            string description, string email, bool canChangePassword, bool mustChangePassword,
                            int daysToExpire, bool disabled, ref string newID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (DomainRowOf(domainID, "") == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown domain: " + domainID);
                }
                if (Select(Users, "DOMAINID = " + Quote(domainID) + " AND NAME = " + Quote(name)).Length > 0)
                {
                    return Fail(ref err, ref msg, AccessDuplicate, "A user of this name exists: " + name);
                }
                newID = NewID("USR");
                DataRow u = AddRow(UserLogins, UserColumns, newID, domainID, name, password, fullName, title, description, email,
                                   Flag(canChangePassword), Flag(mustChangePassword), daysToExpire, Flag(disabled), "0");
                u["PWDCHANGED"] = Now();
                return true;
            }
        }

        public bool UpdateUser(string domainID, string userID, string id, string name, string fullName, string password, string title,
                               string description, string email, bool canChangePassword, bool mustChangePassword,
                               int daysToExpire, bool disabled, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow u = UserRowOf(domainID, id.Length > 0 ? id : name);
                if (u == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown user: " + (id.Length > 0 ? id : name));
                }
                foreach (DataRow other in Select(Users, "DOMAINID = " + Quote((string)u["DOMAINID"]) + " AND NAME = " + Quote(name)))
                {
                    if (other != u)
                    {
                        return Fail(ref err, ref msg, AccessDuplicate, "A user of this name exists: " + name);
                    }
                }
                u["NAME"] = name;
                u["FULLNAME"] = fullName;
                // An empty password keeps the present one.
                if (password.Length > 0)
                {
                    u["PASSWORD"] = password;
                    u[UserLogins.Columns["PWDCHANGED"]] = Now();
                }
                u["TITLE"] = title;
                u["DESCRIPTION"] = description;
                u["EMAIL"] = email;
                u["CANCHANGEPWD"] = Flag(canChangePassword);
                u["MUSTCHANGEPWD"] = Flag(mustChangePassword);
                u["DAYSTOEXPIRE"] = daysToExpire.ToString();
                u["DISABLED"] = Flag(disabled);
                return true;
            }
        }

        public bool GetAllUsersInGroup(string domainID, string userID, string groupID, string domainName, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow domain = DomainRowOf(domainID, domainName);
                DataRow g = (domain == null) ? null : GroupRowOf((string)domain["ID"], groupID);
                if (g == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown group: " + groupID);
                }
                List<object[]> rows = new List<object[]>();
                foreach (DataRow m in Select(GroupMembers, "GROUPID = " + Quote((string)g["ID"])))
                {
                    DataRow u = UserRowOf("", (string)m["USERID"]);
                    if (u != null)
                    {
                        rows.Add(UserRecord(u));
                    }
                }
                recordSet = RecordSet(rows, UserRecordWidth);
                return true;
            }
        }

        public bool GetGroupInfos(string domainID, string userID, string domainName, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow domain = DomainRowOf(domainID, domainName);
                if (domain == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown domain: " + domainName);
                }
                recordSet = RecordSet(Select(Groups, "DOMAINID = " + Quote((string)domain["ID"])), "ID", "NAME", "DESCRIPTION");
                return true;
            }
        }

        public bool GetGroupsForUser(string domainID, string userID, string domainIDToUse, string userIDToUse, string domainNameToUse,
                                     ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow domain = DomainRowOf(domainIDToUse.Length > 0 ? domainIDToUse : domainID, domainIDToUse.Length > 0 ? "" : domainNameToUse);
                DataRow u = (domain == null) ? null : UserRowOf((string)domain["ID"], userIDToUse);
                if (u == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown user: " + userIDToUse);
                }
                List<DataRow> groups = new List<DataRow>();
                foreach (DataRow m in Select(GroupMembers, "USERID = " + Quote((string)u["ID"])))
                {
                    groups.AddRange(Select(Groups, "ID = " + Quote((string)m["GROUPID"])));
                }
                recordSet = RecordSet(groups, "ID", "NAME", "DESCRIPTION");
                return true;
            }
        }

        public bool AddGroup(string domainID, string userID, string name, string description, ref string newID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (DomainRowOf(domainID, "") == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown domain: " + domainID);
                }
                if (Select(Groups, "DOMAINID = " + Quote(domainID) + " AND NAME = " + Quote(name)).Length > 0)
                {
                    return Fail(ref err, ref msg, AccessDuplicate, "A group of this name exists: " + name);
                }
                newID = NewID("GRP");
                AddRow(Groups, GroupColumns, newID, domainID, name, description);
                return true;
            }
        }

        public bool UpdateGroup(string domainID, string userID, string id, string name, string description, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow g = GroupRowOf(domainID, id.Length > 0 ? id : name);
                if (g == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown group: " + (id.Length > 0 ? id : name));
                }
                foreach (DataRow other in Select(Groups, "DOMAINID = " + Quote((string)g["DOMAINID"]) + " AND NAME = " + Quote(name)))
                {
                    if (other != g)
                    {
                        return Fail(ref err, ref msg, AccessDuplicate, "A group of this name exists: " + name);
                    }
                }
                g["NAME"] = name;
                g["DESCRIPTION"] = description;
                return true;
            }
        }

        public bool DeleteGroup(string domainID, string userID, string id, string name, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow g = GroupRowOf(domainID, id.Length > 0 ? id : name);
                if (g == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown group: " + (id.Length > 0 ? id : name));
                }
                string groupID = (string)g["ID"];
                DeleteRows(GroupMembers, "GROUPID = " + Quote(groupID));
                DeleteRows(RoleMembers, "TYPE = 'g' AND MEMBERID = " + Quote(groupID));
                DeleteRows(FolderAccess, "TYPE = 'g' AND MEMBERID = " + Quote(groupID));
                g.Delete();
                Groups.AcceptChanges();
                return true;
            }
        }

        public bool AddUserToGroup(string domainID, string userID, string memberID, string memberName, string groupID, string groupName,
                                   ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow u = UserRowOf(domainID, memberID.Length > 0 ? memberID : memberName);
                DataRow g = GroupRowOf(domainID, groupID.Length > 0 ? groupID : groupName);
                if (u == null || g == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, (u == null ? "Unknown user: " + memberID + memberName : "Unknown group: " + groupID + groupName));
                }
                string filter = "GROUPID = " + Quote((string)g["ID"]) + " AND USERID = " + Quote((string)u["ID"]);
                if (Select(GroupMembers, filter).Length > 0)
                {
                    return Fail(ref err, ref msg, AccessDuplicate, "The user is already in the group");
                }
                AddRow(GroupMembers, GroupMemberColumns, g["ID"], u["ID"]);
                return true;
            }
        }

        public bool RemoveUserFromGroup(string domainID, string userID, string memberID, string memberName, string groupID, string groupName,
                                        ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow u = UserRowOf(domainID, memberID.Length > 0 ? memberID : memberName);
                DataRow g = GroupRowOf(domainID, groupID.Length > 0 ? groupID : groupName);
                if (u == null || g == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, (u == null ? "Unknown user: " + memberID + memberName : "Unknown group: " + groupID + groupName));
                }
                if (DeleteRows(GroupMembers, "GROUPID = " + Quote((string)g["ID"]) + " AND USERID = " + Quote((string)u["ID"])) == 0)
                {
                    return Fail(ref err, ref msg, AccessNotAssigned, "The user is not in the group");
                }
                return true;
            }
        }

        /// <summary>
        /// The user is given as "domain name\user name"; without a domain, the caller's domain.
        /// </summary>
        public bool IsUserAdministrator(string domainID, string userID, string fullUserID, ref bool isAdministrator, ref int err, ref string msg)
        {
            lock (Data)
            {
                string name = fullUserID;
                DataRow domain;
                int slash = fullUserID.IndexOf('\\');
                if (slash >= 0)
                {
                    domain = DomainRowOf("", fullUserID.Substring(0, slash));
                    name = fullUserID.Substring(slash + 1);
                }
                else
                {
                    domain = DomainRowOf(domainID, "");
                }
                DataRow u = null;
                if (domain != null)
                {
                    DataRow[] found = Select(Users, "DOMAINID = " + Quote((string)domain["ID"]) + " AND NAME = " + Quote(name));
                    u = (found.Length > 0) ? found[0] : null;
                }
                if (u == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown user: " + fullUserID);
                }
                isAdministrator = IsAdministratorRow(u);
                return true;
            }
        }

        #endregion

        #region Roles

        public bool GetRoles(string domainID, string userID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                recordSet = RecordSet(Select(Roles, ""), RoleColumns);
                return true;
            }
        }

        public bool GetRolesAssignedToUser(string domainID, string userID, string domainIDToTest, string userIDToTest,
                                           ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow u = UserRowOf(domainIDToTest.Length > 0 ? domainIDToTest : domainID, userIDToTest);
                if (u == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown user: " + userIDToTest);
                }
                recordSet = RecordSet(RolesOfMember("u", (string)u["ID"]), RoleColumns);
                return true;
            }
        }

        public bool GetRolesAssignedToGroup(string domainID, string userID, string domainIDToTest, string groupIDToTest,
                                            ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow g = GroupRowOf(domainIDToTest.Length > 0 ? domainIDToTest : domainID, groupIDToTest);
                if (g == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown group: " + groupIDToTest);
                }
                recordSet = RecordSet(RolesOfMember("g", (string)g["ID"]), RoleColumns);
                return true;
            }
        }

        public bool AddRole(string domainID, string userID, string folderID, string name, string description,
                            bool availableInFolder, bool isInstrumentRole, bool isProjectRole, ref string newID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Select(Roles, "NAME = " + Quote(name)).Length > 0)
                {
                    return Fail(ref err, ref msg, AccessDuplicate, "A role of this name exists: " + name);
                }
                newID = NewID("ROL");
                AddRow(Roles, RoleColumns, newID, name, description, Flag(availableInFolder), Flag(isInstrumentRole), Flag(isProjectRole), "0");
                return true;
            }
        }

        public bool UpdateRole(string domainID, string userID, string folderID, string roleID, string name, string description,
                               bool availableInFolder, bool isInstrumentRole, bool isProjectRole, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = RoleRowOf(roleID);
                if (r == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
                }
                foreach (DataRow other in Select(Roles, "NAME = " + Quote(name)))
                {
                    if (other != r)
                    {
                        return Fail(ref err, ref msg, AccessDuplicate, "A role of this name exists: " + name);
                    }
                }
                r["NAME"] = name;
                r["DESCRIPTION"] = description;
                r["AVAILINFOLDER"] = Flag(availableInFolder);
                r["ISINSTRUMENT"] = Flag(isInstrumentRole);
                r["ISPROJECT"] = Flag(isProjectRole);
                return true;
            }
        }

        /// <summary>
        /// The role is named by its ID, or by its name when the ID is empty. Its assignments and
        /// folder access go with it.
        /// </summary>
        public bool DeleteRole(string domainID, string userID, string folderID, string roleID, string roleName, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = null;
                if (roleID.Length > 0)
                {
                    r = RoleRowOf(roleID);
                }
                else
                {
                    DataRow[] found = Select(Roles, "NAME = " + Quote(roleName));
                    r = (found.Length > 0) ? found[0] : null;
                }
                if (r == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID + roleName);
                }
                string id = (string)r["ID"];
                DeleteRows(RoleMembers, "ROLEID = " + Quote(id));
                DeleteRows(RolePrivileges, "ROLEID = " + Quote(id));
                DeleteRows(FolderAccess, "ROLEID = " + Quote(id));
                r.Delete();
                Roles.AcceptChanges();
                return true;
            }
        }

        public bool GetAllUsersInRole(string domainID, string userID, string roleID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return MembersOfRole(roleID, "u", ref recordSet, ref err, ref msg);
            }
        }

        public bool GetAllGroupsInRole(string domainID, string userID, string roleID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return MembersOfRole(roleID, "g", ref recordSet, ref err, ref msg);
            }
        }

        /// <summary>
        /// Gives the role to the user when a user ID is given, otherwise to the group, both of the
        /// domain named.
        /// </summary>
        public bool AddUserGroupToRole(string domainID, string userID, string folderID, string roleID, string addUserID, string addGroupID,
                                       string domainName, string ntUserName, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = RoleRowOf(roleID);
                if (r == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
                }
                string type = addUserID.Length > 0 ? "u" : "g";
                string memberID = addUserID.Length > 0 ? addUserID : addGroupID;
                DataRow m = MemberRowOf(domainID, domainName, type, memberID);
                if (m == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, (type == "u" ? "Unknown user: " : "Unknown group: ") + memberID);
                }
                string filter = "ROLEID = " + Quote(roleID) + " AND TYPE = " + Quote(type) + " AND MEMBERID = " + Quote((string)m["ID"]);
                if (Select(RoleMembers, filter).Length > 0)
                {
                    return Fail(ref err, ref msg, AccessDuplicate, "The role is already assigned: " + memberID);
                }
                AddRow(RoleMembers, RoleMemberColumns, r["ID"], type, m["ID"]);
                return true;
            }
        }

        public bool RemoveUserFromRole(string domainID, string userID, string folderID, string roleID, string userIDToRemove, string domainName,
                                       ref int err, ref string msg)
        {
            lock (Data)
            {
                return RemoveRoleMember(domainID, domainName, roleID, "u", userIDToRemove, ref err, ref msg);
            }
        }

        public bool RemoveGroupFromRole(string domainID, string userID, string folderID, string roleID, string groupIDToRemove, string domainName,
                                        ref int err, ref string msg)
        {
            lock (Data)
            {
                return RemoveRoleMember(domainID, domainName, roleID, "g", groupIDToRemove, ref err, ref msg);
            }
        }

        #endregion

        #region Privileges

        public bool GetPrivilege(string domainID, string userID, string folderID, int privilegeID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow p = PrivilegeRowOf(privilegeID);
                if (p == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown privilege: " + privilegeID);
                }
                recordSet = RecordSet(new DataRow[] { p }, PrivilegeColumns);
                return true;
            }
        }

        public bool GetPrivileges(string domainID, string userID, string folderID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                recordSet = RecordSet(Select(Privileges, ""), PrivilegeColumns);
                return true;
            }
        }

        public bool GetPrivilegesForRole(string domainID, string userID, string folderID, string roleID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (RoleRowOf(roleID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
                }
                List<DataRow> rows = new List<DataRow>();
                foreach (DataRow rp in Select(RolePrivileges, "ROLEID = " + Quote(roleID)))
                {
                    DataRow p = PrivilegeRowOf(Convert.ToInt32(rp["PRIVILEGEID"]));
                    if (p != null)
                    {
                        rows.Add(p);
                    }
                }
                recordSet = RecordSet(rows, PrivilegeColumns);
                return true;
            }
        }

        /// <summary>
        /// An ID or group ID of 0 asks the server for a new one; both come back.
        /// </summary>
        public bool AddPrivilege(string domainID, string userID, string folderID, int id, string name, string alternateID, int groupID,
                                 int actionType, bool isEnabled, bool isSystem, ref int newID, ref int newGroupID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (actionType < 1 || actionType > 5)
                {
                    return Fail(ref err, ref msg, AccessBadInput, "Invalid privilege action type: " + actionType);
                }
                if (id != 0 && PrivilegeRowOf(id) != null)
                {
                    return Fail(ref err, ref msg, AccessDuplicate, "A privilege of this ID exists: " + id);
                }
                int maxID = 0;
                int maxGroupID = 0;
                foreach (DataRow p in Select(Privileges, ""))
                {
                    maxID = Math.Max(maxID, Convert.ToInt32(p["ID"]));
                    maxGroupID = Math.Max(maxGroupID, Convert.ToInt32(p["GROUPID"]));
                }
                newID = (id != 0) ? id : maxID + 1;
                newGroupID = (groupID != 0) ? groupID : maxGroupID + 1;
                AddRow(Privileges, PrivilegeColumns, newID, name, alternateID, newGroupID, actionType, Flag(isEnabled), Flag(isSystem));
                return true;
            }
        }

        public bool UpdatePrivilege(string domainID, string userID, string folderID, int id, string name, string alternateID, int groupID,
                                    int actionType, bool isEnabled, bool isSystem, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow p = PrivilegeRowOf(id);
                if (p == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown privilege: " + id);
                }
                if (actionType < 1 || actionType > 5)
                {
                    return Fail(ref err, ref msg, AccessBadInput, "Invalid privilege action type: " + actionType);
                }
                p["NAME"] = name;
                p["ALTERNATEID"] = alternateID;
                p["GROUPID"] = groupID.ToString();
                p["ACTIONTYPE"] = actionType.ToString();
                p["ISENABLED"] = Flag(isEnabled);
                p["ISSYSTEM"] = Flag(isSystem);
                return true;
            }
        }

        public bool DeletePrivilege(string domainID, string userID, string folderID, int id, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (DeleteRows(Privileges, "ID = " + Quote(id.ToString())) == 0)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown privilege: " + id);
                }
                DeleteRows(RolePrivileges, "PRIVILEGEID = " + Quote(id.ToString()));
                return true;
            }
        }

        public bool DeletePrivilegeGroup(string domainID, string userID, string folderID, int groupID, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow[] members = Select(Privileges, "GROUPID = " + Quote(groupID.ToString()));
                if (members.Length == 0)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown privilege group: " + groupID);
                }
                foreach (DataRow p in members)
                {
                    DeleteRows(RolePrivileges, "PRIVILEGEID = " + Quote((string)p["ID"]));
                }
                DeleteRows(Privileges, "GROUPID = " + Quote(groupID.ToString()));
                return true;
            }
        }

        public bool AddPrivilegeToRole(string domainID, string userID, string folderID, string roleID, int privilegeID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (RoleRowOf(roleID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
                }
                if (PrivilegeRowOf(privilegeID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown privilege: " + privilegeID);
                }
                if (Select(RolePrivileges, "ROLEID = " + Quote(roleID) + " AND PRIVILEGEID = " + Quote(privilegeID.ToString())).Length > 0)
                {
                    return Fail(ref err, ref msg, AccessDuplicate, "The role already has the privilege: " + privilegeID);
                }
                AddRow(RolePrivileges, RolePrivilegeColumns, roleID, privilegeID);
                return true;
            }
        }

        public bool RemovePrivilegeFromRole(string domainID, string userID, string folderID, string roleID, int privilegeID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (RoleRowOf(roleID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
                }
                if (DeleteRows(RolePrivileges, "ROLEID = " + Quote(roleID) + " AND PRIVILEGEID = " + Quote(privilegeID.ToString())) == 0)
                {
                    return Fail(ref err, ref msg, AccessNotAssigned, "The role does not have the privilege: " + privilegeID);
                }
                return true;
            }
        }

        /// <summary>
        /// Gives the role every privilege of the group that it does not have yet.
        /// </summary>
        public bool AddPrivilegeGroupToRole(string domainID, string userID, int groupID, string roleID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (RoleRowOf(roleID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
                }
                DataRow[] members = Select(Privileges, "GROUPID = " + Quote(groupID.ToString()));
                if (members.Length == 0)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown privilege group: " + groupID);
                }
                foreach (DataRow p in members)
                {
                    if (Select(RolePrivileges, "ROLEID = " + Quote(roleID) + " AND PRIVILEGEID = " + Quote((string)p["ID"])).Length == 0)
                    {
                        AddRow(RolePrivileges, RolePrivilegeColumns, roleID, p["ID"]);
                    }
                }
                return true;
            }
        }

        public bool RemovePrivilegeGroupFromRole(string domainID, string userID, int groupID, string roleID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (RoleRowOf(roleID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
                }
                DataRow[] members = Select(Privileges, "GROUPID = " + Quote(groupID.ToString()));
                if (members.Length == 0)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown privilege group: " + groupID);
                }
                foreach (DataRow p in members)
                {
                    DeleteRows(RolePrivileges, "ROLEID = " + Quote(roleID) + " AND PRIVILEGEID = " + Quote((string)p["ID"]));
                }
                return true;
            }
        }

        public bool HasPrivilege(string domainID, string userID, string objectID, int[] privileges, ref bool hasPrivilege, ref int err, ref string msg)
        {
            lock (Data)
            {
                return HoldsPrivileges(domainID, userID, objectID, privileges, ref hasPrivilege, ref err, ref msg);
            }
        }

        public bool HasPrivilege_intarray(string domainID, string userID, string objectID, int[] privileges, ref bool hasPrivilege, ref int err, ref string msg)
        {
            lock (Data)
            {
                return HoldsPrivileges(domainID, userID, objectID, privileges, ref hasPrivilege, ref err, ref msg);
            }
        }

        public bool HasPrivilege_privilegesarray(string domainID, string userID, string objectID, int[] privileges, ref bool hasPrivilege, ref int err, ref string msg)
        {
            lock (Data)
            {
                return HoldsPrivileges(domainID, userID, objectID, privileges, ref hasPrivilege, ref err, ref msg);
            }
        }

        #endregion

        #region Folder access (LCDF)

        /// <summary>
        /// Gives the user ("u") or group ("g") the role on the location, cabinet, drawer or folder.
        /// The same access given again is kept once; its ID comes back.
        /// </summary>
        public bool AddLCDFAccess(string domainID, string userID, string domainName, string userGroupID, string type, string roleID,
                                  string folderID, ref string newID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (type != "u" && type != "g")
                {
                    return Fail(ref err, ref msg, AccessBadInput, "Invalid access type: " + type);
                }
                DataRow m = MemberRowOf(domainID, domainName, type, userGroupID);
                if (m == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, (type == "u" ? "Unknown user: " : "Unknown group: ") + userGroupID);
                }
                if (RoleRowOf(roleID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
                }
                if (Hierarchy.FindFolder(folderID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown folder: " + folderID);
                }
                string filter = "TYPE = " + Quote(type) + " AND MEMBERID = " + Quote((string)m["ID"]) +
                                " AND ROLEID = " + Quote(roleID) + " AND FOLDERID = " + Quote(folderID);
                DataRow[] present = Select(FolderAccess, filter);
                if (present.Length > 0)
                {
                    newID = (string)present[0]["ID"];
                    return true;
                }
                newID = NewID("ACC");
                AddRow(FolderAccess, FolderAccessColumns, newID, type, m["ID"], roleID, folderID);
                return true;
            }
        }

        /// <summary>
        /// The container whose access applies to the object: a file's folder, or the location,
        /// cabinet, drawer or folder itself.
        /// </summary>
        public bool GetLCDFID(string objectID, ref string lcdfID, ref int err, ref string msg)
        {
            lock (Data)
            {
                string id = LCDFOf(objectID);
                if (id == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown object: " + objectID);
                }
                lcdfID = id;
                return true;
            }
        }

        public bool DeleteRoles_UserGroupHasInLCDF(string domainID, string userID, string domainName, string userGroupID, string type,
                                                   string folderID, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow m = MemberRowOf(domainID, domainName, type, userGroupID);
                if (m == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, (type == "g" ? "Unknown group: " : "Unknown user: ") + userGroupID);
                }
                if (Hierarchy.FindFolder(folderID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown folder: " + folderID);
                }
                DeleteRows(FolderAccess, "TYPE = " + Quote(type) + " AND MEMBERID = " + Quote((string)m["ID"]) + " AND FOLDERID = " + Quote(folderID));
                return true;
            }
        }

        public bool DeleteRole_UserGroupHasInLCDF(string domainID, string userID, string domainName, string userGroupID, string type,
                                                  string roleID, string folderID, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow m = MemberRowOf(domainID, domainName, type, userGroupID);
                if (m == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, (type == "g" ? "Unknown group: " : "Unknown user: ") + userGroupID);
                }
                string filter = "TYPE = " + Quote(type) + " AND MEMBERID = " + Quote((string)m["ID"]) +
                                " AND ROLEID = " + Quote(roleID) + " AND FOLDERID = " + Quote(folderID);
                if (DeleteRows(FolderAccess, filter) == 0)
                {
                    return Fail(ref err, ref msg, AccessNotAssigned, "No such access on the folder: " + roleID);
                }
                return true;
            }
        }

        /// <summary>
        /// The access given on the folder itself, one row per user or group and role:
        /// TYPE ("u"/"g"), ID, DOMAINID, DOMAINNAME, USERID, USERNAME, GROUPID, GROUPNAME, ROLEID,
        /// ROLENAME, FOLDERID.
        /// </summary>
        public bool GetLCDFAccessData(string domainID, string userID, string folderID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Hierarchy.FindFolder(folderID) == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown folder: " + folderID);
                }
                List<object[]> rows = new List<object[]>();
                foreach (DataRow a in Select(FolderAccess, "FOLDERID = " + Quote(folderID)))
                {
                    string type = (string)a["TYPE"];
                    DataRow m = (type == "u") ? UserRowOf("", (string)a["MEMBERID"]) : GroupRowOf("", (string)a["MEMBERID"]);
                    DataRow r = RoleRowOf((string)a["ROLEID"]);
                    if (m == null || r == null)
                    {
                        continue;
                    }
                    DataRow domain = DomainRowOf((string)m["DOMAINID"], "");
                    rows.Add(new object[] {
                        type, a["ID"], m["DOMAINID"], domain == null ? null : domain["NAME"],
                        type == "u" ? m["ID"] : null, type == "u" ? m["NAME"] : null,
                        type == "g" ? m["ID"] : null, type == "g" ? m["NAME"] : null,
                        r["ID"], r["NAME"], folderID });
                }
                recordSet = RecordSet(rows, 11);
                return true;
            }
        }

        #endregion

        #region Lookups

        // A user record: ID, NAME, FULLNAME, TITLE, DESCRIPTION, EMAIL, CANCHANGEPWD,
        // MUSTCHANGEPWD, DAYSTOEXPIRE, DISABLED, FULLUSERID ("domain name\user name").
        private const int UserRecordWidth = 11;

        private static object[] UserRecord(DataRow u)
        {
            DataRow domain = DomainRowOf((string)u["DOMAINID"], "");
            string[] columns = { "ID", "NAME", "FULLNAME", "TITLE", "DESCRIPTION", "EMAIL", "CANCHANGEPWD", "MUSTCHANGEPWD", "DAYSTOEXPIRE", "DISABLED" };
            object[] record = RowValues(u, columns, UserRecordWidth);
            record[10] = (domain == null ? "" : (string)domain["NAME"]) + "\\" + (string)u["NAME"];
            return record;
        }

        /// <summary>
        /// The domain of that name, or of that ID when no name is given.
        /// </summary>
        private static DataRow DomainRowOf(string domainID, string domainName)
        {
            DataRow[] found = (domainName != null && domainName.Length > 0)
                ? Select(Domains, "NAME = " + Quote(domainName))
                : Select(Domains, "ID = " + Quote(domainID));
            return (found.Length > 0) ? found[0] : null;
        }

        /// <summary>
        /// The user of that ID, or else the user of that name in the domain.
        /// </summary>
        private static DataRow UserRowOf(string domainID, string idOrName)
        {
            DataRow[] found = Select(Users, "ID = " + Quote(idOrName));
            if (found.Length == 0)
            {
                found = Select(Users, "DOMAINID = " + Quote(domainID) + " AND NAME = " + Quote(idOrName));
            }
            return (found.Length > 0) ? found[0] : null;
        }

        /// <summary>
        /// The group of that ID, or else the group of that name in the domain.
        /// </summary>
        private static DataRow GroupRowOf(string domainID, string idOrName)
        {
            DataRow[] found = Select(Groups, "ID = " + Quote(idOrName));
            if (found.Length == 0)
            {
                found = Select(Groups, "DOMAINID = " + Quote(domainID) + " AND NAME = " + Quote(idOrName));
            }
            return (found.Length > 0) ? found[0] : null;
        }

        /// <summary>
        /// A user ("u") or group ("g") of the domain named, or of the caller's domain.
        /// </summary>
        private static DataRow MemberRowOf(string domainID, string domainName, string type, string id)
        {
            DataRow domain = DomainRowOf(domainID, domainName);
            if (domain == null)
            {
                return null;
            }
            return (type == "g") ? GroupRowOf((string)domain["ID"], id) : UserRowOf((string)domain["ID"], id);
        }

        private static DataRow RoleRowOf(string roleID)
        {
            DataRow[] found = Select(Roles, "ID = " + Quote(roleID));
            return (found.Length > 0) ? found[0] : null;
        }

        private static DataRow PrivilegeRowOf(int privilegeID)
        {
            DataRow[] found = Select(Privileges, "ID = " + Quote(privilegeID.ToString()));
            return (found.Length > 0) ? found[0] : null;
        }

        private static bool IsAdministratorRow(DataRow u)
        {
            if (IsSet(u, "ISADMIN"))
            {
                return true;
            }
            foreach (DataRow m in Select(GroupMembers, "USERID = " + Quote((string)u["ID"])))
            {
                DataRow[] g = Select(Groups, "ID = " + Quote((string)m["GROUPID"]) + " AND NAME = " + Quote(AdministratorsGroupName));
                if (g.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private static List<DataRow> RolesOfMember(string type, string memberID)
        {
            List<DataRow> roles = new List<DataRow>();
            foreach (DataRow rm in Select(RoleMembers, "TYPE = " + Quote(type) + " AND MEMBERID = " + Quote(memberID)))
            {
                DataRow r = RoleRowOf((string)rm["ROLEID"]);
                if (r != null)
                {
                    roles.Add(r);
                }
            }
            return roles;
        }

        /// <summary>
        /// The users or groups given the role: USERID, GROUPID, DOMAINNAME, USERNAME (a group's
        /// name for a group).
        /// </summary>
        private static bool MembersOfRole(string roleID, string type, ref object recordSet, ref int err, ref string msg)
        {
            if (RoleRowOf(roleID) == null)
            {
                return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
            }
            List<object[]> rows = new List<object[]>();
            foreach (DataRow rm in Select(RoleMembers, "ROLEID = " + Quote(roleID) + " AND TYPE = " + Quote(type)))
            {
                DataRow m = (type == "u") ? UserRowOf("", (string)rm["MEMBERID"]) : GroupRowOf("", (string)rm["MEMBERID"]);
                if (m == null)
                {
                    continue;
                }
                DataRow domain = DomainRowOf((string)m["DOMAINID"], "");
                rows.Add(new object[] {
                    type == "u" ? m["ID"] : null, type == "g" ? m["ID"] : null,
                    domain == null ? null : domain["NAME"], m["NAME"] });
            }
            recordSet = RecordSet(rows, 4);
            return true;
        }

        private static bool RemoveRoleMember(string domainID, string domainName, string roleID, string type, string memberID, ref int err, ref string msg)
        {
            if (RoleRowOf(roleID) == null)
            {
                return Fail(ref err, ref msg, AccessUnknownID, "Unknown role: " + roleID);
            }
            DataRow m = MemberRowOf(domainID, domainName, type, memberID);
            if (m == null)
            {
                return Fail(ref err, ref msg, AccessUnknownID, (type == "u" ? "Unknown user: " : "Unknown group: ") + memberID);
            }
            if (DeleteRows(RoleMembers, "ROLEID = " + Quote(roleID) + " AND TYPE = " + Quote(type) + " AND MEMBERID = " + Quote((string)m["ID"])) == 0)
            {
                return Fail(ref err, ref msg, AccessNotAssigned, "The role is not assigned: " + memberID);
            }
            return true;
        }

        /// <summary>
        /// The container whose access applies to the object: a file's folder, or the location,
        /// cabinet, drawer or folder itself; null when the object is unknown.
        /// </summary>
        private static string LCDFOf(string objectID)
        {
            DataRow[] files = Select(Files, "PBASE = " + Quote(objectID));
            if (files.Length > 0)
            {
                return (string)files[0]["PDRW"];
            }
            return Hierarchy.FindFolder(objectID) != null ? objectID : null;
        }

        /// <summary>
        /// The location, cabinet, drawer or folder of the object (a file's folder) followed by its
        /// ancestors; null when the object is unknown.
        /// </summary>
        private static List<string> ContainerChainOf(string objectID)
        {
            string id = LCDFOf(objectID);
            if (id == null)
            {
                return null;
            }
            List<string> chain = new List<string>();
            while (id != null && id.Length > 0 && !chain.Contains(id))
            {
                DataRow[] f = Select(Folders, "ID = " + Quote(id));
                if (f.Length == 0)
                {
                    break;
                }
                chain.Add(id);
                id = f[0]["PARENTID"] as string;
            }
            return chain;
        }

        /// <summary>
        /// True when the user is an administrator, or holds every one of the privileges through
        /// roles given to the user or the user's groups: directly (on every object), or as access
        /// on the object's container or one of its ancestors. An empty object ID counts the direct
        /// roles only.
        /// </summary>
        private static bool HoldsPrivileges(string domainID, string userID, string objectID, int[] privileges,
                                            ref bool hasPrivilege, ref int err, ref string msg)
        {
            DataRow u = UserRowOf(domainID, userID);
            if (u == null)
            {
                return Fail(ref err, ref msg, AccessUnknownID, "Unknown user: " + userID);
            }
            List<string> chain = new List<string>();
            if (objectID != null && objectID.Length > 0)
            {
                chain = ContainerChainOf(objectID);
                if (chain == null)
                {
                    return Fail(ref err, ref msg, AccessUnknownID, "Unknown object: " + objectID);
                }
            }
            if (IsAdministratorRow(u))
            {
                hasPrivilege = true;
                return true;
            }

            // The user and the user's groups, as "type:ID".
            List<string> members = new List<string>();
            members.Add("u:" + (string)u["ID"]);
            foreach (DataRow m in Select(GroupMembers, "USERID = " + Quote((string)u["ID"])))
            {
                members.Add("g:" + (string)m["GROUPID"]);
            }

            List<string> roles = new List<string>();
            foreach (DataRow rm in Select(RoleMembers, ""))
            {
                if (members.Contains((string)rm["TYPE"] + ":" + (string)rm["MEMBERID"]))
                {
                    roles.Add((string)rm["ROLEID"]);
                }
            }
            foreach (DataRow a in Select(FolderAccess, ""))
            {
                if (chain.Contains((string)a["FOLDERID"]) && members.Contains((string)a["TYPE"] + ":" + (string)a["MEMBERID"]))
                {
                    roles.Add((string)a["ROLEID"]);
                }
            }

            List<int> held = new List<int>();
            foreach (DataRow rp in Select(RolePrivileges, ""))
            {
                if (roles.Contains((string)rp["ROLEID"]))
                {
                    held.Add(Convert.ToInt32(rp["PRIVILEGEID"]));
                }
            }
            hasPrivilege = true;
            foreach (int p in privileges)
            {
                if (!held.Contains(p))
                {
                    hasPrivilege = false;
                }
            }
            return true;
        }

        #endregion
    }
}
