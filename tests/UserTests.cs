/*
 * Tests the ECM object model against the server returned by TestServer.Connect: users, groups,
 * roles, privileges, privilege groups and folder access, plus local checks on new users. Each test
 * connects on its own and builds its objects through the private helpers. Names come from
 * TestServer.NewName with a short prefix. Every change is made through ECM and then checked by
 * loading a new collection, so each assertion reads what the server returns rather than the
 * objects already held in memory.
 */
using System;
using Xunit;

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// Users and groups, roles and privileges, and folder access, through ECM down to the server
    /// stand-in and back.
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// Domain name used for loads and role or folder assignments, and joined to user names as
        /// "LAB\name", which is the form FullUserID and IsUserAdministrator are expected to use.
        /// </summary>
        private const string Domain = "LAB";

        /// <summary>
        /// Password "secret1" has seven characters and passes local validation, while "abc" is
        /// refused in the last test. Callers read user.ID right after ecm.AddUser, so the add is
        /// expected to fill the ID into this same object.
        /// </summary>
        private static UserInfo AddUser(ECM ecm)
        {
            UserInfo user = new UserInfo(ecm) { UserName = TestServer.NewName("u"), FullName = "Test User", Password = "secret1" };
            ecm.AddUser(user);
            return user;
        }

        /// <summary>
        /// Unlike UserInfo, a group's ID is a plain string, which is why callers test it with
        /// string.IsNullOrEmpty.
        /// </summary>
        private static GroupInfo AddGroup(ECM ecm)
        {
            GroupInfo group = new GroupInfo(ecm) { Name = TestServer.NewName("g"), Description = "test group" };
            ecm.AddGroup(group);
            return group;
        }

        /// <summary>
        /// Steps must run in this order: AddPrivilegeToRole takes both IDs, so the role and the
        /// privilege must be added first. The privilege comes back through out so callers can parse
        /// its numeric ID for HasPrivilege.
        /// </summary>
        private static Role AddRoleWithPrivilege(ECM ecm, out Privilege privilege)
        {
            Role role = new Role(ecm) { Name = TestServer.NewName("r"), Description = "test role", AvailableInFolder = true };
            ecm.AddRole(role);
            privilege = new Privilege(ecm) { Name = TestServer.NewName("p"), ActionType = enumPrivilegeActionType.View, IsEnabled = true };
            ecm.AddPrivilege(privilege);
            ecm.AddPrivilegeToRole(privilege.ID, role.ID);
            return role;
        }

        /// <summary>
        /// Linear scan that matches IDs by StringValue and returns the first match, or null when
        /// the role is absent, which tests use to mean deleted or not assigned.
        /// </summary>
        private static Role FindRole(Roles roles, ECMObjectID id)
        {
            foreach (Role role in roles)
            {
                if (role.ID.StringValue == id.StringValue)
                {
                    return role;
                }
            }
            return null;
        }

        /// <summary>
        /// A new collection on each call, so a read after UpdateUser shows the server's copy and
        /// not an object loaded earlier.
        /// </summary>
        private static UserInfos LoadUsers(ECM ecm)
        {
            UserInfos users = new UserInfos(ecm);
            users.LoadFromECM(Domain);
            return users;
        }

        [Fact]
        public void AddUser_ReadBack_Update()
        {
            ECM ecm = TestServer.Connect();
            UserInfo user = AddUser(ecm);
            // An empty ID here would mean the add assigned nothing to the object.
            Assert.NotEqual("", user.ID.StringValue);

            UserInfo read = LoadUsers(ecm).FindByUserName(user.UserName);
            Assert.Equal(user.ID.StringValue, read.ID.StringValue);
            Assert.Equal("Test User", read.FullName);
            Assert.Equal(Domain + "\\" + user.UserName, read.FullUserID);

            read.Title = "Chemist";
            read.DaysToExpire = 30;
            // The update goes through the read-back object, and the test then loads again to see
            // whether Title and DaysToExpire were stored.
            ecm.UpdateUser(read);
            UserInfo updated = LoadUsers(ecm).FindByUserName(user.UserName);
            Assert.Equal("Chemist", updated.Title);
            Assert.Equal(30, updated.DaysToExpire);
        }

        [Fact]
        public void Group_Members_Update_Delete()
        {
            ECM ecm = TestServer.Connect();
            UserInfo user = AddUser(ecm);
            GroupInfo group = AddGroup(ecm);
            Assert.False(string.IsNullOrEmpty(group.ID));

            ecm.AddUserToGroup(user, group);
            Assert.NotNull(ecm.GetAllUsersInGroup(group.ID, Domain).FindByUserName(user.UserName));
            // GetGroupsForUser takes the connection's DomainID, not the "LAB" name used by the
            // other calls.
            Assert.NotNull(ecm.GetGroupsForUser(ecm.ECMConnection.DomainID, user.ID.StringValue, Domain).FindByID(group.ID));

            ecm.RemoveUserFromGroup(user, group);
            // The group held only this user, so removing that user leaves a count of zero.
            Assert.Equal(0, ecm.GetAllUsersInGroup(group.ID, Domain).Count);

            group.Description = "changed";
            ecm.UpdateGroup(group);
            GroupInfos groups = new GroupInfos(ecm);
            groups.LoadFromECM(Domain);
            Assert.Equal("changed", groups.FindByID(group.ID).Description);

            ecm.DeleteGroup(group);
            groups = new GroupInfos(ecm);
            groups.LoadFromECM(Domain);
            Assert.Null(groups.FindByID(group.ID));
        }

        [Fact]
        public void IsUserAdministrator()
        {
            ECM ecm = TestServer.Connect();
            UserInfo user = AddUser(ecm);
            // An "admin" account is expected to exist in LAB as an administrator, and a newly
            // added user is expected not to be one.
            Assert.True(ecm.IsUserAdministrator(Domain + "\\admin"));
            Assert.False(ecm.IsUserAdministrator(Domain + "\\" + user.UserName));
        }

        [Fact]
        public void Role_Privileges_Update_Delete()
        {
            ECM ecm = TestServer.Connect();
            Privilege privilege;
            Role role = AddRoleWithPrivilege(ecm, out privilege);
            Assert.NotEqual("", role.ID.StringValue);
            // The privilege ID is numeric text, parsed with int.Parse in later tests, and must not
            // remain "0" after the add.
            Assert.NotEqual("0", privilege.ID.StringValue);

            Privileges privileges = new Privileges(ecm);
            privileges.LoadFromECM(role.ID);
            Assert.Equal(1, privileges.Count);
            Assert.Equal(privilege.Name, privileges[0].Name);
            Assert.Equal(enumPrivilegeActionType.View, privileges[0].ActionType);
            // The copy is built without an ECM, so its single entry can only come from the XML
            // that SaveToXML produced.
            Privileges privilegesCopy = new Privileges();
            privilegesCopy.LoadFromXML(privileges.SaveToXML());
            Assert.Equal(1, privilegesCopy.Count);

            // Only the link between privilege and role is removed. The role then holds no
            // privileges, and the privilege itself is not deleted here.
            ecm.RemovePrivilegeFromRole(privilege.ID, role.ID);
            privileges = new Privileges(ecm);
            privileges.LoadFromECM(role.ID);
            Assert.Equal(0, privileges.Count);

            role.Description = "changed";
            ecm.UpdateRole(role);
            Roles roles = new Roles(ecm);
            roles.LoadFromECM();
            Role read = FindRole(roles, role.ID);
            Assert.Equal("changed", read.Description);
            // Only Description changed, but AvailableInFolder must still be true after UpdateRole.
            Assert.True(read.AvailableInFolder);

            ecm.DeleteRole(role.ID);
            roles = new Roles(ecm);
            roles.LoadFromECM();
            Assert.Null(FindRole(roles, role.ID));
        }

        [Fact]
        public void PrivilegeGroup_AddToRole_Delete()
        {
            ECM ecm = TestServer.Connect();
            Role role = new Role(ecm) { Name = TestServer.NewName("r") };
            ecm.AddRole(role);
            Privileges group = new Privileges(ecm);
            // One privilege for each action type. The count of 5 and group[4] below assume the
            // enum has five values.
            foreach (enumPrivilegeActionType action in Enum.GetValues(typeof(enumPrivilegeActionType)))
            {
                group.Add(new Privilege(ecm) { Name = TestServer.NewName("p"), ActionType = action });
            }
            // After the call, every privilege in the collection is expected to carry the same new
            // nonzero GroupID, and the test checks the first and the fifth.
            ecm.AddPrivilegeGroup(0, group);
            int groupID = group[0].GroupID;
            Assert.NotEqual(0, groupID);
            Assert.Equal(groupID, group[4].GroupID);

            ecm.AddPrivilegeGroupToRole(groupID, role.ID);
            Privileges held = new Privileges(ecm);
            held.LoadFromECM(role.ID);
            Assert.Equal(5, held.Count);

            // Deleting the group must also take all five of its privileges off the role.
            ecm.DeletePrivilegeGroup(groupID);
            held = new Privileges(ecm);
            held.LoadFromECM(role.ID);
            Assert.Equal(0, held.Count);
        }

        [Fact]
        public void Role_AssignedToUserAndGroup()
        {
            ECM ecm = TestServer.Connect();
            string domainID = ecm.ECMConnection.DomainID;
            UserInfo user = AddUser(ecm);
            GroupInfo group = AddGroup(ecm);
            Privilege privilege;
            Role role = AddRoleWithPrivilege(ecm, out privilege);
            // HasPrivilege takes integer IDs, so the string ID is parsed. Non-numeric text would
            // throw FormatException here.
            int[] ids = { int.Parse(privilege.ID.StringValue) };
            // With no role assigned, the user lacks the privilege even with a null object.
            Assert.False(ecm.HasPrivilege(user.ID.StringValue, null, ids));

            ecm.AddUserToRole(user.ID.StringValue, Domain, role.ID);
            ecm.AddGroupToRole(group.ID, Domain, role.ID);
            Assert.NotNull(FindRole(ecm.GetRolesAssignedToUser(user.ID.StringValue, domainID), role.ID));
            Assert.NotNull(FindRole(ecm.GetRolesAssignedToGroup(group.ID, domainID), role.ID));
            UserGroupInfos users = ecm.GetAllUsersInRole(role.ID);
            // The role has exactly one user and one group, so index 0 must be the ones just added.
            Assert.Equal(user.UserName, users[0].UserName);
            UserGroupInfos groups = ecm.GetAllGroupsInRole(role.ID);
            Assert.Equal(group.ID, groups[0].GroupID);
            // A role given directly counts on every object.
            Assert.True(ecm.HasPrivilege(user.ID.StringValue, null, ids));

            ecm.RemoveUserFromRole(user.ID.StringValue, Domain, role.ID);
            ecm.RemoveGroupFromRole(group.ID, Domain, role.ID);
            Assert.Equal(0, ecm.GetAllUsersInRole(role.ID).Count);
            Assert.Equal(0, ecm.GetAllGroupsInRole(role.ID).Count);
            // After both removals, the role's user list, its group list and the user's role list
            // are all empty.
            Assert.Equal(0, ecm.GetRolesAssignedToUser(user.ID.StringValue, domainID).Count);
        }

        [Fact]
        public void UserFolderAccess_GivesPrivilegeBelowTheFolder()
        {
            ECM ecm = TestServer.Connect();
            UserInfo user = AddUser(ecm);
            Privilege privilege;
            Role role = AddRoleWithPrivilege(ecm, out privilege);
            int[] ids = { int.Parse(privilege.ID.StringValue) };
            // location and other are separate roots (null parent), and cabinet sits under
            // location, so only cabinet lies below the folder that gets access.
            FolderInfo location = ecm.AddFolder(null, TestServer.NewName("Lab"));
            FolderInfo cabinet = ecm.AddFolder(location.ID, TestServer.NewName("Cab"));
            FolderInfo other = ecm.AddFolder(null, TestServer.NewName("Lab"));

            ecm.AddUserAccessToFolder(Domain, user.ID.StringValue, location.ID, role.ID);
            FolderAccessInfos access = new FolderAccessInfos(ecm);
            // The list is loaded as the connection's own user and must show the one entry added
            // above.
            access.LoadFromECM(ecm.ECMConnection.DomainID, ecm.ECMConnection.UserID, location.ID);
            Assert.Equal(1, access.Count);
            // ixItem returns a base type, so each entry is cast to FolderAccessInfo.
            FolderAccessInfo entry = (FolderAccessInfo)access.ixItem(0);
            Assert.Equal(enumFolderAccessInfoType.User, entry.Type);
            Assert.Equal(user.UserName, entry.UserName);
            Assert.Equal(role.Name, entry.RoleName);
            FolderAccessInfos accessCopy = new FolderAccessInfos();
            accessCopy.LoadFromXML(access.SaveToXML());
            Assert.Equal(user.UserName, ((FolderAccessInfo)accessCopy.ixItem(0)).UserName);
            // Access set on location reaches cabinet below it but not the unrelated root other.
            Assert.True(ecm.HasPrivilege(user.ID.StringValue, cabinet.ID, ids));
            Assert.False(ecm.HasPrivilege(user.ID.StringValue, other.ID, ids));
            // The enumPrivilegeType overload is checked with the role's own privileges, and
            // PrivFolderDelete is expected not to come from this role.
            Assert.True(ecm.HasPrivilege(user.ID.StringValue, cabinet.ID, role.GetPrivileges()));
            Assert.False(ecm.HasPrivilege(user.ID.StringValue, cabinet.ID, new enumPrivilegeType[] { enumPrivilegeType.PrivFolderDelete }));

            ecm.RemoveUserAccessRoleFromFolder(Domain, user.ID.StringValue, location.ID, role.ID);
            // With the role removed from location, cabinet no longer grants the privilege.
            Assert.False(ecm.HasPrivilege(user.ID.StringValue, cabinet.ID, ids));
        }

        [Fact]
        public void GroupFolderAccess_GivesPrivilegeToMembers()
        {
            ECM ecm = TestServer.Connect();
            UserInfo user = AddUser(ecm);
            GroupInfo group = AddGroup(ecm);
            // The user joins the group before the group gets folder access. Membership is the only
            // route by which this user gains the privilege.
            ecm.AddUserToGroup(user, group);
            Privilege privilege;
            Role role = AddRoleWithPrivilege(ecm, out privilege);
            int[] ids = { int.Parse(privilege.ID.StringValue) };
            FolderInfo location = ecm.AddFolder(null, TestServer.NewName("Lab"));

            ecm.AddGroupAccessToFolder(Domain, group.ID, location.ID, role.ID);
            FolderAccessInfos access = new FolderAccessInfos(ecm);
            access.LoadFromECM(ecm.ECMConnection.DomainID, ecm.ECMConnection.UserID, location.ID);
            Assert.Equal(enumFolderAccessInfoType.Group, ((FolderAccessInfo)access.ixItem(0)).Type);
            // A single entry's XML round trip, unlike the whole-collection round trip in the
            // previous test.
            FolderAccessInfo accessCopy = new FolderAccessInfo();
            accessCopy.LoadFromXML(((FolderAccessInfo)access.ixItem(0)).SaveToXML());
            Assert.Equal(enumFolderAccessInfoType.Group, accessCopy.Type);
            Assert.True(ecm.HasPrivilege(user.ID.StringValue, location.ID, ids));

            // Removes every role the group holds on the folder, so no role ID is passed.
            ecm.RemoveAllGroupAccessRolesFromFolder(Domain, group.ID, location.ID);
            Assert.False(ecm.HasPrivilege(user.ID.StringValue, location.ID, ids));
        }

        [Fact]
        public void LocalValidation_RefusesBadUserBeforeTheServer()
        {
            ECM ecm = TestServer.Connect();
            // Prefixing "1" makes the name start with a digit, which local validation refuses.
            string name = "1" + TestServer.NewName("u");
            ECMException e = Assert.Throws<ECMException>(() =>
                ecm.AddUser(new UserInfo(ecm) { UserName = name, FullName = "Bad", Password = "secret1" }));
            // ECMCode is an int, so the expected enum value is cast before comparing.
            Assert.Equal((int)ECMErrorCode.NumericFirstCharacterInUserName, e.ECMCode);

            string shortPasswordUser = TestServer.NewName("u");
            e = Assert.Throws<ECMException>(() =>
                ecm.AddUser(new UserInfo(ecm) { UserName = shortPasswordUser, FullName = "Bad", Password = "abc" }));
            Assert.Equal((int)ECMErrorCode.PasswordTooShort, e.ECMCode);

            // Neither refused name appears on the server, so each refusal happened before anything
            // was stored.
            UserInfos users = LoadUsers(ecm);
            Assert.Null(users.FindByUserName(name));
            Assert.Null(users.FindByUserName(shortPasswordUser));
        }
    }
}
