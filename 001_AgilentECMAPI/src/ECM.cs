/*
 * Wraps user, role, privilege, account and file-queue operations as methods that forward each
 * request to a remote interface and turn any failure into an exception. Most methods follow the
 * same sequence. They log entry and get an interface from GetValidatedECMInterfaceForMethod under
 * a method name. They call it with the shared m_magic value and the current connection's domain
 * and user IDs. If the call reports failure, they fill in default error details with
 * SetErrorDefaults and raise an ECMException through DoThrow; otherwise they log exit. The
 * ix-prefixed members take interface types, cast them to the concrete classes and delegate to the
 * matching method. Collections such as Roles or GroupInfos are created empty here and passed to
 * the remote call to be filled.
 */
using System;

namespace Agilent.ECMAPI
{
    public partial class ECM : IECM, IECM_api
    {
        /* Public Methods */

        public UserConfiguration GetUserConfiguration(string userID, string configName)
        {
            // Fetches a named configuration for a user, taking domain and user from the
            // ECMConnection property rather than m_connection. With no connection, an empty domain
            // ID and the given userID are sent as they are. An empty userID is replaced with the
            // connection's user, so passing "" asks for the current user's configuration.
            string domainID = "";
            // ECMConnection is read once into a local, so the null check and the two reads below
            // all use the same object.
            ECMConnection conn = ECMConnection;
            if (conn != null)
            {
                domainID = conn.DomainID;
                if (userID.Length == 0)
                    userID = conn.UserID;
            }

            // Unlike most methods here, this one writes no entry or exit log and treats only a
            // false return as failure.
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetUserConfiguration");
            int errorID = 0;
            string errorText = "";
            // The configuration object is filled by the remote call and is returned whenever ok is
            // true, even if nothing was written into it.
            UserConfiguration userConfiguration = new UserConfiguration();
            bool ok = ecm.GetUserConfiguration(m_magic, domainID, userID, configName, userConfiguration, ref errorID, ref errorText);
            if (!ok)
            {
                // Fills in error details the failed call left unset before they go into the
                // exception; most failure branches in this class end with these same two steps.
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            return userConfiguration;
        }

        /// <summary>
        /// Asks a locally created BelvaRexLoginWrapper whether the session described by loginXML
        /// has timed out; no remote interface or connection is read. Any exception raised inside
        /// the try block, including the one raised for an invalid wrapper, is caught and replaced
        /// by a new ECMException carrying ID -1 and the caught message.
        /// </summary>
        public bool HasUserTimedOut(string loginXML)
        {
            bool res = false;
            ECMAPILog.LogEntry();

            bool errorOccurred = false;
            int errorID = 0;
            string errorText = "";
            try
            {
                BelvaRexLoginWrapper wrapper = new BelvaRexLoginWrapper();
                wrapper = new BelvaRexLoginWrapper();
                // IsValid is checked before the wrapper is used; when it reports false, the
                // CantCreateBelvaRexLogin resource text is looked up and raised, and the catch
                // below then handles it.
                if (wrapper == null || wrapper.IsValid() == false)
                {
                    ECMResource.GetInfo(ECMErrorCode.CantCreateBelvaRexLogin, ref errorID, ref errorText);
                    ECMException.DoThrow(new ECMException(errorID, errorText));
                }

                res = wrapper.HasUserTimedOut(loginXML);
            }
            catch (Exception excpt)
            {
                // This overwrites the specific code from the resource lookup, so the error ID is
                // -1 whichever way the try block failed.
                errorID = -1;
                errorText = excpt.Message;
                errorOccurred = true;
            }

            // The exception is raised outside the catch so the same handler cannot intercept it;
            // LogExit runs only when no error occurred.
            if (errorOccurred)
                ECMException.DoThrow(new ECMException(errorID, errorText));

            ECMAPILog.LogExit();
            return res;
        }
        /// <summary>
        /// Checks with the server whether a login ID is still active, using a freshly initialised
        /// interface for the connection's ServerURL rather than the validated interface the other
        /// methods use. It returns false without contacting anything when there is no connection or
        /// its ServerURL is empty. A false result can therefore mean either inactive or not
        /// checkable.
        /// </summary>
        public bool IsLoginIDActive(string loginID)
        {
            ECMAPILog.LogEntry();

            bool isActive = false;

            bool errorOccurred = false;
            int errorID = 0;
            string errorText = "";

            if (m_connection == null)
            {
                ECMAPILog.LogExit();
                return false;
            }

            string serverName = m_connection.ServerURL;
            if (serverName.Length == 0)
            {
                ECMAPILog.LogExit();
                return false;
            }

            try
            {
                // CreateECMInterfaceForMethodAndInit reports setup problems through errorID and
                // errorText; a null interface or any nonzero errorID counts as failure.
                IECMInterface ecm = CreateECMInterfaceForMethodAndInit("IsLoginIDActive", serverName, ref errorID, ref errorText);
                if (ecm == null || errorID != 0)
                {
                    errorOccurred = true;
                    // When setup failed without giving a code or text,
                    // FailedToInitAPIWithServerURL supplies them. For example, a null interface
                    // with errorID 0 and empty text ends up with that code and its resource
                    // string.
                    if (errorID == 0)
                        errorID = (int)ECMErrorCode.FailedToInitAPIWithServerURL;
                    if (errorText.Length == 0)
                        errorText = ECMResource.GetString(ECMErrorCode.FailedToInitAPIWithServerURL);
                }
                else
                {
                    // isActive is only used when ok is true; on failure it is replaced by an
                    // exception.
                    bool ok = ecm.IsLoginIDActive(m_magic, loginID, out isActive, ref errorID, ref errorText);
                    if (!ok)
                    {
                        errorOccurred = true;
                        ECMException.SetErrorDefaults(ref errorID, ref errorText);
                    }
                }
            }
            catch (Exception excpt)
            {
                // Unexpected exceptions map to the GeneralException code with the original
                // message, whereas HasUserTimedOut uses -1.
                errorID = (int)ECMErrorCode.GeneralException;
                errorText = excpt.Message;
                errorOccurred = true;
            }

            // Errors are collected in the flag and raised once after the try block, so the catch
            // above never handles the ECMException built here.
            if (errorOccurred)
                ECMException.DoThrow(new ECMException(errorID, errorText));

            ECMAPILog.LogExit();
            return isActive;
        }
        /// <summary>
        /// Sends an email through the server on behalf of the current connection's user. A null or
        /// empty recipient is rejected with InvalidInputParm before any interface is obtained.
        /// Subject and body are passed on without checks.
        /// </summary>
        public void SendBelvaRexEmail(string toEmail, string subject, string body)
        {
            ECMAPILog.LogEntry();

            int errorID = 0;
            string errorText = "";
            if (toEmail == null || toEmail.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            IECMInterface ecm = GetValidatedECMInterfaceForMethod("SendBelvaRexEmail");
            // The connection's domain and user identify the sender; toEmail, subject and body
            // follow unchanged.
            bool ok = ecm.SendBelvaRexEmail(m_magic, m_connection.DomainID, m_connection.UserID, toEmail, subject, body, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }
        /// <summary>
        /// Opens an electronic signature dialog for a file through the ECMUtilityWrapper from
        /// GetECMUtility instead of the remote interface, so m_magic is not sent. The three outputs
        /// are set to empty strings first because C# requires a value before they can be passed by
        /// ref. On success they hold whatever the dialog returned.
        /// </summary>
        public void ShowESigDialog(ECMObjectID fileID, out string userID, out string location, out string reason)
        {
            ECMAPILog.LogEntry();
            userID = "";
            location = "";
            reason = "";
            // The file ID is passed in its string form.
            string sFileID = fileID.StringValue;
            ECMUtilityWrapper wrapper = GetECMUtility();
            int errorID = 0;
            string errorText = "";
            // The wrapper reports failure the same way the remote interface does: a bool result
            // plus a ref error ID and text.
            bool ok = wrapper.ShowESigDialog(m_connection.DomainID, m_connection.UserID, sFileID,
                                             ref userID, ref location, ref reason, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }
        /// <summary>
        /// Updates the count of a system error log entry identified by errorID and errorTime; this
        /// call sends m_privateKey along with m_magic.
        /// </summary>
        public void UpdateSystemErrorLogEntry(int errorID, string errorTime, int errorCount)
        {
            ECMAPILog.LogEntry();
            // commErrorID and commErrorText carry this call's own result, kept apart from the
            // errorID parameter that names the log entry being updated.
            int commErrorID = 0;
            string commErrorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("UpdateSystemErrorLogEntry");
            bool ok = ecm.UpdateSystemErrorLogEntry(m_magic, m_privateKey, errorID, errorTime, errorCount,
                                                    ref commErrorID, ref commErrorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref commErrorID, ref commErrorText);
                ECMException.DoThrow(new ECMException(commErrorID, commErrorText));
            }

            ECMAPILog.LogExit();
        }
        /// <summary>
        /// Checks a user's credentials against the server and reports account state through the out
        /// parameters. Every output gets a default first, and the remote call then assigns them
        /// through its own out parameters. A failed call raises an exception instead of returning
        /// those values.
        /// </summary>
        public void ValidateUser(string domainName, string userName, string password, string NTDomainName,
                                        out bool userMustChangePwd, out string userLastPwdChangeDate, out int userPwdExpirationDays,
                                        out int badLoginAttempts, out bool isDisabled, out string fullName)
        {
            userMustChangePwd = false;
            userLastPwdChangeDate = "";
            userPwdExpirationDays = 0;
            badLoginAttempts = 0;
            isDisabled = false;
            fullName = "";
            ECMAPILog.LogEntry();
            // m_connection is not read by this method; only m_magic and the supplied names and
            // password go to the server.
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("ValidateUser");
            int errorID = 0;
            string errorText = "";
            bool ok = ecm.ValidateUser(m_magic, domainName, userName, password, NTDomainName,
                                            out userMustChangePwd, out userLastPwdChangeDate, out userPwdExpirationDays,
                                            out badLoginAttempts, out isDisabled, out fullName, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Casts folderID to ECMObjectID and delegates; an object of any other IECMObjectID type
        /// fails the cast with InvalidCastException.
        /// </summary>
        public bool ixDoesFileCheckSumMatch(string localPath, string fileName, IECMObjectID folderID, out bool isNewFile)
        {
            return DoesFileCheckSumMatch(localPath, fileName, (ECMObjectID)folderID, out isNewFile);
        }
        /// <summary>
        /// Asks the server whether the checksum of the local file at localPath matches the stored
        /// file fileName in folderID, and returns that answer. isNewFile comes back from the same
        /// call. Failure is judged by ok alone here, while the role and privilege methods below
        /// also treat a nonzero errorID as failure.
        /// </summary>
        public bool DoesFileCheckSumMatch(string localPath, string fileName, ECMObjectID folderID, out bool isNewFile)
        {
            isNewFile = false;
            ECMAPILog.LogEntry();
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("DoesFileCheckSumMatch");
            int errorID = 0;
            string errorText = "";
            bool checkSumsMatch = false;
            // checkSumsMatch starts false and is replaced by the server's answer.
            bool ok = ecm.DoesFileCheckSumMatch(m_magic, m_connection.DomainID, m_connection.UserID, localPath, fileName, folderID, out checkSumsMatch, out isNewFile, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
            return checkSumsMatch;
        }

        /// <summary>
        /// Casts to Role and delegates, so the ID that AddRole writes back lands on the same object
        /// the caller passed.
        /// </summary>
        public void ixAddRole(IRole role)
        {
            AddRole((Role)role);
        }
        /// <summary>
        /// Creates a role on the server from the Role's fields and writes the new ID into role.ID.
        /// A name that is empty or only whitespace is rejected with NameIsMissing before any remote
        /// call; for example, "  " trims to length 0.
        /// </summary>
        public void AddRole(Role role)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            if (role.Name.Trim().Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.NameIsMissing, ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddRole");
            // An empty folder ID is sent on all role calls in this class.
            string folderID = "";
            string roleName = role.Name;
            string roleDesc = role.Description;
            bool availableInFolder = role.AvailableInFolder;
            bool isInstrumentRole = role.IsInstrumentRole;
            bool isProjectRole = role.IsProjectRole;
            string newRoleID = "";
            // newRoleID receives the identifier the server assigns, and it is copied into the role
            // below.
            bool ok = ecm.AddRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, roleName, roleDesc, availableInFolder, isInstrumentRole, isProjectRole, out newRoleID, ref errorID, ref errorText);
            // From here on, success needs both ok true and errorID 0; a call that returns true but
            // sets an error code is still raised.
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            // The new ID is stored only after the checks pass, so a failed add leaves role.ID as
            // it was.
            role.ID.StringValue = newRoleID;

            ECMAPILog.LogExit();
        }
        public void ixDeleteRole(IECMObjectID roleID)
        {
            DeleteRole((ECMObjectID)roleID);
        }
        /// <summary>
        /// Deletes a role by its ID. The role name argument is sent empty, and only the ID string
        /// is filled in.
        /// </summary>
        public void DeleteRole(ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("DeleteRole");
            string folderID = "";
            string sRoleID = roleID.StringValue;
            string roleName = "";
            bool ok = ecm.DeleteRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, sRoleID, roleName, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }
        public void ixUpdateRole(IRole role)
        {
            UpdateRole((Role)role);
        }
        /// <summary>
        /// Sends the role's existing ID string together with all five editable fields, changed or
        /// not, in one update call.
        /// </summary>
        public void UpdateRole(Role role)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("UpdateRole");
            string folderID = "";
            string roleID = role.ID.StringValue;
            string roleName = role.Name;
            string desc = role.Description;
            bool avail = role.AvailableInFolder;
            bool instr = role.IsInstrumentRole;
            bool proj = role.IsProjectRole;
            bool ok = ecm.UpdateRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, roleID,
                                     roleName, desc, avail, instr, proj, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }
        public void ixAddPrivilege(IPrivilege privilege)
        {
            AddPrivilege((Privilege)privilege);
        }
        /// <summary>
        /// Adds one privilege object as it is; no field is checked locally, and any group ID it
        /// carries is passed through.
        /// </summary>
        public void AddPrivilege(Privilege privilege)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddPrivilege");
            string folderID = "";
            bool ok = ecm.AddPrivilege(m_magic, m_connection.DomainID, m_connection.UserID, folderID, privilege, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }
        public void ixAddPrivilegeGroup(int groupID, IPrivileges privileges)
        {
            AddPrivilegeGroup(groupID, (Privileges)privileges);
        }

        /// <summary>
        /// Adds a set of exactly five privileges, one for each action type View, Edit, Delete, Add
        /// and Run, under a shared group ID. Input is checked in three stages before anything is
        /// sent: the count, duplicates of an action type, and then that all five types are present.
        /// </summary>
        public void AddPrivilegeGroup(int groupID, Privileges privileges)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            // The count is checked first, so four or six privileges fail here with
            // InvalidInputParm.
            if (privileges.Count != 5)
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            // Each flag records whether an action type has been seen, and a second occurrence
            // clears inputOK. For example, View, Edit, Edit, Add, Run sets haveEdit on the second
            // privilege, fails on the third and ends the loop.
            bool inputOK = true;
            bool haveView = false;
            bool haveEdit = false;
            bool haveDelete = false;
            bool haveAdd = false;
            bool haveRun = false;
            foreach (Privilege privilege in privileges)
            {
                // An action type outside these five matches no case and sets no flag, so it passes
                // this loop but fails the completeness check below.
                switch (privilege.ActionType)
                {
                    case enumPrivilegeActionType.View:
                        if (haveView)
                            inputOK = false;
                        else
                            haveView = true;
                        break;
                    case enumPrivilegeActionType.Edit:
                        if (haveEdit)
                            inputOK = false;
                        else
                            haveEdit = true;
                        break;
                    case enumPrivilegeActionType.Delete:
                        if (haveDelete)
                            inputOK = false;
                        else
                            haveDelete = true;
                        break;
                    case enumPrivilegeActionType.Add:
                        if (haveAdd)
                            inputOK = false;
                        else
                            haveAdd = true;
                        break;
                    case enumPrivilegeActionType.Run:
                        if (haveRun)
                            inputOK = false;
                        else
                            haveRun = true;
                        break;
                }

                if (inputOK == false)
                    break;
            }

            if (inputOK == false)
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            // Five distinct entries can still miss a required type when one of them has some other
            // action type; this check catches that case.
            if (haveView == false || haveEdit == false || haveDelete == false || haveAdd == false || haveRun == false)
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            // The interface is validated under the AddPrivilege name because each privilege is
            // sent through the single-privilege AddPrivilege call.
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddPrivilege");
            string folderID = "";
            bool atFirst = true;
            bool ok;
            foreach (Privilege privilege in privileges)
            {
                // Each privilege is stamped with the current groupID before it is sent,
                // overwriting whatever group it held.
                privilege.GroupID = groupID;
                ok = ecm.AddPrivilege(m_magic, m_connection.DomainID, m_connection.UserID, folderID, privilege, ref errorID, ref errorText);
                if (!ok || errorID != 0)
                {
                    ECMException.SetErrorDefaults(ref errorID, ref errorText);
                    ECMException.DoThrow(new ECMException(errorID, errorText));
                }

                // After the first successful add, groupID is read back from that privilege. If the
                // server call changed its GroupID, the remaining four are sent with the changed
                // value. Privileges already added are not removed by this method when a later call
                // fails.
                if (atFirst)
                {
                    groupID = privilege.GroupID;
                    atFirst = false;
                }
            }

            ECMAPILog.LogExit();
        }

        public void ixDeletePrivilege(IPrivilegeID privilegeID)
        {
            DeletePrivilege((PrivilegeID)privilegeID);
        }

        /// <summary>
        /// Removes one privilege by its PrivilegeID object, which is passed to the server without
        /// conversion to a string.
        /// </summary>
        public void DeletePrivilege(PrivilegeID privilegeID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("DeletePrivilege");
            string folderID = "";
            bool ok = ecm.DeletePrivilege(m_magic, m_connection.DomainID, m_connection.UserID, folderID, privilegeID, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixDeletePrivilegeGroup(int groupID)
        {
            DeletePrivilegeGroup(groupID);
        }
        /// <summary>
        /// Removes a whole privilege group by its integer ID in one server call.
        /// </summary>
        public void DeletePrivilegeGroup(int groupID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("DeletePrivilegeGroup");
            string folderID = "";
            bool ok = ecm.DeletePrivilegeGroup(m_magic, m_connection.DomainID, m_connection.UserID, folderID, groupID, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixUpdatePrivilege(IPrivilege privilege)
        {
            UpdatePrivilege((Privilege)privilege);
        }
        /// <summary>
        /// Sends the privilege object to the server to replace the stored values; as with
        /// AddPrivilege, nothing is checked locally.
        /// </summary>
        public void UpdatePrivilege(Privilege privilege)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";

            IECMInterface ecm = GetValidatedECMInterfaceForMethod("UpdatePrivilege");
            string folderID = "";
            bool ok = ecm.UpdatePrivilege(m_magic, m_connection.DomainID, m_connection.UserID, folderID, privilege, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixAddPrivilegeToRole(IPrivilegeID privilegeID, IECMObjectID roleID)
        {
            AddPrivilegeToRole((PrivilegeID)privilegeID, (ECMObjectID)roleID);
        }
        /// <summary>
        /// Links a privilege to a role; the role ID is sent as a string, while the privilege ID
        /// object is passed as it is.
        /// </summary>
        public void AddPrivilegeToRole(PrivilegeID privilegeID, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddPrivilegeToRole");
            string folderID = "";
            string sRoleID = roleID.StringValue;
            bool ok = ecm.AddPrivilegeToRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, sRoleID, privilegeID, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixRemovePrivilegeFromRole(IPrivilegeID privilegeID, IECMObjectID roleID)
        {
            RemovePrivilegeFromRole((PrivilegeID)privilegeID, (ECMObjectID)roleID);
        }

        /// <summary>
        /// Unlinks a privilege from a role, using the same argument layout as AddPrivilegeToRole.
        /// </summary>
        public void RemovePrivilegeFromRole(PrivilegeID privilegeID, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("RemovePrivilegeFromRole");
            string folderID = "";
            string sRoleID = roleID.StringValue;
            bool ok = ecm.RemovePrivilegeFromRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, sRoleID, privilegeID, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixAddUserToRole(string userID, string domainName, IECMObjectID roleID)
        {
            AddUserToRole(userID, domainName, (ECMObjectID)roleID);
        }
        /// <summary>
        /// Adds a single user to a role through the shared AddUserGroupToRole call, with userID in
        /// the user slot and an empty group slot; AddGroupToRole uses the same call with the slots
        /// reversed. No input is checked here, unlike AddGroupToRole.
        /// </summary>
        public void AddUserToRole(string userID, string domainName, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();

            // CMiscUtil.UpperCaseDomainNameAsNeeded takes domainName by ref, so the server
            // receives whatever value it leaves there.
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddUserGroupToRole");
            string folderID = "";
            string sRoleID = roleID.StringValue;
            bool ok = ecm.AddUserGroupToRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, sRoleID, userID, "", domainName, "", ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }
        public void ixAddGroupToRole(string groupID, string domainName, IECMObjectID roleID)
        {
            AddGroupToRole(groupID, domainName, (ECMObjectID)roleID);
        }
        /// <summary>
        /// Adds a group to a role after requiring a non-empty groupID, domainName and role ID
        /// string. A null or empty value in any of them raises InvalidInputParm before the domain
        /// name is normalised or an interface is obtained.
        /// </summary>
        public void AddGroupToRole(string groupID, string domainName, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();

            int errorID = 0;
            string errorText = "";
            // In each pair the null test comes before the Length read, so short-circuit evaluation
            // never dereferences a null value.
            if (groupID == null || groupID.Length == 0 ||
                domainName == null || domainName.Length == 0 ||
                roleID == null || roleID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddUserGroupToRole");
            string folderID = "";
            string sRoleID = roleID.StringValue;
            // The empty string before groupID fills the user slot, and the last argument is sent
            // empty, as in AddUserToRole.
            bool ok = ecm.AddUserGroupToRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, sRoleID, "", groupID, domainName, "", ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixRemoveUserFromRole(string userID, string domainName, IECMObjectID roleID)
        {
            RemoveUserFromRole(userID, domainName, (ECMObjectID)roleID);
        }
        /// <summary>
        /// Removes a user from a role; the domain name is normalised first, as in AddUserToRole.
        /// </summary>
        public void RemoveUserFromRole(string userID, string domainName, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();

            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("RemoveUserFromRole");
            string folderID = "";
            string sRoleID = roleID.StringValue;
            // Removal has separate user and group calls, so only userID and domainName are sent
            // here, with no empty slot.
            bool ok = ecm.RemoveUserFromRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, sRoleID, userID, domainName, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixRemoveGroupFromRole(string groupID, string domainName, IECMObjectID roleID)
        {
            RemoveGroupFromRole(groupID, domainName, (ECMObjectID)roleID);
        }
        /// <summary>
        /// Removes a group from a role through its own server call rather than the shared
        /// user-or-group form used for adding.
        /// </summary>
        public void RemoveGroupFromRole(string groupID, string domainName, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();

            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("RemoveGroupFromRole");
            string folderID = "";
            string sRoleID = roleID.StringValue;
            bool ok = ecm.RemoveGroupFromRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, sRoleID, groupID, domainName, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public IRoles ixGetRolesAssignedToUser(string userID, string domainID)
        {
            return GetRolesAssignedToUser(userID, domainID);
        }
        /// <summary>
        /// Returns the roles assigned to a user, in a Roles collection created with this instance
        /// and filled by the server call. The server call takes the target domainID before userID,
        /// the reverse of this method's parameter order.
        /// </summary>
        public Roles GetRolesAssignedToUser(string userID, string domainID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetRolesAssignedToUser");
            Roles roles = new Roles(this);
            bool ok = ecm.GetRolesAssignedToUser(m_magic, m_connection.DomainID, m_connection.UserID, domainID, userID, roles, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
            return roles;
        }

        public IRoles ixGetRolesAssignedToGroup(string groupID, string domainID)
        {
            return GetRolesAssignedToGroup(groupID, domainID);
        }
        /// <summary>
        /// Works like GetRolesAssignedToUser but for a group; a successful call that adds no roles
        /// returns an empty collection.
        /// </summary>
        public Roles GetRolesAssignedToGroup(string groupID, string domainID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetRolesAssignedToGroup");
            Roles roles = new Roles(this);
            bool ok = ecm.GetRolesAssignedToGroup(m_magic, m_connection.DomainID, m_connection.UserID, domainID, groupID, roles, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
            return roles;
        }

        public IUserGroupInfos ixGetAllUsersInRole(IECMObjectID roleID)
        {
            return GetAllUsersInRole((ECMObjectID)roleID);
        }
        /// <summary>
        /// Lists the users in a role, collected into a new UserGroupInfos that the server call
        /// fills.
        /// </summary>
        public UserGroupInfos GetAllUsersInRole(ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetAllUsersInRole");
            string sRoleID = roleID.StringValue;
            UserGroupInfos userInfos = new UserGroupInfos();
            bool ok = ecm.GetAllUsersInRole(m_magic, m_connection.DomainID, m_connection.UserID, sRoleID, userInfos, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
            return userInfos;
        }

        public IUserGroupInfos ixGetAllGroupsInRole(IECMObjectID roleID)
        {
            return GetAllGroupsInRole((ECMObjectID)roleID);
        }
        /// <summary>
        /// Lists the groups in a role, using the same UserGroupInfos type as GetAllUsersInRole.
        /// </summary>
        public UserGroupInfos GetAllGroupsInRole(ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetAllGroupsInRole");
            string sRoleID = roleID.StringValue;
            UserGroupInfos userInfos = new UserGroupInfos();
            bool ok = ecm.GetAllGroupsInRole(m_magic, m_connection.DomainID, m_connection.UserID, sRoleID, userInfos, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
            return userInfos;
        }

        public IGroupInfos ixGetGroupsForUser(string domainID, string userID, string domainName)
        {
            return GetGroupsForUser(domainID, userID, domainName);
        }
        /// <summary>
        /// Lists the groups a user belongs to. domainID and domainName are separate inputs, and
        /// only domainName is normalised before the call.
        /// </summary>
        public GroupInfos GetGroupsForUser(string domainID, string userID, string domainName)
        {
            ECMAPILog.LogEntry();
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetGroupsForUser");
            GroupInfos groups = new GroupInfos();
            bool ok = ecm.GetGroupsForUser(m_magic, m_connection.DomainID, m_connection.UserID, domainID,
                                userID, domainName, groups, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();

            return groups;
        }

        /// <summary>
        /// Returns the server's GMT date exactly as the string the server supplies; no parsing or
        /// conversion is done here.
        /// </summary>
        public string GetServerGMTDate()
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetServerGMTDate");
            string gmtDate = "";
            bool ok = ecm.GetServerGMTDate(m_magic, m_connection.DomainID, m_connection.UserID, out gmtDate, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();

            return gmtDate;
        }

        /// <summary>
        /// Splits a user ID into its parts through the server. m_connection is not read, and only
        /// m_magic is sent with the ID. When a failure is raised, the caller never sees the out
        /// values.
        /// </summary>
        public void ParseUserID(string userID, out string domainName, out string userName,
                                        out string fullName, out string userGUID, out string userActivityID)
        {
            ECMAPILog.LogEntry();

            int errorID = 0;
            string errorText = "";

            IECMInterface ecm = GetValidatedECMInterfaceForMethod("ParseUserID");
            bool ok = ecm.ParseUserID(m_magic, userID, out domainName, out userName, out fullName,
                                        out userGUID, out userActivityID, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }
        public void ixAddPrivilegeGroupToRole(int privilegeGroupID, IECMObjectID roleID)
        {
            AddPrivilegeGroupToRole(privilegeGroupID, (ECMObjectID)roleID);
        }
        /// <summary>
        /// Attaches a privilege group, by its integer ID, to a role. The role ID object is passed
        /// without string conversion, and no folder ID is sent, unlike the single-privilege role
        /// calls.
        /// </summary>
        public void AddPrivilegeGroupToRole(int privilegeGroupID, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddPrivilegeGroupToRole");
            bool ok = ecm.AddPrivilegeGroupToRole(m_magic, m_connection.DomainID, m_connection.UserID,
                                                  privilegeGroupID, roleID, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixRemovePrivilegeGroupFromRole(int privilegeGroupID, IECMObjectID roleID)
        {
            RemovePrivilegeGroupFromRole(privilegeGroupID, (ECMObjectID)roleID);
        }
        /// <summary>
        /// Detaches a privilege group from a role with the same arguments as
        /// AddPrivilegeGroupToRole.
        /// </summary>
        public void RemovePrivilegeGroupFromRole(int privilegeGroupID, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("RemovePrivilegeGroupFromRole");
            bool ok = ecm.RemovePrivilegeGroupFromRole(m_magic, m_connection.DomainID, m_connection.UserID,
                                                       privilegeGroupID, roleID, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixUploadFileFromTemp(string sourcePathAndFile, string finalFileName,
            string sourcePath, string owner, IECMObjectID folderID, string reason, bool haveNewSignature)
        {
            UploadFileFromTemp(sourcePathAndFile, finalFileName, sourcePath, owner, (ECMObjectID)folderID, reason, haveNewSignature);
        }
        /// <summary>
        /// Asks the server to store the file staged at sourcePathAndFile in folderID under
        /// finalFileName. Owner, reason and the haveNewSignature flag are sent as given, and
        /// nothing is checked locally.
        /// </summary>
        public void UploadFileFromTemp(string sourcePathAndFile, string finalFileName,
              string sourcePath, string owner, ECMObjectID folderID, string reason, bool haveNewSignature)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("UploadFileFromTemp");

            bool ok = ecm.UploadFileFromTemp(m_magic, m_connection.DomainID, m_connection.UserID, sourcePathAndFile, finalFileName,
                                           sourcePath, owner, folderID, reason, haveNewSignature, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// groupID is cleared here and then assigned by the method it forwards to.
        /// </summary>
        public void ixAddFileToFileDownloadQueue(IECMObjectID fileID, out string groupID)
        {
            groupID = "";
            AddFileToFileDownloadQueue((ECMObjectID)fileID, out groupID);
        }
        /// <summary>
        /// Queues one file for download and returns, through groupID, the identifier the server
        /// gives the queued request; AreFilesProcessed and IsFileReadyForView take a group ID as
        /// their input.
        /// </summary>
        public void AddFileToFileDownloadQueue(ECMObjectID fileID, out string groupID)
        {
            ECMAPILog.LogEntry();
            groupID = "";
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddFileToFileDownloadQueue");
            // groupID was reset just above, and on success it holds the value the server returned.
            bool ok = ecm.AddFileToFileDownloadQueue(m_magic, m_connection.DomainID, m_connection.UserID, fileID, out groupID, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        public void ixAddFilesToFileDownloadQueue(IFileInfos fileInfos, out string groupID)
        {
            groupID = "";
            AddFilesToFileDownloadQueue((FileInfos)fileInfos, out groupID);
        }
        /// <summary>
        /// Queues several files in one call and returns a single groupID for the batch; the
        /// interface is validated under the single-file name AddFileToFileDownloadQueue.
        /// </summary>
        public void AddFilesToFileDownloadQueue(FileInfos fileInfos, out string groupID)
        {
            ECMAPILog.LogEntry();
            groupID = "";
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddFileToFileDownloadQueue");
            bool ok = ecm.AddFilesToFileDownloadQueue(m_magic, m_connection.DomainID, m_connection.UserID, fileInfos, out groupID,
                                                        ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Reports whether every file in a queued group has been processed; allFilesProcessed
        /// starts false and is then set by the server call.
        /// </summary>
        public void AreFilesProcessed(string groupID, out bool allFilesProcessed)
        {
            ECMAPILog.LogEntry();
            allFilesProcessed = false;
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AreFilesProcessed");
            bool ok = ecm.AreFilesProcessed(m_magic, m_connection.DomainID, m_connection.UserID, groupID, out allFilesProcessed, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Reports whether a queued group is ready to view, following the same steps as
        /// AreFilesProcessed.
        /// </summary>
        public void IsFileReadyForView(string groupID, out bool isReadyForView)
        {
            ECMAPILog.LogEntry();
            isReadyForView = false;
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("IsFileReadyForView");
            bool ok = ecm.IsFileReadyForView(m_magic, m_connection.DomainID, m_connection.UserID, groupID, out isReadyForView, ref errorID, ref errorText);
            if (!ok || errorID != 0)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }
    }
}
