/*
 * Wraps the ECM file and folder operations around two back ends. Server calls go through an
 * IECMInterface fetched per method name with GetValidatedECMInterfaceForMethod. Interactive
 * dialogs go through the ECMUtilityWrapper returned by GetECMUtility. Most methods follow one
 * pattern: check the input IDs, call the back end with the connection's domain and user IDs plus
 * ref return-code and message slots, and hand any failure to ECMException.DoThrow after
 * SetErrorDefaults. Single-item methods wrap their argument in a one-element array and delegate to
 * the array method. Clone and folder-picker results are turned back into IDs through
 * GetObjectIDFromPath, while paths come from GetFullPathFromID; the shared connection state comes
 * from m_connection.
 */
using Agilent.ECMAPI;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;
using System.Xml;

namespace Agilent.ECMAPI
{
    public partial class ECM : IECM, IECM_api
    {
        /// <summary>
        /// Answers by looking up the file's ID in the given folder and treating a non-null,
        /// non-empty ID as proof that the file exists.
        /// </summary>
        public bool DoesFileExist(ECMObjectID folderID, string name)
        {
            ECMAPILog.LogEntry();
            bool ret = false;
            ECMObjectID fileID = null;
            // An ECMException from the lookup is swallowed so that a missing file, or any lookup
            // failure, yields false instead of an error.
            try
            {
                fileID = GetFileID(folderID, name);
                // Both checks are needed: the lookup can give back null or an ID whose string is
                // empty, and either one means the file was not found.
                if ((fileID != null) && (fileID.StringValue.Length > 0))
                    ret = true;
            }
            catch (ECMException) { }
            ECMAPILog.LogExit();
            return ret;
        }

        /** 
         * Is this file read-only?
         * 
         * This API might fail with "Operation failed" if 
         * the file doesn't exit or other errors.
         **/
        public bool IsFileReadOnly(ECMObjectID folderID, string name)
        {
            ECMAPILog.LogEntry();
            bool ret = false;
            ECMObjectID fileID = null;

            try
            {
                // The file's ID has to be resolved first, because the FileInfo below identifies
                // the file by ID, not by name.
                fileID = GetFileID(folderID, name);
                if ((fileID != null) && (fileID.StringValue.Length > 0))
                {
                    // The FileInfo is bound to this ECM instance and given both the folder ID and
                    // the file ID before GetDetails runs, so ReadOnly is read only after the
                    // details have been fetched for that exact file.
                    FileInfo fileInfo = new FileInfo(this);
                    fileInfo._FolderID = folderID;
                    fileInfo.ID = fileID;
                    fileInfo.GetDetails();
                    ret = fileInfo.ReadOnly;
                }
            }
            catch (ECMException) { }
            ECMAPILog.LogExit();
            return ret;
        }

        /** Given an existing path, return its ID. Supports must be at least "CAB", 
         * but also handles LOC and DR if so specified.
         * Path may be relative (+) to home folder or absolute (starting with "\".
         * eg. \demo\folders\foldername\filename.txt
         * The filename can contain '/' (or '\' on Windows only) characters, in which
         * case they will be converted to ';' characters, which is how we display these
         * characters in the file name. 
         **/
        public ECMObjectID GetObjectIDFromPath(string objectPath)
        {
            ECMAPILog.LogEntry();
            IECMInterface server = GetValidatedECMInterfaceForMethod("GetObjectIDFromPath");

            int retCode = 0;
            string retMessage = "";
            string retObjectID = "";
            string retLocationID = "";
            string retCabinetID = "";
            string retDrawerID = "";
            string retFolderID = "";
            string retFileID = "";
            // The server splits the path into up to five IDs, one per level from location down to
            // file, and fills only the levels that the path reaches.
            bool retVal = server.GetObjectIDFromPath(ECM.m_magic,
                                                     m_connection.DomainID,
                                                     m_connection.UserID,
                                                     objectPath,
                                                     ref retLocationID,
                                                     ref retCabinetID,
                                                     ref retDrawerID,
                                                     ref retFolderID,
                                                     ref retFileID,
                                                     ref retCode,
                                                     ref retMessage);
            if (retVal != true)
            {
                // SetErrorDefaults runs before the exception is built so that an empty code or
                // message from the server can be given default values.
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            // The server will return the most precise ID
            if (retFileID.Length > 0) retObjectID = retFileID;
            else if (retFolderID.Length > 0) retObjectID = retFolderID;
            else if (retDrawerID.Length > 0) retObjectID = retDrawerID;
            else if (retCabinetID.Length > 0) retObjectID = retCabinetID;
            else if (retLocationID.Length > 0) retObjectID = retLocationID;
            // If all five IDs come back empty and no error was reported, the method returns an
            // ECMObjectID wrapping an empty string, not null.
            ECMAPILog.LogExit();
            return new ECMObjectID(retObjectID);
        }

        /**
         * When they pass us an ID, find its full path 
         * using the ECMObjectID.
         **/
        public string GetFullPathFromID(ECMObjectID id)
        {
            ECMAPILog.LogEntry();
            // The ID must be non-null; its StringValue is then checked for null or empty before
            // any lookup is made.
            string thisID = id.StringValue;

            int retCode = 0;
            string retMessage = "";
            string retPath = "";

            if ((thisID == null) || (thisID.Length == 0))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            string localPath = "";
            // internalGetFullPathFromID fills localPath by ref; an empty result is treated as a
            // failed lookup and reported as GetFullPathFailed.
            internalGetFullPathFromID(thisID,
                                      ref localPath);
            if ((localPath == null) || (localPath.Length == 0))
            {
                ECMResource.GetInfo(ECMErrorCode.GetFullPathFailed,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            // Callers such as CloneDialog, Clone and FolderPickerDialog use this path for further
            // path building or lookups.
            retPath = localPath;

            ECMAPILog.LogExit();
            return retPath;
        }

        /** This will interpret the path string as a file name and search for
         * a file revision with a version number that matches the revision parameter.
         * If found, the function will return the object id for that revision.
         * The file name can contain '/' (or '\' on Windows only) characters, in which
         * case they will be converted to ';' characters, which is how we display these
         * characters in the file name.
         **/
        public ECMObjectID GetFileIDFromPathAndVersion(string filePath,
                                                       long revision)
        {
            ECMAPILog.LogEntry();
            // The server method name passed here must match the call made below, because the
            // interface is fetched and checked for that method name.
            IECMInterface server =
                            GetValidatedECMInterfaceForMethod("GetObjectIDFromPathWithVersion");
            int retCode = 0;
            string retMessage = "";
            string retFileID = "";
            string retLocationID = "";
            string retCabinetID = "";
            string retDrawerID = "";
            string retFolderID = "";

            // Need to convert verNeeded into a string
            string verNeeded = revision.ToString();

            // Only the file-level ID is used from this call; the location, cabinet, drawer and
            // folder IDs the server fills are discarded.
            bool retVal = server.GetObjectIDFromPathWithVersion(ECM.m_magic,
                                                          m_connection.DomainID,
                                                          m_connection.UserID,
                                                          filePath,
                                                          verNeeded,
                                                          ref retLocationID,
                                                          ref retCabinetID,
                                                          ref retDrawerID,
                                                          ref retFolderID,
                                                          ref retFileID,
                                                          ref retCode,
                                                          ref retMessage);
            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMAPILog.LogExit();
            // If the server succeeds but finds no matching revision, retFileID stays empty and an
            // empty ECMObjectID is returned.
            return new ECMObjectID(retFileID);
        }

        /** 
         * Get information about the file (e.g. its link).
         **/
        public void GetFileLinkDialog(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            // Wraps the single ID in a one-element array so that the array method does the
            // validation and the dialog call.
            ECMObjectID[] fileIDs = new ECMObjectID[1];
            fileIDs[0] = fileID;
            GetFilesLinksDialog(fileIDs);
            ECMAPILog.LogExit();
        }

        public void GetFilesLinksDialog(ECMObjectID[] fileIDs)
        {
            ECMAPILog.LogEntry();
            // The ID array is flattened to strings first; a null or empty result is rejected as
            // InvalidInputParm before the utility is contacted.
            string[] stringIDs = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);

            int retCode = 0;
            string retMessage = "";

            if ((stringIDs == null) ||
                (stringIDs.GetLength(0) < 1))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMUtilityWrapper appUtility = GetECMUtility();
            string serverURL = appUtility.ServerURL;
            int cnt = stringIDs.GetLength(0);
            object[] stringIDAsObject = new object[cnt];
            for (int i = 0; i < cnt; i++)
            {
                string fid = stringIDs[i];
                stringIDAsObject[i] = fid;
            }
            // The dialog is shown through the app utility, not the server interface, so only the
            // domain and user IDs and the string IDs are sent.
            bool retVal =
                appUtility.GetFilesLinksDialog(m_connection.DomainID,
                                               m_connection.UserID,
                                               stringIDs,
                                               ref retCode,
                                               ref retMessage);
            // A false result from the utility is the only failure signal checked here; the return
            // code alone does not raise an error.
            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
            return;

        }

        /** 
         * Get information about the file (e.g. its link).
         **/
        public string GetFileLink(ECMObjectID fileID, bool secure, string expiresDatetime,
                                  bool placeInClipboard)
        {
            ECMAPILog.LogEntry();
            string url = "";

            // Delegates to GetFilesLinks with a one-element array, then keeps only the first URL.
            ECMObjectID[] fileIDs = new ECMObjectID[1];
            fileIDs[0] = fileID;
            string[] retValue = GetFilesLinks(fileIDs, secure, expiresDatetime, placeInClipboard);

            // Returns an empty string, not null, when the utility produced no URLs.
            if ((retValue != null) && (retValue.Length > 0))
            {
                url = retValue[0];
            }
            ECMAPILog.LogExit();
            return url;
        }

        /**
         * We will use the app utility, instead of the ECM dll 
         * because it will handle the user response, which
         * is more important than the other way around.
         **/
        public string[] GetFilesLinks(ECMObjectID[] fileIDs, bool secure, string expiresDatetime,
                                      bool placeInClipboard)
        {
            ECMAPILog.LogEntry();
            // Empty or null input is rejected with InvalidInputParm before the app utility is
            // contacted.
            string[] stringIDs = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);

            int retCode = 0;
            string retMessage = "";
            string[] retUrls = null;

            if ((stringIDs == null) ||
                (stringIDs.GetLength(0) < 1))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMUtilityWrapper appUtility = GetECMUtility();
            string serverURL = appUtility.ServerURL;
            int cnt = stringIDs.GetLength(0);
            object[] stringIDAsObject = new object[cnt];
            for (int i = 0; i < cnt; i++)
            {
                string fid = stringIDs[i];
                stringIDAsObject[i] = fid;
            }

            string ret = "";

            // The utility returns every link in the single string ret; secure, expiresDatetime and
            // placeInClipboard are passed through unchanged.
            bool retVal = appUtility.GetFilesLinks(m_connection.DomainID,
                                                   m_connection.UserID,
                                                   stringIDs,
                                                   secure,
                                                   expiresDatetime,
                                                   placeInClipboard,
                                                   ref ret,
                                                   ref retCode,
                                                   ref retMessage);

            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            // The combined result is split on CR LF into one URL per entry; for example "u1\r\nu2"
            // becomes the two-element array {"u1", "u2"}.
            retUrls = CMiscUtil.SplitByString(ret, "\r\n");
            ECMAPILog.LogExit();
            return retUrls;

        }

        /**
         * This will pop up the ECM file properties dialog with the requested file.
         **/
        public void FilePropertiesDialog(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            // Only an empty ID is rejected here; the ID string is read from fileID without a null
            // check on fileID itself.
            string thisID = fileID.StringValue;

            int retCode = 0;
            string retMessage = "";

            if (thisID.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            string parentID = "";
            // The dialog needs the file's parent folder ID as well as the file ID, so the parent
            // is looked up first; an empty parent ID is reported as CantGetFolderID.
            internalGetFolderID(thisID,
                                ref parentID);
            if (parentID.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.CantGetFolderID,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMUtilityWrapper appUtility = GetECMUtility();
            string serverURL = appUtility.ServerURL;
            // The dialog call's result is not checked, so any failure inside the dialog does not
            // raise an ECMException here.
            appUtility.FilePropertiesDialog(m_connection.DomainID,
                                            m_connection.UserID,
                                            thisID,
                                            parentID);
            ECMAPILog.LogExit();
        }

        /**
         *  This will pop up the ECM folder properties dialog with the requested folder.
         **/
        public void FolderPropertiesDialog(ECMObjectID folderID)
        {
            ECMAPILog.LogEntry();
            string thisID = folderID.StringValue;

            int retCode = 0;
            string retMessage = "";

            if ((thisID == null) ||
                (thisID.Length == 0))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            string localPath = "";
            // The folder's full path is needed because the dialog is told where the folder sits as
            // a where value and a level, and both are worked out from the path.
            internalGetFullPathFromID(thisID,
                                      ref localPath);
            if ((localPath == null) ||
                (localPath.Length == 0))
            {
                ECMResource.GetInfo(ECMErrorCode.GetFullPathFailed,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            // Adds a trailing backslash, so "\demo\folders" becomes "\demo\folders\" before
            // DetermineLCDFWhere and DetermineLCDFLevel read it.
            if (!localPath.EndsWith(@"\"))
            {
                localPath += @"\";
            }

            ECMUtilityWrapper appUtility = GetECMUtility();
            string serverURL = appUtility.ServerURL;

            // The dialog gets the user, domain and server names from the login info, in addition
            // to the IDs held by the connection.
            CLoginInfo loginInfo = m_connection.LoginInfo;
            string userName = loginInfo.GetUserName();
            string domainName = loginInfo.GetDomainName();
            string serverName = loginInfo.GetServerName();
            string where = CMiscUtil.DetermineLCDFWhere(localPath);
            long level = CMiscUtil.DetermineLCDFLevel(localPath);

            bool retVal;
            string retValue = "";
            // The bool result and retValue are filled by the dialog but not checked, so this
            // method raises no error after the dialog returns.
            retVal = appUtility.FolderPropertiesDialog(m_connection.DomainID,
                                                       m_connection.UserID,
                                                       userName,
                                                       domainName,
                                                       serverName,
                                                       where,
                                                       level,
                                                       thisID,
                                                       ref retValue);
            ECMAPILog.LogExit();
        }

        /**
         * This will export the metadata for the file to an XML file.
         **/
        public void ExportFileMetadataToXMLFile(ECMObjectID fileID,
                                                string targetFile)
        {
            ECMAPILog.LogEntry();
            string stringID = fileID.StringValue;

            int retCode = 0;
            string retMessage = "";

            // Both the file ID and the target file name must be non-empty; either missing is
            // reported as InvalidInputParm.
            if ((stringID == null) || (stringID.Length == 0)
                || (targetFile == null) || (targetFile.Length == 0))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            IECMInterface server = GetValidatedECMInterfaceForMethod("ExportFileMetadataToXMLFile");
            // The server writes the XML to targetFile itself; this method only reports whether
            // that succeeded.
            bool retVal =
                server.ExportFileMetadataToXMLFile(ECM.m_magic,
                                                   m_connection.DomainID,
                                                   m_connection.UserID,
                                                   stringID,
                                                   targetFile,
                                                   ref retCode,
                                                   ref retMessage);
            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
        }

        /**
         * This will return the XML string for the metadata for the file.
         **/
        public string ExportFileMetadataToXMLString(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            string stringID = fileID.StringValue;

            int retCode = 0;
            string retMessage = "";
            string retXMLString = "";

            // Only the file ID is needed; the XML comes back through the ref string retXMLString.
            if ((stringID == null) || (stringID.Length == 0))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            IECMInterface server = GetValidatedECMInterfaceForMethod("ExportFileMetadataToXMLString");
            bool retVal =
                server.ExportFileMetadataToXMLString(ECM.m_magic,
                                                     m_connection.DomainID,
                                                     m_connection.UserID,
                                                     stringID,
                                                     ref retXMLString,
                                                     ref retCode,
                                                     ref retMessage);
            // A failed call raises an error; on success the XML string is returned as the server
            // gave it.
            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
            return retXMLString;
        }

        /**
         * This will start the CLONE FOLDER dialog.
         **/
        public ECMObjectID CloneDialog(ECMObjectID folderID,
                                       ref string newName)
        {
            ECMAPILog.LogEntry();
            string thisID = folderID.StringValue;

            int retCode = 0;
            string retMessage = "";

            string localPath = "";
            // GetFullPathFromID already raises GetFullPathFailed on an empty path, so the length
            // check below is a second check on the same condition.
            localPath = GetFullPathFromID(folderID);

            if (localPath.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.GetFullPathFailed,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMUtilityWrapper appUtility = GetECMUtility();
            string serverURL = appUtility.ServerURL;
            bool wasCancelled = false;
            // newName is passed by ref, so the name the user enters in the dialog replaces the
            // caller's value and is the one used to build the new path below.
            bool retVal =
                appUtility.CloneFolderDialog(m_connection.DomainID,
                                             m_connection.UserID,
                                             localPath,
                                             ref newName,
                                             ref wasCancelled,
                                             ref retCode,
                                             ref retMessage);
            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            // On cancel the method returns null right away, before the new path is built and
            // looked up.
            if (wasCancelled == true)
            {
                // They cancelled the clone so just return
                return null;
            }

            string newPath;
            // The clone is made next to the source, so the new path is the source's parent path
            // plus the new name. For example, "\demo\folders\orig" with newName "copy" gives
            // "\demo\folders\copy".
            int lastSlash = localPath.LastIndexOf('\\');
            // With no backslash, or only a leading one (as in "\top"), the clone sits at the root
            // and the path becomes "\" followed by the new name.
            if (lastSlash <= 0)
            {
                newPath = @"\" + newName;
            }
            else
            {
                newPath = localPath.Substring(0, (lastSlash + 1));
                newPath += newName;
            }

            // The clone's ID is found by resolving the built path, so this relies on the clone
            // being stored under exactly that name.
            ECMObjectID ret = GetObjectIDFromPath(newPath);
            ECMAPILog.LogExit();
            return ret;

        }

        /**
         * This API will perform a silent clone of the folder.
         * 
         * To facilitate testing of this api, the return type has been changed from void to 
         * ECMObjectID. In the future the return type is most likely to become void so 
         * please do not depend on this feature.
         **/
        public ECMObjectID Clone(ECMObjectID folderID,
                                 string newName)
        {
            ECMAPILog.LogEntry();
            string thisID = folderID.StringValue;

            int retCode = 0;
            string retMessage = "";

            // An empty new name is rejected with NameIsMissing before any path lookup or server
            // call.
            if (newName.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.NameIsMissing,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            string localPath = "";
            localPath = GetFullPathFromID(folderID);

            if (localPath.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.GetFullPathFailed,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            // Unlike CloneDialog, this uses the server interface directly, and it passes the
            // server's own URL with the call.
            IECMInterface server = GetValidatedECMInterfaceForMethod("CloneFolder");
            string serverURL = server.ServerURL;
            bool retVal =
                server.CloneFolder(ECM.m_magic,
                                   serverURL,
                                   m_connection.DomainID,
                                   m_connection.UserID,
                                   localPath,
                                   newName,
                                   ref retCode,
                                   ref retMessage);
            // Treats a non-zero return code as failure even when the call returns true.
            if ((retVal != true) || (retCode != 0))
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            string newPath;
            // Builds the clone's path the same way as CloneDialog: the source's parent path plus
            // newName, or "\" plus newName at the root.
            int lastSlash = localPath.LastIndexOf('\\');
            if (lastSlash <= 0)
            {
                newPath = @"\" + newName;
            }
            else
            {
                newPath = localPath.Substring(0, (lastSlash + 1));
                newPath += newName;
            }

            ECMObjectID ret = GetObjectIDFromPath(newPath);
            ECMAPILog.LogExit();
            return ret;
        }

        /**
         * For rekey dialog
         **/
        public void RekeyItemDialog(ECMObjectID folderOrFileID)
        {
            ECMAPILog.LogEntry();
            // Delegates to RekeyDialog with a one-element array.
            ECMObjectID[] objIDs = new ECMObjectID[1];
            objIDs[0] = folderOrFileID;
            RekeyDialog(objIDs);
            ECMAPILog.LogExit();
        }

        public void RekeyDialog(ECMObjectID[] folderAndFileIDs)
        {
            ECMAPILog.LogEntry();
            string[] stringIDs = CMiscUtil.ECMObjectIDArrayToStringArray(folderAndFileIDs);

            int retCode = 0;
            string retMessage = "";

            if ((stringIDs == null) ||
                (stringIDs.GetLength(0) < 1))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMUtilityWrapper appUtility = GetECMUtility();
            // The app utility shows the rekey dialog for all the given IDs in one call.
            bool retVal =
                appUtility.RekeyDialog(m_connection.DomainID,
                                       m_connection.UserID,
                                       stringIDs,
                                       ref retCode,
                                       ref retMessage);
            // A non-zero return code counts as failure even when the utility returns true.
            if ((retVal != true) || (retCode != 0))
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMAPILog.LogExit();
        }

        /**
         * For rekey without UI from app utility.
         **/
        public void RekeyItem(ECMObjectID folderOrFileID)
        {
            ECMAPILog.LogEntry();
            // Delegates to Rekey with a one-element array; this path shows no dialog.
            ECMObjectID[] objIDs = new ECMObjectID[1];
            objIDs[0] = folderOrFileID;
            Rekey(objIDs);
            ECMAPILog.LogExit();
        }

        public void Rekey(ECMObjectID[] folderAndFileIDs)
        {
            ECMAPILog.LogEntry();
            string[] stringIDs = CMiscUtil.ECMObjectIDArrayToStringArray(folderAndFileIDs);

            int retCode = 0;
            string retMessage = "";

            if ((stringIDs == null) ||
                (stringIDs.GetLength(0) < 1))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMUtilityWrapper appUtility = GetECMUtility();
            // Same call shape as RekeyDialog, but through the utility's non-interactive Rekey
            // method.
            bool retVal =
                appUtility.Rekey(m_connection.DomainID,
                                 m_connection.UserID,
                                 stringIDs,
                                 ref retCode,
                                 ref retMessage);
            if ((retVal != true) || (retCode != 0))
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMAPILog.LogExit();
        }

        /**
         * For moving a folder using the dialog.
         **/
        public void MoveFolderDialog(ECMObjectID sourceFolderID,
                                     ref ECMObjectID targetFolderID)
        {
            ECMAPILog.LogEntry();
            // Both ID strings are read up front; stringTargID serves as the starting target and is
            // overwritten by the dialog's choice.
            string stringSrcID = sourceFolderID.StringValue;
            string stringTargID = targetFolderID.StringValue;

            int retCode = 0;
            string retMessage = "";

            // Only a null source string is rejected here; an empty string goes on to the
            // object-type check.
            if (stringSrcID == null)
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            int objType = 0;
            // The source's object type is worked out from its ID, and anything other than a
            // cabinet, drawer or folder is refused with MoveObjectNotFolder.
            internalDetermineObjectTypeFromID(stringSrcID, ref objType);
            if ((objType != (int)ECMObjectType.Cabinet) &&
                (objType != (int)ECMObjectType.Drawer) &&
                (objType != (int)ECMObjectType.Folder))
            {
                ECMResource.GetInfo(ECMErrorCode.MoveObjectNotFolder,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            // The dialog receives the type value plus one, not the ECMObjectType value that was
            // checked above.
            objType++;

            ECMUtilityWrapper appUtility = GetECMUtility();

            /**
             * The bool return value may not be used, but it is there due to
             * COM limitations.
             **/
            bool retBool = false;
            // The dialog's result comes back as an object, not a bool, and is judged below by its
            // text.
            object retObject = appUtility.MoveFolderDialog(m_connection.DomainID,
                                                           m_connection.UserID,
                                                           stringSrcID,
                                                           objType,
                                                           ref stringTargID,
                                                           ref retBool,
                                                           ref retCode,
                                                           ref retMessage);
            string ret = retObject.ToString();
            // The text is upper-cased before comparing, so a boxed true (text "True") counts as
            // success; any other text, or a non-zero return code, is a failure.
            if ((ret.ToUpper() != "TRUE") ||
                (retCode != 0))
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            else
            {
                // The caller's target ID is updated only on success, with the folder chosen in the
                // dialog.
                targetFolderID.StringValue = stringTargID;
            }

            ECMAPILog.LogExit();
        }

        /**
         * For moving a folder without using the dialog.
         **/
        public void MoveFolder(ECMObjectID sourceFolderID,
                               ECMObjectID targetFolderID,
                               string reason)
        {
            ECMAPILog.LogEntry();
            string stringSourceID = sourceFolderID.StringValue;
            string stringTargetID = targetFolderID.StringValue;

            int retCode = 0;
            string retMessage = "";

            // Both source and target IDs must be non-null and non-empty.
            if ((stringSourceID == null) || (stringSourceID.Length == 0) ||
                (stringTargetID == null) || (stringTargetID.Length == 0))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            IECMInterface server = GetValidatedECMInterfaceForMethod("MoveFolder");
            /**
             * This return value may not be used, but it is there due to
             * COM limitations.
             **/
            object retObject = server.MoveFolder(ECM.m_magic,
                                                 m_connection.DomainID,
                                                 m_connection.UserID,
                                                 stringSourceID,
                                                 stringTargetID,
                                                 reason,
                                                 ref retCode,
                                                 ref retMessage);

            // As in MoveFolderDialog, success means the returned object's text reads "TRUE" in any
            // case and the return code is zero.
            string ret = retObject.ToString();
            if ((ret.ToUpper() != "TRUE") ||
                (retCode != 0))
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMAPILog.LogExit();
        }

        /**
         * For moving a file using the UI
         **/
        public void MoveFileDialog(ECMObjectID fileID,
                                   ref ECMObjectID targetFolderID)
        {
            ECMAPILog.LogEntry();
            // Delegates to MoveFilesDialog with a one-element array; targetFolderID is passed by
            // ref so the chosen folder reaches the caller.
            ECMObjectID[] fileIDs = new ECMObjectID[1];
            fileIDs[0] = fileID;
            MoveFilesDialog(fileIDs, ref targetFolderID);
            ECMAPILog.LogExit();
        }

        public void MoveFilesDialog(ECMObjectID[] fileIDs,
                                    ref ECMObjectID targetFolderID)
        {
            ECMAPILog.LogEntry();
            string[] stringIDs = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
            // The current target ID is given to the dialog as its starting value and may be
            // replaced by the user's choice.
            string stringTargID = targetFolderID.StringValue;

            int retCode = 0;
            string retMessage = "";

            if ((stringIDs == null) ||
                (stringIDs.GetLength(0) < 1))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMUtilityWrapper appUtility = GetECMUtility();

            /** 
             * The bool return value may not be used, but it is there due to
             * COM limitations.
             **/
            bool retBool = false;
            // stringTargID is passed by ref, so after the call it holds the folder picked in the
            // dialog.
            bool retVal =
                appUtility.MoveFilesDialog(m_connection.DomainID,
                                           m_connection.UserID,
                                           stringIDs,
                                           ref stringTargID,
                                           ref retBool,
                                           ref retCode,
                                           ref retMessage);

            if ((retVal != true) ||
                (retCode != 0))
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            else
            {
                // The caller's target ID changes only when both the result and the return code
                // show success.
                targetFolderID.StringValue = stringTargID;
            }

            ECMAPILog.LogExit();
        }

        /** 
         * This will move the file to a different folder.
         **/
        public void MoveFile(ECMObjectID fileID,
                             ECMObjectID targetFolderID,
                             bool moveAllRevs,
                             string reason)
        {
            ECMAPILog.LogEntry();
            // Delegates to MoveFiles with a one-element array, passing moveAllRevs and reason
            // through unchanged.
            ECMObjectID[] fileIDs = new ECMObjectID[1];
            fileIDs[0] = fileID;
            MoveFiles(fileIDs,
                      targetFolderID,
                      moveAllRevs,
                      reason);
            ECMAPILog.LogExit();
        }

        public void MoveFiles(ECMObjectID[] fileIDs,
                              ECMObjectID targetFolderID,
                              bool moveAllRevs,
                              string reason)
        {
            ECMAPILog.LogEntry();
            // Only the file ID array is checked; the target ID string is passed to the server as
            // it is.
            string[] stringIDs = CMiscUtil.ECMObjectIDArrayToStringArray(fileIDs);
            string stringTargetID = targetFolderID.StringValue;

            int retCode = 0;
            string retMessage = "";

            if ((stringIDs == null) ||
                (stringIDs.GetLength(0) < 1))
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            IECMInterface server = GetValidatedECMInterfaceForMethod("MoveFiles");
            int fileLevel = 2;
            /**
             * This return value may not be used, but it is there due to
             * COM limitations.
             **/
            bool retBool = server.MoveFiles(ECM.m_magic,
                            m_connection.DomainID,
                            m_connection.UserID,
                            stringIDs,
                            stringTargetID,
                            moveAllRevs,
                            fileLevel,
                            reason,
                            ref retCode,
                            ref retMessage);

            if ((retBool != true) ||
                (retCode != 0))
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMAPILog.LogExit();
        }

        /**
         * This will allow only folder options and return an ECMObjectID for the
         * selection.
         * 
         * To facilitate testing of this api, the return type has been changed from void to 
         * ECMObjectID. In the future the return type is most likely to become void so 
         * please do not depend on this feature.
         **/
        public ECMObjectID FolderPickerDialog(int targetFolderLevel)
        {
            ECMAPILog.LogEntry();
            // The two empty string literals bind to the string overload, so the picker opens with
            // no preselected folder and no root.
            ECMObjectID ret = FolderPickerDialog(targetFolderLevel, "", "");
            ECMAPILog.LogExit();
            return ret;
        }

        public ECMObjectID FolderPickerDialog(int targetFolderLevel,
                                              ECMObjectID folderToSelect,
                                              ECMObjectID rootFolder)
        {
            ECMAPILog.LogEntry();
            int retCode = 0;
            string retMessage = "";

            string selPath = "";
            string rootPath = "";

            try
            {
                // A null ID leaves its path empty, so either the selection or the root, or both,
                // can be left out.
                if (folderToSelect != null)
                {
                    // The IDs are turned into full paths with the leading slash removed, which is
                    // the form the string overload puts into its request XML.
                    selPath = GetFullPathFromID(folderToSelect);
                    CMiscUtil.RemoveLeadingSlash(ref selPath);
                }
                if (rootFolder != null)
                {
                    rootPath = GetFullPathFromID(rootFolder);
                    CMiscUtil.RemoveLeadingSlash(ref rootPath);
                }
            }
            catch (Exception e)
            {
                retCode = (int)ECMErrorCode.GeneralException;
                retMessage = e.Message;
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            ECMObjectID ret = FolderPickerDialog(targetFolderLevel, selPath, rootPath);
            ECMAPILog.LogExit();
            return ret;
        }

        public ECMObjectID FolderPickerDialog(int targetFolderLevel,
                                              string folderToSelect,
                                              string rootFolder)
        {
            ECMAPILog.LogEntry();
            int retCode = 0;
            string retMessage = "";
            string newLocalID = "";

            // The browser helper is created fresh for each call and must report IsValid before it
            // is used; otherwise the error is CantCreateFolderPickerDialog.
            BelvaRexLCDFBrowserHelper lcdfbrowser = new BelvaRexLCDFBrowserHelper();
            if ((lcdfbrowser == null) ||
                (lcdfbrowser.IsValid() != true))
            {
                ECMResource.GetInfo(ECMErrorCode.CantCreateFolderPickerDialog,
                                    ref retCode,
                                    ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }

            string whereNeeded;
            // Maps the requested level to the browser's selection kind. For example, 2 gives
            // "Drawer", while 3 and any value not listed, such as 7, give "Folder".
            switch (targetFolderLevel)
            {
                case -1: // Path eg Cabinets/eCM
                    whereNeeded = "Path";
                    break;
                case 0: // Location eg eCM
                    whereNeeded = "Location";
                    break;
                case 1: // Cabinet eg Documents
                    whereNeeded = "Cabinet";
                    break;
                case 2: // Drawer eg Drawers
                    whereNeeded = "Drawer";
                    break;
                case 3: // Folder eg Folders
                default:
                    whereNeeded = "Folder";
                    break;
            }

            string serverName = m_connection.ServerName;
            string userName = m_connection.LoginID;
            bool useSelectionPath = false;
            bool useSessionCache = true;
            string locationXML = "";
            string returnXML = "";

            // Leading slashes are removed again here because this overload can be called directly
            // with raw paths that start with "\".
            if (folderToSelect.Length > 0)
            {
                CMiscUtil.RemoveLeadingSlash(ref folderToSelect);
            }
            if (rootFolder.Length > 0)
            {
                CMiscUtil.RemoveLeadingSlash(ref rootFolder);
            }
            // When either path is given, the browser is told to use a selection path, and both
            // paths are packed into an LCDFInfo XML request.
            if ((folderToSelect.Length > 0) ||
                (rootFolder.Length > 0))
            {
                useSelectionPath = true;
                // For example, folderToSelect "demo\folders" and an empty root give
                // "<LCDFInfo><Path>demo\folders</Path></LCDFInfo>".
                locationXML = "<LCDFInfo>";
                if (folderToSelect.Length > 0)
                {
                    locationXML += "<Path>" + folderToSelect + "</Path>";
                }
                if (rootFolder.Length > 0)
                {
                    locationXML += "<Root>" + rootFolder + "</Root>";
                }
                locationXML += "</LCDFInfo>";
            }

            // The server name and login ID come from the connection, and useSessionCache is always
            // true for this call.
            bool retVal = lcdfbrowser.ExploreEx2(serverName,
                                                 userName,
                                                 useSelectionPath,
                                                 locationXML,
                                                 useSessionCache,
                                                 whereNeeded,
                                                 ref returnXML);
            // A false result from the browser returns null with no error, so callers must treat
            // null as "nothing picked".
            if (retVal != true)
            {
                ECMAPILog.LogExit();
                return null;
            }

            // Errors are recorded in throwError and raised after the try block, so that DoThrow's
            // exception is not caught by the catch below and turned into a GeneralException.
            bool throwError = false;
            try
            {
                string pathNeeded = "";

                XmlDocument xmlDoc = new XmlDocument();
                // With XmlResolver set to null, the browser's reply is parsed without resolving
                // any external entities or DTDs.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(returnXML);
                // The element read from the reply depends on the level asked for; a missing
                // element leaves newLocalID empty, which is reported after the switch.
                switch (whereNeeded)
                {
                    case "Path":
                        pathNeeded = "LCDFInfo/Path";
                        XmlNode pathNode =
                            xmlDoc.SelectSingleNode(pathNeeded);
                        if (pathNode == null)
                        {
                            break;
                        }
                        pathNeeded = pathNode.InnerText;
                        if (pathNeeded.Length <= 0)
                        {
                            break;
                        }
                        // For the Path level, the browser returns a path, not an ID, so the path
                        // is turned into an ID with GetObjectIDFromPath; a failure there is caught
                        // below as GeneralException.
                        ECMObjectID tempObjID = GetObjectIDFromPath(pathNeeded);
                        if (tempObjID == null)
                        {
                            break;
                        }
                        newLocalID = tempObjID.StringValue;
                        break;
                    case "Location":
                        // For the location, cabinet, drawer and folder levels, the reply carries
                        // the ID directly under the matching element.
                        pathNeeded = "LCDFInfo/Location/ID";
                        XmlNode locationNode = xmlDoc.SelectSingleNode(pathNeeded);
                        if (locationNode == null)
                        {
                            break;
                        }
                        newLocalID = locationNode.InnerText;
                        break;
                    case "Cabinet":
                        pathNeeded = "LCDFInfo/Cabinet/ID";
                        XmlNode cabinetNode = xmlDoc.SelectSingleNode(pathNeeded);
                        if (cabinetNode == null)
                        {
                            break;
                        }
                        newLocalID = cabinetNode.InnerText;
                        break;
                    case "Drawer":
                        pathNeeded = "LCDFInfo/Drawer/ID";
                        XmlNode drawerNode = xmlDoc.SelectSingleNode(pathNeeded);
                        if (drawerNode == null)
                        {
                            break;
                        }
                        newLocalID = drawerNode.InnerText;
                        break;
                    case "Folder":
                        pathNeeded = "LCDFInfo/Folder/ID";
                        XmlNode folderNode = xmlDoc.SelectSingleNode(pathNeeded);
                        if (folderNode == null)
                        {
                            break;
                        }
                        newLocalID = folderNode.InnerText;
                        break;
                    default:
                        break;
                }
                // Any level whose element was missing or empty ends here and is reported as
                // CantDetermineFolderID.
                if (newLocalID.Length == 0)
                {
                    ECMResource.GetInfo(ECMErrorCode.CantDetermineFolderID,
                                        ref retCode,
                                        ref retMessage);
                    throwError = true;
                }
            }
            catch (Exception e)
            {
                // A malformed reply or a failed path lookup is reported as GeneralException with
                // the exception's message.
                retCode = (int)ECMErrorCode.GeneralException;
                retMessage = e.Message;
                throwError = true;
            }

            if (throwError == true)
            {
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMObjectID newObjID = null;
            // A non-empty ID is wrapped in a new ECMObjectID; otherwise null is returned.
            if (newLocalID.Length > 0)
            {
                newObjID = new ECMObjectID(newLocalID);
            }
            ECMAPILog.LogExit();
            return newObjID;
        }

        /**
         * This API will determine whether or not the user in question has
         * a privilege on the following object:
         * 
         *    UserID 
         *    ObjectID 
         *    One or more privileges, as defined in the PrivilegeType enumeration
         * 
         * If the object in question is a folder, and the folder has one or more 
         * documents with existing locks, the document locks WILL BE IGNORED when 
         * determining whether or not the user has privileges on the folder.
         **/
        public bool HasPrivilege(string userID,
                                 ECMObjectID objectID,
                                 enumPrivilegeType[] privileges)
        {
            ECMAPILog.LogEntry();
            string stringID = "";
            // A null object ID is sent to the server as an empty string instead of being rejected.
            if (objectID != null)
            {
                stringID = objectID.StringValue;
            }

            int retCode = 0;
            string retMessage = "";

            IECMInterface server = GetValidatedECMInterfaceForMethod("HasPrivilege");
            // The server's bool is the answer itself, so false means "no privilege" and is not an
            // error.
            bool retVal = server.HasPrivilege(ECM.m_magic,
                          m_connection.DomainID,
                          userID,
                          stringID,
                          privileges,
                          ref retCode,
                          ref retMessage);

            // Only a non-zero return code is treated as failure; the bool result is then passed
            // back unchanged.
            if (retCode != 0)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
            return retVal;
        }

        /**
         * This API will determine whether or not the user in question has
         * a privilege on the following object:
         * 
         *    UserID 
         *    ObjectID 
         *    One or more privileges, as defined in the PrivilegeType enumeration
         **/
        public bool HasPrivilege(string userID,
                                 ECMObjectID objectID,
                                 int[] privileges)
        {
            ECMAPILog.LogEntry();
            string stringID = "";
            if (objectID != null)
            {
                stringID = objectID.StringValue;
            }

            int retCode = 0;
            string retMessage = "";
            IECMInterface server = GetValidatedECMInterfaceForMethod("HasPrivilege_intarray");
            // Same as the enum-array overload, but the privileges are plain ints and the server
            // method is HasPrivilege_intarray.
            bool retVal = server.HasPrivilege_intarray(ECM.m_magic,
                          m_connection.DomainID,
                          userID,
                          stringID,
                          privileges,
                          ref retCode,
                          ref retMessage);

            if (retCode != 0)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
            return retVal;
        }

        /**
         * This API will determine whether or not the user in question has
         * a privilege on the following object:
         * 
         *    UserID 
         *    ObjectID 
         *    One or more privileges, as defined in the PrivilegeType enumeration
         **/
        public bool HasPrivilege(string userID,
                                 ECMObjectID objectID,
                                 Privileges privileges)
        {
            ECMAPILog.LogEntry();
            string stringID = "";
            if (objectID != null)
            {
                stringID = objectID.StringValue;
            }

            int retCode = 0;
            string retMessage = "";

            IECMInterface server = GetValidatedECMInterfaceForMethod("HasPrivilege_privilegesarray");
            // Same pattern again, with a Privileges value sent to HasPrivilege_privilegesarray.
            bool retVal = server.HasPrivilege_privilegesarray(ECM.m_magic,
                          m_connection.DomainID,
                          userID,
                          stringID,
                          privileges,
                          ref retCode,
                          ref retMessage);

            if (retCode != 0)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
            return retVal;
        }

        public IECMInterface GetValidatedECMInterfaceForMethod(string token,
                                                               string method)
        {
            ECMAPILog.LogEntry();
            // The token is checked with IsFriend first; a token that fails gets null instead of an
            // interface, so callers must check for null.
            if (!IsFriend(token))
            {
                ECMAPILog.LogExit();
                return null;
            }
            IECMInterface ret = GetValidatedECMInterfaceForMethod(method);
            ECMAPILog.LogExit();
            return ret;
        }

        /**
         * This API will add a record to the System Error Log table, which is used
         * by eCM to store error information to help users anticipate and identify 
         * problems.
         **/
        public void AddSystemErrorLogEntry(string applicationName,
                                           string computerName,
                                           int errorNumber,
                                           string errorDescription,
                                           string errorTimeIn,
                                           out bool isNewError,
                                           out int errorID,
                                           out string errorTimeOut,
                                           out int errorCount)
        {
            ECMAPILog.LogEntry();
            // The out values start at defaults before the server call, which then fills them.
            isNewError = false;
            errorID = 0;
            errorTimeOut = "";
            errorCount = 0;

            int retCode = 0;
            string retMessage = "";

            IECMInterface server = GetValidatedECMInterfaceForMethod("AddSystemErrorLog");
            // This call passes ECM.m_privateKey and takes no domain or user IDs from the
            // connection; its result is judged only by the return code.
            server.AddSystemErrorLog(ECM.m_magic,
                                     ECM.m_privateKey,
                                     applicationName,
                                     computerName,
                                     errorNumber,
                                     errorDescription,
                                     errorTimeIn,
                                     out isNewError,
                                     out errorID,
                                     out errorTimeOut,
                                     out errorCount,
                                     ref retCode,
                                     ref retMessage);

            if (retCode != 0)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
            return;
        }

        /**
         * This API will add a record to the User Configuration table, which is a 
         * single-instance table per user used by web dialogs to store client persistent 
         * information (such as control column widths, sort orders, etc).
         **/
        public void AddUserConfiguration(string userID,
                                         string configName,
                                         string configValue)
        {
            ECMAPILog.LogEntry();
            string domainID = "";
            // The domain comes from the current connection. An empty userID falls back to the
            // connection's user, and with no connection both stay as given, so domainID is empty.
            ECMConnection configuration = this.ECMConnection;
            if (configuration != null)
            {
                domainID = configuration.DomainID;
                if (userID.Length == 0)
                {
                    userID = configuration.UserID;
                }
            }
            IECMInterface server = GetValidatedECMInterfaceForMethod("AddUserConfiguration");

            int retCode = 0;
            string retMessage = "";
            // A false result raises an error. The record holds one value per configName for the
            // resolved user.
            bool retVal = server.AddUserConfiguration(ECM.m_magic,
                                                      domainID,
                                                      userID,
                                                      configName,
                                                      configValue,
                                                      ref retCode,
                                                      ref retMessage);
            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
        }

        /**
         * This API will delete a record to the User Configuration table, which is a 
         * single-instance table per user used by web dialogs to store client persistent 
         * information (such as control column widths, sort orders, etc).
         **/
        public void DeleteUserConfiguration(string userID,
                                            string configName)
        {
            ECMAPILog.LogEntry();
            string domainID = "";
            // Resolves the domain and user the same way as AddUserConfiguration, so an empty
            // userID targets the connection's own user.
            ECMConnection configuration = this.ECMConnection;
            if (configuration != null)
            {
                domainID = configuration.DomainID;
                if (userID.Length == 0)
                {
                    userID = configuration.UserID;
                }
            }
            IECMInterface server = GetValidatedECMInterfaceForMethod("DeleteUserConfiguration");

            int retCode = 0;
            string retMessage = "";
            // Removes the value stored under configName for the resolved user; a false result
            // raises an error.
            bool retVal = server.DeleteUserConfiguration(ECM.m_magic,
                                                         domainID,
                                                         userID,
                                                         configName,
                                                         ref retCode,
                                                         ref retMessage);
            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
        }

        /** This API is meant to replace the ReadApprovalFile method. */
        public void GetLoginXML(string loginID,
                                out string loginXML)
        {
            ECMAPILog.LogEntry();
            // The out parameter has to be assigned before it can be passed by ref to the server
            // below.
            loginXML = "";
            IECMInterface server = GetValidatedECMInterfaceForMethod("GetLoginXML");

            int retCode = 0;
            string retMessage = "";
            // Only loginID is sent with the call; no domain or user ID from the connection is
            // used.
            bool retVal = server.GetLoginXML(ECM.m_magic,
                                             loginID,
                                             ref loginXML,
                                             ref retCode,
                                             ref retMessage);
            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
        }

        /** Returns the metadata attributes as XML. */
        public string GetAllMetaAttributesAsXML(bool includeSynonyms)
        {
            ECMAPILog.LogEntry();
            string retXML = "";
            IECMInterface server = GetValidatedECMInterfaceForMethod("GetMetaDataAttributes");

            int retCode = 0;
            string retMessage = "";
            // Passes the domain ID together with the private key; includeSynonyms is forwarded
            // unchanged, and the XML comes back through retXML.
            bool retVal = server.GetMetaDataAttributes(ECM.m_magic,
                                                       m_connection.DomainID,
                                                       m_privateKey,
                                                       includeSynonyms,
                                                       ref retXML,
                                                       ref retCode,
                                                       ref retMessage);
            if (retVal != true)
            {
                ECMException.SetErrorDefaults(ref retCode, ref retMessage);
                ECMException.DoThrow(new ECMException(retCode, retMessage));
            }
            ECMAPILog.LogExit();
            return retXML;
        }
    }
}
