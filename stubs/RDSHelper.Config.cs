// Part of the server stand-in for "ECMAPIRDSHelper.RDSHelper" (see RDSHelper.cs): user, local,
// global and general configurations, litigation holds, delete locks and file associations,
// kept in the shared DataSet. Values written with encryption are stored AES-encrypted under a
// key derived from the private key the caller presents.
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;

namespace ECMAPIRDSHelper
{
    public partial class RDSHelper
    {
        internal static readonly string[] UserConfigurationColumns = { "DOMAINID", "USERID", "NAME", "VALUE", "CREATED", "MODIFIED" };
        // Local and global configurations share one layout; TYPE holds the source type code.
        internal static readonly string[] DomainConfigurationColumns = { "DOMAINID", "NAME", "VALUE", "TYPE", "ENCRYPTED" };
        internal static readonly string[] GeneralConfigurationColumns = { "DOMAINID", "USERID", "AUTOLOGOUTMINUTES", "REQUIREREASON", "SYSADMINEMAIL", "ARCHIVEADMINEMAIL", "MINPASSWORDLENGTH", "MAXLOGINATTEMPTS", "ACTIVITYLOGENABLED", "SERVERNAME", "APPLICATIONNAME", "FTCLUSTERNAME", "FTPROTOCOL" };
        internal static readonly string[] LitigationHoldColumns = { "ID", "NAME", "REASON", "INITIATOR", "CREATED" };
        internal static readonly string[] FileHoldColumns = { "FILEID", "HOLDID", "USERID", "APPLIED" };
        internal static readonly string[] DeleteLockColumns = { "FILEID", "USERID", "LOCKED" };
        internal static readonly string[] FileGroupColumns = { "ID", "NAME", "CREATED", "CREATOR" };
        internal static readonly string[] FileGroupMemberColumns = { "GROUPID", "FILEID" };

        internal static DataTable UserConfigurations { get { return Table("UserConfigurations", UserConfigurationColumns); } }
        internal static DataTable LocalConfigurations { get { return Table("LocalConfigurations", DomainConfigurationColumns); } }
        internal static DataTable GlobalConfigurations { get { return Table("GlobalConfigurations", DomainConfigurationColumns); } }
        internal static DataTable GeneralConfigurations { get { return Table("GeneralConfiguration", GeneralConfigurationColumns); } }
        internal static DataTable LitigationHolds { get { return Table("LitigationHolds", LitigationHoldColumns); } }
        internal static DataTable FileHolds { get { return Table("FileHolds", FileHoldColumns); } }
        internal static DataTable DeleteLocks { get { return Table("DeleteLocks", DeleteLockColumns); } }
        internal static DataTable FileGroups { get { return Table("FileGroups", FileGroupColumns); } }
        internal static DataTable FileGroupMembers { get { return Table("FileGroupMembers", FileGroupMemberColumns); } }

        // Salt of the key derivation for encrypted configuration values.
        private static readonly byte[] s_configSalt = Encoding.UTF8.GetBytes("RDSHelper.Configurations");

        /// <summary>
        /// Why the server refuses to delete the file: it is under a litigation hold or
        /// delete-locked; null when nothing stands in the way.
        /// </summary>
        internal static string WhyFileCantBeDeleted(string fileID)
        {
            lock (Data)
            {
                DataRow[] holds = Select(FileHolds, "FILEID = " + Quote(fileID));
                if (holds.Length > 0)
                {
                    DataRow[] hold = Select(LitigationHolds, "ID = " + Quote(Convert.ToString(holds[0]["HOLDID"])));
                    string name = hold.Length > 0 ? Convert.ToString(hold[0]["NAME"]) : Convert.ToString(holds[0]["HOLDID"]);
                    return "File " + fileID + " is under litigation hold '" + name + "'";
                }
                if (Select(DeleteLocks, "FILEID = " + Quote(fileID)).Length > 0)
                {
                    return "File " + fileID + " is delete-locked";
                }
                return null;
            }
        }

        #region User configurations

        public bool GetUserConfiguration(string domainID, string userID, string configName, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigUserKnown(userID, ref err, ref msg))
                {
                    return false;
                }
                DataRow[] rows = Select(UserConfigurations, "USERID = " + Quote(userID) + " AND NAME = " + Quote(configName));
                recordSet = RecordSet(rows, "NAME", "VALUE", "CREATED", "MODIFIED");
                return true;
            }
        }

        // The table holds one value per user and name: adding a name the user already has
        // replaces its value.
        public bool AddUserConfiguration(string domainID, string userID, string configName, string configValue, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigUserKnown(userID, ref err, ref msg))
                {
                    return false;
                }
                if (string.IsNullOrEmpty(configName))
                {
                    return Fail(ref err, ref msg, -11, "The configuration name is missing");
                }
                DataRow[] rows = Select(UserConfigurations, "USERID = " + Quote(userID) + " AND NAME = " + Quote(configName));
                if (rows.Length > 0)
                {
                    rows[0]["VALUE"] = configValue ?? "";
                    rows[0]["MODIFIED"] = Now();
                    return true;
                }
                string now = Now();
                AddRow(UserConfigurations, UserConfigurationColumns, domainID, userID, configName, configValue ?? "", now, now);
                return true;
            }
        }

        public bool DeleteUserConfiguration(string domainID, string userID, string configName, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigUserKnown(userID, ref err, ref msg))
                {
                    return false;
                }
                DataRow[] rows = Select(UserConfigurations, "USERID = " + Quote(userID) + " AND NAME = " + Quote(configName));
                if (rows.Length == 0)
                {
                    return Fail(ref err, ref msg, -11, "User " + userID + " has no configuration named '" + configName + "'");
                }
                UserConfigurations.Rows.Remove(rows[0]);
                return true;
            }
        }

        #endregion

        #region Local and global configurations

        public bool AddLocalConfiguration(string privateKey, string domainID, string configName, string configValue, int type, bool encrypt, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigAdd(LocalConfigurations, "local", privateKey, domainID, configName, configValue, type, encrypt, ref err, ref msg);
            }
        }

        public bool UpdateLocalConfiguration(string privateKey, string domainID, string configName, string configValue, int type, bool encrypt, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigUpdate(LocalConfigurations, "local", privateKey, domainID, configName, configValue, type, encrypt, ref err, ref msg);
            }
        }

        public bool DeleteLocalConfiguration(string privateKey, string domainID, string configName, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigDelete(LocalConfigurations, "local", domainID, configName, ref err, ref msg);
            }
        }

        public bool GetLocalConfiguration(string privateKey, string domainID, string configName, bool decrypt, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigGet(LocalConfigurations, privateKey, domainID, configName, decrypt, ref recordSet, ref err, ref msg);
            }
        }

        public bool GetLocalConfigurations(string privateKey, string domainID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigGetAll(LocalConfigurations, domainID, ref recordSet, ref err, ref msg);
            }
        }

        public bool AddGlobalConfiguration(string privateKey, string domainID, string configName, string configValue, int type, bool encrypt, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigAdd(GlobalConfigurations, "global", privateKey, domainID, configName, configValue, type, encrypt, ref err, ref msg);
            }
        }

        public bool UpdateGlobalConfiguration(string privateKey, string domainID, string configName, string configValue, int type, bool encrypt, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigUpdate(GlobalConfigurations, "global", privateKey, domainID, configName, configValue, type, encrypt, ref err, ref msg);
            }
        }

        public bool DeleteGlobalConfiguration(string privateKey, string domainID, string configName, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigDelete(GlobalConfigurations, "global", domainID, configName, ref err, ref msg);
            }
        }

        public bool GetGlobalConfiguration(string privateKey, string domainID, string configName, bool decrypt, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigGet(GlobalConfigurations, privateKey, domainID, configName, decrypt, ref recordSet, ref err, ref msg);
            }
        }

        public bool GetGlobalConfigurations(string privateKey, string domainID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return ConfigGetAll(GlobalConfigurations, domainID, ref recordSet, ref err, ref msg);
            }
        }

        private static bool ConfigAdd(DataTable t, string kind, string privateKey, string domainID, string configName, string configValue, int type, bool encrypt, ref int err, ref string msg)
        {
            if (!ConfigDomainKnown(domainID, ref err, ref msg))
            {
                return false;
            }
            if (string.IsNullOrEmpty(configName))
            {
                return Fail(ref err, ref msg, -58, "The configuration name is missing");
            }
            if (Select(t, "DOMAINID = " + Quote(domainID) + " AND NAME = " + Quote(configName)).Length > 0)
            {
                return Fail(ref err, ref msg, -59, "A " + kind + " configuration named '" + configName + "' already exists");
            }
            string value = encrypt ? ConfigEncrypt(privateKey, configValue ?? "") : (configValue ?? "");
            AddRow(t, DomainConfigurationColumns, domainID, configName, value, type, Flag(encrypt));
            return true;
        }

        private static bool ConfigUpdate(DataTable t, string kind, string privateKey, string domainID, string configName, string configValue, int type, bool encrypt, ref int err, ref string msg)
        {
            if (!ConfigDomainKnown(domainID, ref err, ref msg))
            {
                return false;
            }
            DataRow[] rows = Select(t, "DOMAINID = " + Quote(domainID) + " AND NAME = " + Quote(configName));
            if (rows.Length == 0)
            {
                return Fail(ref err, ref msg, -11, "There is no " + kind + " configuration named '" + configName + "'");
            }
            rows[0]["VALUE"] = encrypt ? ConfigEncrypt(privateKey, configValue ?? "") : (configValue ?? "");
            rows[0]["TYPE"] = type.ToString();
            rows[0]["ENCRYPTED"] = Flag(encrypt);
            return true;
        }

        private static bool ConfigDelete(DataTable t, string kind, string domainID, string configName, ref int err, ref string msg)
        {
            if (!ConfigDomainKnown(domainID, ref err, ref msg))
            {
                return false;
            }
            DataRow[] rows = Select(t, "DOMAINID = " + Quote(domainID) + " AND NAME = " + Quote(configName));
            if (rows.Length == 0)
            {
                return Fail(ref err, ref msg, -11, "There is no " + kind + " configuration named '" + configName + "'");
            }
            t.Rows.Remove(rows[0]);
            return true;
        }

        // One row [NAME, VALUE, TYPE], or none when the name is unknown. An encrypted value comes
        // back decrypted only when asked; otherwise as stored.
        private static bool ConfigGet(DataTable t, string privateKey, string domainID, string configName, bool decrypt, ref object recordSet, ref int err, ref string msg)
        {
            if (!ConfigDomainKnown(domainID, ref err, ref msg))
            {
                return false;
            }
            DataRow[] rows = Select(t, "DOMAINID = " + Quote(domainID) + " AND NAME = " + Quote(configName));
            List<object[]> result = new List<object[]>();
            if (rows.Length > 0)
            {
                string value = Convert.ToString(rows[0]["VALUE"]);
                if (decrypt && IsSet(rows[0], "ENCRYPTED"))
                {
                    try
                    {
                        value = ConfigDecrypt(privateKey, value);
                    }
                    catch (CryptographicException)
                    {
                        return Fail(ref err, ref msg, -37, "The value of '" + configName + "' can't be decrypted with this key");
                    }
                }
                result.Add(new object[] { rows[0]["NAME"], value, rows[0]["TYPE"] });
            }
            recordSet = RecordSet(result, 3);
            return true;
        }

        private static bool ConfigGetAll(DataTable t, string domainID, ref object recordSet, ref int err, ref string msg)
        {
            if (!ConfigDomainKnown(domainID, ref err, ref msg))
            {
                return false;
            }
            recordSet = RecordSet(Select(t, "DOMAINID = " + Quote(domainID)), "NAME", "VALUE", "TYPE");
            return true;
        }

        private static string ConfigEncrypt(string privateKey, string value)
        {
            using (Aes aes = ConfigCipher(privateKey))
            {
                aes.GenerateIV();
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(value);
                    byte[] cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] stored = new byte[aes.IV.Length + cipher.Length];
                    aes.IV.CopyTo(stored, 0);
                    cipher.CopyTo(stored, aes.IV.Length);
                    return Convert.ToBase64String(stored);
                }
            }
        }

        private static string ConfigDecrypt(string privateKey, string stored)
        {
            byte[] data = Convert.FromBase64String(stored);
            using (Aes aes = ConfigCipher(privateKey))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    byte[] plain = dec.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes ConfigCipher(string privateKey)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(privateKey ?? "", s_configSalt, 1000))
            {
                aes.Key = kdf.GetBytes(32);
            }
            return aes;
        }

        #endregion

        #region General configuration

        // One row of the 13 fields for the domain; a domain with none gets the defaults, with the
        // asking user.
        public bool GetGeneralConfiguration(string domainID, string userID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigDomainKnown(domainID, ref err, ref msg) || !ConfigUserKnown(userID, ref err, ref msg))
                {
                    return false;
                }
                DataRow[] rows = Select(GeneralConfigurations, "DOMAINID = " + Quote(domainID));
                if (rows.Length > 0)
                {
                    recordSet = RecordSet(rows, GeneralConfigurationColumns);
                    return true;
                }
                List<object[]> defaults = new List<object[]>();
                defaults.Add(new object[] { domainID, userID, "30", "0", "", "", "6", "3", "1", Environment.MachineName, "", "", "" });
                recordSet = RecordSet(defaults, GeneralConfigurationColumns.Length);
                return true;
            }
        }

        public bool UpdateGeneralConfiguration(string domainID, string userID, int autoLogoutMinutes, bool requireReason,
                                               string sysAdminEmail, string archiveAdminEmail, int minPasswordLength,
                                               int maxLoginAttempts, bool isActivityLogEnabled, string serverName,
                                               string applicationName, string ftClusterName, string ftProtocol,
                                               ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigDomainKnown(domainID, ref err, ref msg) || !ConfigUserKnown(userID, ref err, ref msg))
                {
                    return false;
                }
                DataRow[] rows = Select(GeneralConfigurations, "DOMAINID = " + Quote(domainID));
                DataRow r = rows.Length > 0 ? rows[0] : AddRow(GeneralConfigurations, new string[] { "DOMAINID" }, domainID);
                r["USERID"] = userID;
                r["AUTOLOGOUTMINUTES"] = autoLogoutMinutes.ToString();
                r["REQUIREREASON"] = Flag(requireReason);
                r["SYSADMINEMAIL"] = sysAdminEmail ?? "";
                r["ARCHIVEADMINEMAIL"] = archiveAdminEmail ?? "";
                r["MINPASSWORDLENGTH"] = minPasswordLength.ToString();
                r["MAXLOGINATTEMPTS"] = maxLoginAttempts.ToString();
                r["ACTIVITYLOGENABLED"] = Flag(isActivityLogEnabled);
                r["SERVERNAME"] = serverName ?? "";
                r["APPLICATIONNAME"] = applicationName ?? "";
                r["FTCLUSTERNAME"] = ftClusterName ?? "";
                r["FTPROTOCOL"] = ftProtocol ?? "";
                return true;
            }
        }

        #endregion

        #region Litigation holds and delete locks

        public bool GetLitigationHolds(string domainID, string userID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> rows = new List<DataRow>(LitigationHolds.Select());
                rows.Sort((a, b) => Convert.ToInt32(a["ID"]).CompareTo(Convert.ToInt32(b["ID"])));
                recordSet = RecordSet(rows, LitigationHoldColumns);
                return true;
            }
        }

        public bool GetLitigationHoldsForFile(string domainID, string userID, string fileID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigFileKnown(fileID, ref err, ref msg))
                {
                    return false;
                }
                List<DataRow> rows = new List<DataRow>();
                foreach (DataRow applied in Select(FileHolds, "FILEID = " + Quote(fileID)))
                {
                    rows.AddRange(Select(LitigationHolds, "ID = " + Quote(Convert.ToString(applied["HOLDID"]))));
                }
                recordSet = RecordSet(rows, LitigationHoldColumns);
                return true;
            }
        }

        public bool IsFileUnderHold(string domainID, string userID, string fileID, ref bool underHold, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigFileKnown(fileID, ref err, ref msg))
                {
                    return false;
                }
                underHold = Select(FileHolds, "FILEID = " + Quote(fileID)).Length > 0;
                return true;
            }
        }

        // The new hold gets the next number; its ID and creation time come back.
        public bool AddLitigationHold(string domainID, string userID, string name, string reason, string initiator,
                                      ref int holdID, ref string creationTime, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (string.IsNullOrEmpty(name))
                {
                    return Fail(ref err, ref msg, -58, "The litigation hold has no name");
                }
                if (Select(LitigationHolds, "NAME = " + Quote(name)).Length > 0)
                {
                    return Fail(ref err, ref msg, -59, "A litigation hold named '" + name + "' already exists");
                }
                int id = 1;
                foreach (DataRow r in LitigationHolds.Rows)
                {
                    id = Math.Max(id, Convert.ToInt32(r["ID"]) + 1);
                }
                string now = Now();
                AddRow(LitigationHolds, LitigationHoldColumns, id, name, reason ?? "", initiator ?? "", now);
                holdID = id;
                creationTime = now;
                return true;
            }
        }

        public bool DeleteLitigationHold(string domainID, string userID, int holdID, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow hold = ConfigHold(holdID, ref err, ref msg);
                if (hold == null)
                {
                    return false;
                }
                int applied = Select(FileHolds, "HOLDID = " + Quote(holdID.ToString())).Length;
                if (applied > 0)
                {
                    return Fail(ref err, ref msg, -11, "Litigation hold '" + hold["NAME"] + "' is applied to " + applied + " file(s) and can't be deleted");
                }
                LitigationHolds.Rows.Remove(hold);
                return true;
            }
        }

        public bool ApplyLitigationHold(string domainID, string userID, string fileID, int holdID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigFileKnown(fileID, ref err, ref msg))
                {
                    return false;
                }
                DataRow hold = ConfigHold(holdID, ref err, ref msg);
                if (hold == null)
                {
                    return false;
                }
                if (Select(FileHolds, "FILEID = " + Quote(fileID) + " AND HOLDID = " + Quote(holdID.ToString())).Length > 0)
                {
                    return Fail(ref err, ref msg, -11, "Litigation hold '" + hold["NAME"] + "' is already applied to file " + fileID);
                }
                AddRow(FileHolds, FileHoldColumns, fileID, holdID, userID, Now());
                return true;
            }
        }

        public bool RemoveLitigationHold(string domainID, string userID, string fileID, int holdID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigFileKnown(fileID, ref err, ref msg))
                {
                    return false;
                }
                DataRow hold = ConfigHold(holdID, ref err, ref msg);
                if (hold == null)
                {
                    return false;
                }
                DataRow[] rows = Select(FileHolds, "FILEID = " + Quote(fileID) + " AND HOLDID = " + Quote(holdID.ToString()));
                if (rows.Length == 0)
                {
                    return Fail(ref err, ref msg, -11, "Litigation hold '" + hold["NAME"] + "' is not applied to file " + fileID);
                }
                FileHolds.Rows.Remove(rows[0]);
                return true;
            }
        }

        public bool SetFileDeleteLock(string domainID, string userID, string fileID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigFileKnown(fileID, ref err, ref msg))
                {
                    return false;
                }
                if (Select(DeleteLocks, "FILEID = " + Quote(fileID)).Length > 0)
                {
                    return Fail(ref err, ref msg, -11, "File " + fileID + " is already delete-locked");
                }
                AddRow(DeleteLocks, DeleteLockColumns, fileID, userID, Now());
                return true;
            }
        }

        public bool RemoveFileDeleteLock(string domainID, string userID, string fileID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigFileKnown(fileID, ref err, ref msg))
                {
                    return false;
                }
                DataRow[] rows = Select(DeleteLocks, "FILEID = " + Quote(fileID));
                if (rows.Length == 0)
                {
                    return Fail(ref err, ref msg, -11, "File " + fileID + " is not delete-locked");
                }
                DeleteLocks.Rows.Remove(rows[0]);
                return true;
            }
        }

        public bool IsFileDeleteLocked(string domainID, string userID, string fileID, ref bool locked, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigFileKnown(fileID, ref err, ref msg))
                {
                    return false;
                }
                locked = Select(DeleteLocks, "FILEID = " + Quote(fileID)).Length > 0;
                return true;
            }
        }

        #endregion

        #region File associations

        // An empty group ID makes a new group; the group's ID comes back in it.
        public bool AssociateFiles(string domainID, string userID, string[] fileIDs, ref string groupID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (fileIDs == null || fileIDs.Length == 0)
                {
                    return Fail(ref err, ref msg, -11, "No files to associate");
                }
                foreach (string fileID in fileIDs)
                {
                    if (!ConfigFileKnown(fileID, ref err, ref msg))
                    {
                        return false;
                    }
                }
                string gid = groupID ?? "";
                if (gid.Length > 0)
                {
                    if (Select(FileGroups, "ID = " + Quote(gid)).Length == 0)
                    {
                        return Fail(ref err, ref msg, -2, "There is no file group " + gid);
                    }
                    foreach (string fileID in fileIDs)
                    {
                        if (Select(FileGroupMembers, "GROUPID = " + Quote(gid) + " AND FILEID = " + Quote(fileID)).Length > 0)
                        {
                            return Fail(ref err, ref msg, -25, "File " + fileID + " is already in file group " + gid);
                        }
                    }
                }
                if (new HashSet<string>(fileIDs).Count != fileIDs.Length)
                {
                    return Fail(ref err, ref msg, -25, "A file is listed more than once");
                }
                if (gid.Length == 0)
                {
                    gid = NewID("G");
                    AddRow(FileGroups, FileGroupColumns, gid, gid, Now(), userID);
                }
                foreach (string fileID in fileIDs)
                {
                    AddRow(FileGroupMembers, FileGroupMemberColumns, gid, fileID);
                }
                groupID = gid;
                return true;
            }
        }

        // A group whose last files are taken out is removed.
        public bool BreakFileAssociation(string domainID, string userID, string[] fileIDs, string groupID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Select(FileGroups, "ID = " + Quote(groupID)).Length == 0)
                {
                    return Fail(ref err, ref msg, -2, "There is no file group " + groupID);
                }
                List<DataRow> members = new List<DataRow>();
                foreach (string fileID in fileIDs ?? new string[0])
                {
                    DataRow[] rows = Select(FileGroupMembers, "GROUPID = " + Quote(groupID) + " AND FILEID = " + Quote(fileID));
                    if (rows.Length == 0)
                    {
                        return Fail(ref err, ref msg, -11, "File " + fileID + " is not in file group " + groupID);
                    }
                    members.Add(rows[0]);
                }
                DeleteRows(members);
                if (Select(FileGroupMembers, "GROUPID = " + Quote(groupID)).Length == 0)
                {
                    FileGroups.Rows.Remove(Select(FileGroups, "ID = " + Quote(groupID))[0]);
                }
                return true;
            }
        }

        public bool DeleteFileAssociationGroup(string domainID, string userID, string groupID, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow[] groups = Select(FileGroups, "ID = " + Quote(groupID));
                if (groups.Length == 0)
                {
                    return Fail(ref err, ref msg, -2, "There is no file group " + groupID);
                }
                DeleteRows(FileGroupMembers, "GROUPID = " + Quote(groupID));
                FileGroups.Rows.Remove(groups[0]);
                return true;
            }
        }

        public bool DoesFileGroupExist(string domainID, string userID, string groupID, ref bool exists, ref int err, ref string msg)
        {
            lock (Data)
            {
                exists = Select(FileGroups, "ID = " + Quote(groupID)).Length > 0;
                return true;
            }
        }

        // <FileGroups><FileGroup><GroupID/><GroupName/><FileInfo><FileID/><FileName/></FileInfo>...
        // </FileGroup>...</FileGroups> for the groups the file is in; "" when it is in none.
        public bool GetFileAssociationsAsXML(string domainID, string userID, string fileID, ref string xml, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConfigFileKnown(fileID, ref err, ref msg))
                {
                    return false;
                }
                DataRow[] memberships = Select(FileGroupMembers, "FILEID = " + Quote(fileID));
                if (memberships.Length == 0)
                {
                    xml = "";
                    return true;
                }
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                System.Xml.XmlElement root = doc.CreateElement("FileGroups");
                doc.AppendChild(root);
                foreach (DataRow membership in memberships)
                {
                    string gid = Convert.ToString(membership["GROUPID"]);
                    DataRow[] group = Select(FileGroups, "ID = " + Quote(gid));
                    System.Xml.XmlElement eGroup = doc.CreateElement("FileGroup");
                    root.AppendChild(eGroup);
                    AddXmlElement(eGroup, "GroupID", gid);
                    AddXmlElement(eGroup, "GroupName", group.Length > 0 ? Convert.ToString(group[0]["NAME"]) : "");
                    foreach (DataRow member in Select(FileGroupMembers, "GROUPID = " + Quote(gid)))
                    {
                        string memberID = Convert.ToString(member["FILEID"]);
                        DataRow file = FileStore.Latest(memberID);
                        if (file == null)
                        {
                            continue;
                        }
                        string display = Convert.ToString(file["DISPLAYNAME"]);
                        System.Xml.XmlElement eFile = doc.CreateElement("FileInfo");
                        eGroup.AppendChild(eFile);
                        AddXmlElement(eFile, "FileID", memberID);
                        AddXmlElement(eFile, "FileName", display.Length > 0 ? display : Convert.ToString(file["NAME"]));
                    }
                }
                xml = doc.OuterXml;
                return true;
            }
        }

        #endregion

        #region Checks

        private static bool ConfigDomainKnown(string domainID, ref int err, ref string msg)
        {
            if (DomainRowOf(domainID, "") == null)
            {
                return Fail(ref err, ref msg, -2, "Unknown domain ID '" + domainID + "'");
            }
            return true;
        }

        private static bool ConfigUserKnown(string userID, ref int err, ref string msg)
        {
            if (UserRow(userID) == null)
            {
                return Fail(ref err, ref msg, -2, "Unknown user ID '" + userID + "'");
            }
            return true;
        }

        private static bool ConfigFileKnown(string fileID, ref int err, ref string msg)
        {
            if (FileStore.Revisions(fileID).Length == 0)
            {
                return Fail(ref err, ref msg, -35, "Unknown file ID '" + fileID + "'");
            }
            return true;
        }

        private static DataRow ConfigHold(int holdID, ref int err, ref string msg)
        {
            DataRow[] rows = Select(LitigationHolds, "ID = " + Quote(holdID.ToString()));
            if (rows.Length == 0)
            {
                Fail(ref err, ref msg, -2, "Unknown litigation hold ID " + holdID);
                return null;
            }
            return rows[0];
        }

        #endregion
    }
}
