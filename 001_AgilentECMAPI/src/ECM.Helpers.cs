using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Lookup and validation helpers of ECM: path, parent folder and type of an object, the
    /// local checks of user, group and user-defined key values, and the view permissions.
    /// </summary>
    public partial class ECM : IECM, IECM_api
    {
        #region Validation limits

        // Limits of the local user and group checks.
        private const int MaxUserNameLength = 32;
        private const int MaxFullNameLength = 64;
        private const int MaxTitleLength = 64;
        private const int MaxDescriptionLength = 255;
        private const int MaxEmailLength = 254;
        private const int MinPasswordLength = 6;
        private const int MaxPasswordLength = 64;
        private const int MaxGroupNameLength = 64;
        // DaysToExpire: -1 means the password never expires, otherwise 0 up to this many days.
        private const int NoPasswordExpiry = -1;
        private const int MaxPasswordExpiresDays = 999;
        // Characters that a user or group account name may not contain.
        private const string BadAccountNameCharacters = "\"/\\[]:;|=,+*?<>";

        #endregion

        #region Lookup helpers

        /// <summary>
        /// Full path of a location, cabinet, drawer, folder or file, from its ID.
        /// </summary>
        internal void internalGetFullPathFromID(string id, ref string path)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetFullPathFromID");
            bool ok = ecm.GetFullPathFromID(m_magic, m_connection.DomainID, m_connection.UserID, id, ref path, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// ID of the folder that holds a file, taken from the file's details.
        /// </summary>
        internal void internalGetFolderID(string fileID, ref string folderID)
        {
            ECMAPILog.LogEntry();
            FileInfo fileInfo = new FileInfo(this);
            internalGetFileInfo(fileID, fileInfo);
            folderID = fileInfo.FolderID.StringValue;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Object type code of an ID: 0 location, 1 cabinet, 2 drawer, 3 folder, 4 file.
        /// </summary>
        internal void internalDetermineObjectTypeFromID(string id, ref int type)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("DetermineObjectTypeFromID");
            bool ok = ecm.DetermineObjectTypeFromID(m_magic, m_connection.DomainID, m_connection.UserID, id, ref type, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }
            ECMAPILog.LogExit();
        }

        #endregion

        #region Validation helpers

        /// <summary>
        /// Checks each user-defined key value against the system UDK of the same name: a required
        /// key needs a value, and a value must fit the key's data type and key format. For a
        /// Datetime key the key format is a date format string; for a String key it is a regular
        /// expression that the whole value must match.
        /// </summary>
        internal void internalValidateKeyValues(SystemUDKs keys, UserDefinedKeys values)
        {
            ECMAPILog.LogEntry();
            foreach (UserDefinedKey udk in values)
            {
                if ((udk.Key == null) || (udk.Key.Length == 0))
                {
                    ThrowECMError(ECMErrorCode.UDKMissingKeyName);
                }
                SystemUDK key = keys.FindByName(udk.Key);
                if (key == null)
                {
                    ThrowECMError(ECMErrorCode.UDKCantFindNamedSUDK);
                }

                string value = udk.Value;
                if ((value == null) || (value.Trim().Length == 0))
                {
                    if (key.Required)
                    {
                        ThrowECMError(ECMErrorCode.InvalidInputParm);
                    }
                    // An empty value of an optional key has nothing more to check.
                    continue;
                }

                bool hasFormat = (key.KeyFormat != null) && (key.KeyFormat.Length > 0);
                bool valid = true;
                switch (key.DataType)
                {
                    case enumSystemUDKDataType.String:
                        if (hasFormat)
                        {
                            valid = Regex.IsMatch(value, "^(?:" + key.KeyFormat + ")$");
                        }
                        break;
                    case enumSystemUDKDataType.Number:
                        double number;
                        valid = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
                        break;
                    case enumSystemUDKDataType.Boolean:
                        bool flag;
                        valid = bool.TryParse(value.Trim(), out flag);
                        break;
                    case enumSystemUDKDataType.Datetime:
                        DateTime date;
                        if (hasFormat)
                        {
                            valid = DateTime.TryParseExact(value.Trim(), key.KeyFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                        }
                        else
                        {
                            valid = DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                        }
                        break;
                }
                if (!valid)
                {
                    ThrowECMError(ECMErrorCode.InvalidInputParm);
                }
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Local checks of a user before it is added (isNew) or updated. An update may leave the
        /// password blank to keep the existing one. Disabling an administrator is refused.
        /// </summary>
        internal void internalValidateUserInfoAndThrow(UserInfo userInfo, bool isNew)
        {
            ECMAPILog.LogEntry();
            string userName = userInfo.UserName;
            if ((userName == null) || (userName.Trim().Length == 0))
            {
                ThrowECMError(ECMErrorCode.InvalidUserName);
            }
            if (userName.Length > MaxUserNameLength)
            {
                ThrowECMError(ECMErrorCode.UserNameTooLong);
            }
            if (char.IsDigit(userName[0]))
            {
                ThrowECMError(ECMErrorCode.NumericFirstCharacterInUserName);
            }
            if (userName.IndexOfAny(BadAccountNameCharacters.ToCharArray()) >= 0)
            {
                ThrowECMError(ECMErrorCode.BadCharacterInUserName);
            }

            if ((userInfo.FullName == null) || (userInfo.FullName.Trim().Length == 0))
            {
                ThrowECMError(ECMErrorCode.FullNameIsMissing);
            }
            if (userInfo.FullName.Length > MaxFullNameLength)
            {
                ThrowECMError(ECMErrorCode.FullNameTooLong);
            }
            if ((userInfo.Title != null) && (userInfo.Title.Length > MaxTitleLength))
            {
                ThrowECMError(ECMErrorCode.TitleTooLong);
            }
            if ((userInfo.Description != null) && (userInfo.Description.Length > MaxDescriptionLength))
            {
                ThrowECMError(ECMErrorCode.DescriptionTooLong);
            }
            if ((userInfo.Email != null) && (userInfo.Email.Length > MaxEmailLength))
            {
                ThrowECMError(ECMErrorCode.EmailTooLong);
            }

            int passwordLength = (userInfo.m_password == null) ? 0 : userInfo.m_password.Length;
            if (passwordLength == 0)
            {
                // A new user needs a password; an update keeps the existing one.
                if (isNew)
                {
                    ThrowECMError(ECMErrorCode.InvalidPasswordLength);
                }
            }
            else if (passwordLength < MinPasswordLength)
            {
                ThrowECMError(ECMErrorCode.PasswordTooShort);
            }
            else if (passwordLength > MaxPasswordLength)
            {
                ThrowECMError(ECMErrorCode.PasswordTooLong);
            }

            if ((userInfo.DaysToExpire < NoPasswordExpiry) || (userInfo.DaysToExpire > MaxPasswordExpiresDays))
            {
                ThrowECMError(ECMErrorCode.InvalidPasswordExiresDays);
            }

            // Only an existing account can be an administrator.
            if (!isNew && userInfo.AccountDisabled)
            {
                string fullUserID = userInfo.FullUserID;
                if ((fullUserID == null) || (fullUserID.Length == 0))
                {
                    fullUserID = m_connection.DomainName + "\\" + userName;
                }
                if (IsUserAdministrator(fullUserID))
                {
                    ThrowECMError(ECMErrorCode.CantDisableAdministrator);
                }
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Local checks of a group before it is added or updated; both take the same rules.
        /// </summary>
        internal void internalValidateGroupInfoAndThrow(GroupInfo groupInfo, bool isNew)
        {
            ECMAPILog.LogEntry();
            string name = groupInfo.Name;
            if ((name == null) ||
                (name.Trim().Length == 0) ||
                (name.IndexOfAny(BadAccountNameCharacters.ToCharArray()) >= 0))
            {
                ThrowECMError(ECMErrorCode.InvalidGroupName);
            }
            if (name.Length > MaxGroupNameLength)
            {
                ThrowECMError(ECMErrorCode.GroupNameTooLong);
            }
            if ((groupInfo.Description != null) && (groupInfo.Description.Length > MaxDescriptionLength))
            {
                ThrowECMError(ECMErrorCode.DescriptionTooLong);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Throws the ECMException of a local failure, with the code's resource text.
        /// </summary>
        private static void ThrowECMError(ECMErrorCode code)
        {
            int errorID = 0;
            string errorText = "";
            ECMResource.GetInfo(code, ref errorID, ref errorText);
            ECMException.SetErrorDefaults(ref errorID, ref errorText);
            ECMException.DoThrow(new ECMException(errorID, errorText));
        }

        #endregion

        #region Permission helpers

        /// <summary>
        /// True when the connected user may view the folder.
        /// </summary>
        private bool HasPermissionToViewFolder(ECMObjectID folderID)
        {
            ECMAPILog.LogEntry();
            bool allowed = HasPrivilege(m_connection.UserID,
                                        folderID,
                                        new enumPrivilegeType[] { enumPrivilegeType.PrivFolderView });
            ECMAPILog.LogExit();
            return allowed;
        }

        /// <summary>
        /// True when the connected user may view every one of the files.
        /// </summary>
        private bool HasPermissionToViewFiles(ECMObjectID[] fileIDs)
        {
            ECMAPILog.LogEntry();
            enumPrivilegeType[] viewPrivilege = new enumPrivilegeType[] { enumPrivilegeType.PrivFileGeneralView };
            foreach (ECMObjectID fileID in fileIDs)
            {
                if (!HasPrivilege(m_connection.UserID, fileID, viewPrivilege))
                {
                    ECMAPILog.LogExit();
                    return false;
                }
            }
            ECMAPILog.LogExit();
            return true;
        }

        #endregion
    }
}
