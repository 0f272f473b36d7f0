using System;
using System.Reflection;

namespace Agilent.ECMAPI
{
	// This provides a wrapper so all ECM objects can access utility
	// methods related to RDS, for example
	internal class ECMUtilityWrapper
	{
		ECM m_ecm;
		ECMConnection m_connection;

        bool m_isValid;
        bool m_isInitialized;

        System.Type m_typeRDSHelper;
        object m_oRDSHelper;

        string m_serverURL;
        bool m_isServerSide;


        public ECM ECM { get{return m_ecm;} set{m_ecm=value;} }

        public ECMConnection ECMConnection { get{return m_connection;} set{m_connection=value;} }

        internal bool IsValid() { return m_isValid; }

        internal bool IsInitialized() { return m_isInitialized; }

        internal string ServerURL { get { return m_serverURL; } }

        public ECMUtilityWrapper(ECM ecm)
		{
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            m_isValid = false;
            m_isInitialized = false;
            m_serverURL = "";
			m_isServerSide = false;
            try
			{
                const string sProgID = "ECMAPIRDSHelper.RDSHelper";
                // A missing ProgID or a failed creation is swallowed. The wrapper then just stays
                // invalid, and nothing is thrown.
                m_typeRDSHelper = ProgIdActivator.GetTypeFromProgID(sProgID);
                if (m_typeRDSHelper != null)
                {
                    m_oRDSHelper = Activator.CreateInstance(m_typeRDSHelper);
                    if (m_oRDSHelper != null)
                    {
                        m_isValid = true;
                    }
                }
            }
            catch
            {
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Keeps the server URL and the server-side flag and initialises the helper component with
        /// them. The wrapper counts as initialised only when the component reports success.
        /// </summary>
        internal bool Initialize(string serverURL, bool serverSide, ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            m_serverURL = serverURL;
            m_isServerSide = serverSide;
            object[] args = new object[] { m_serverURL, m_isServerSide, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("Initialize", args, ref iErrorCode, ref sErrorMessage);
            m_isInitialized = bOK;
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Shows the electronic signature dialog for fileID. userID, location and reason receive
        /// what the signer entered.
        /// </summary>
        internal bool ShowESigDialog(string domainID, string userID, string fileID,
            ref string signerUserID, ref string location, ref string reason,
            ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, fileID, signerUserID, location, reason,
                iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("ShowESigDialog", args, ref iErrorCode, ref sErrorMessage, 3, 4, 5);
            signerUserID = Convert.ToString(args[3]);
            location = Convert.ToString(args[4]);
            reason = Convert.ToString(args[5]);
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Lets the user pick local files and adds them to targetFolderID. The component returns
        /// the IDs of the new files, and a FileInfo is added to fileInfos for each of them.
        /// </summary>
        internal bool AddFilesDialog(string domainID, string userID, string targetFolderID,
            ref FileInfos fileInfos, ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object oNewFileIDs = null;
            object[] args = new object[] { domainID, userID, targetFolderID, oNewFileIDs, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("AddFilesDialog", args, ref iErrorCode, ref sErrorMessage, 3);
            oNewFileIDs = args[3];
            if (bOK)
            {
                AddFileInfos(oNewFileIDs, fileInfos);
            }
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Adds the files at localFilePaths to targetFolderID without showing a file picker. The
        /// component returns the IDs of the new files, and a FileInfo is added to fileInfos for
        /// each of them.
        /// </summary>
        internal bool AddFilesDialogNoPicker(string domainID, string userID, string[] localFilePaths,
            string targetFolderID, ref FileInfos fileInfos, ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object oNewFileIDs = null;
            object[] args = new object[] { domainID, userID, localFilePaths, targetFolderID, oNewFileIDs,
                iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("AddFilesDialogNoPicker", args, ref iErrorCode, ref sErrorMessage, 4);
            oNewFileIDs = args[4];
            if (bOK)
            {
                AddFileInfos(oNewFileIDs, fileInfos);
            }
            ECMAPILog.LogExit();
            return bOK;
        }

        internal bool RetrieveAllFilesFromFolder(string domainID, string userID, string folderID,
            string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt,
            ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, folderID, targetFolder, recreateDirectoryStructure,
                overwriteWithoutPrompt, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("RetrieveAllFilesFromFolder", args, ref iErrorCode, ref sErrorMessage);
            ECMAPILog.LogExit();
            return bOK;
        }

        internal bool RetrieveAllFilesFromFolderDialog(string domainID, string userID, string folderID,
            string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt,
            ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, folderID, targetFolder, recreateDirectoryStructure,
                overwriteWithoutPrompt, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("RetrieveAllFilesFromFolderDialog", args, ref iErrorCode, ref sErrorMessage);
            ECMAPILog.LogExit();
            return bOK;
        }

        internal bool RetrieveFiles(string domainID, string userID, string[] fileIDs, string targetFolder,
            bool recreateDirectoryStructure, bool overwriteWithoutPrompt, ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, fileIDs, targetFolder, recreateDirectoryStructure,
                overwriteWithoutPrompt, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("RetrieveFiles", args, ref iErrorCode, ref sErrorMessage);
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Retrieves fileIDs through the dialog. targetFolder goes in as the suggested folder and
        /// comes back as the folder the user picked.
        /// </summary>
        internal bool RetrieveFilesDialog(string domainID, string userID, string[] fileIDs, ref string targetFolder,
            bool recreateDirectoryStructure, bool overwriteWithoutPrompt, ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, fileIDs, targetFolder, recreateDirectoryStructure,
                overwriteWithoutPrompt, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("RetrieveFilesDialog", args, ref iErrorCode, ref sErrorMessage, 3);
            targetFolder = Convert.ToString(args[3]);
            ECMAPILog.LogExit();
            return bOK;
        }

        internal bool CheckoutFilesDialog(string domainID, string userID, string[] fileIDs, string targetFolder,
            bool recreateDirectoryStructure, bool overwriteWithoutPrompt, bool dontGetLocalCopy,
            ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, fileIDs, targetFolder, recreateDirectoryStructure,
                overwriteWithoutPrompt, dontGetLocalCopy, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("CheckoutFilesDialog", args, ref iErrorCode, ref sErrorMessage);
            ECMAPILog.LogExit();
            return bOK;
        }

        internal bool CheckInFilesDialog(string domainID, string userID, string folderID, string[] fileIDs,
            ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, folderID, fileIDs, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("CheckInFilesDialog", args, ref iErrorCode, ref sErrorMessage);
            ECMAPILog.LogExit();
            return bOK;
        }

        internal bool GetFilesLinksDialog(string domainID, string userID, string[] fileIDs,
            ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, fileIDs, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("GetFilesLinksDialog", args, ref iErrorCode, ref sErrorMessage);
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Gets the links of fileIDs. linksCRLF receives them in one string, one link per line.
        /// </summary>
        internal bool GetFilesLinks(string domainID, string userID, string[] fileIDs, bool secure,
            string expiresDatetime, bool placeInClipboard, ref string linksCRLF,
            ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, fileIDs, secure, expiresDatetime, placeInClipboard,
                linksCRLF, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("GetFilesLinks", args, ref iErrorCode, ref sErrorMessage, 6);
            linksCRLF = Convert.ToString(args[6]);
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Shows the properties dialog of fileID in folder parentID. There are no error outputs;
        /// false means the dialog did not run.
        /// </summary>
        internal bool FilePropertiesDialog(string domainID, string userID, string fileID, string parentID)
        {
            ECMAPILog.LogEntry();
            if (IsValid() == false)
            {
                ECMAPILog.LogExit();
                return false;
            }
            object[] args = new object[] { domainID, userID, fileID, parentID };
            object oRetVal = InvokeRDSHelper("FilePropertiesDialog", args);
            bool bOK = CLSearchWrapper.ObjectReturnValueToBool(oRetVal);
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Shows the properties dialog of folderID, which sits at where/level in the
        /// location/cabinet/drawer/folder tree. retValue receives the dialog's answer. There are no
        /// error outputs; false means the dialog did not run.
        /// </summary>
        internal bool FolderPropertiesDialog(string domainID, string userID, string userName, string domainName,
            string serverName, string where, long level, string folderID, ref string retValue)
        {
            ECMAPILog.LogEntry();
            if (IsValid() == false)
            {
                ECMAPILog.LogExit();
                return false;
            }
            object[] args = new object[] { domainID, userID, userName, domainName, serverName, where, level,
                folderID, retValue };
            object oRetVal = InvokeRDSHelper("FolderPropertiesDialog", args, 8);
            retValue = Convert.ToString(args[8]);
            bool bOK = CLSearchWrapper.ObjectReturnValueToBool(oRetVal);
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Shows the clone dialog for the folder at localPath. newName receives the name of the
        /// new folder and wasCancelled whether the user cancelled.
        /// </summary>
        internal bool CloneFolderDialog(string domainID, string userID, string localPath, ref string newName,
            ref bool wasCancelled, ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, localPath, newName, wasCancelled, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("CloneFolderDialog", args, ref iErrorCode, ref sErrorMessage, 3, 4);
            newName = Convert.ToString(args[3]);
            wasCancelled = Convert.ToBoolean(args[4]);
            ECMAPILog.LogExit();
            return bOK;
        }

        internal bool RekeyDialog(string domainID, string userID, string[] folderAndFileIDs,
            ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, folderAndFileIDs, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("RekeyDialog", args, ref iErrorCode, ref sErrorMessage);
            ECMAPILog.LogExit();
            return bOK;
        }

        internal bool Rekey(string domainID, string userID, string[] folderAndFileIDs,
            ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, folderAndFileIDs, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("Rekey", args, ref iErrorCode, ref sErrorMessage);
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Shows the move dialog for the folder sourceID of type objectType. targetID goes in as
        /// the suggested target and comes back as the chosen one. The component's own result
        /// object is returned as it is (the caller compares its text with "TRUE"); a missing
        /// result comes back as false.
        /// </summary>
        internal object MoveFolderDialog(string domainID, string userID, string sourceID, int objectType,
            ref string targetID, ref bool retBool, ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            if (IsValid() == false)
            {
                ECMResource.GetInfo(ECMErrorCode.FailedToCreateCOMWrapper, ref iErrorCode, ref sErrorMessage);
                ECMAPILog.LogExit();
                return false;
            }
            object[] args = new object[] { domainID, userID, sourceID, objectType, targetID, retBool,
                iErrorCode, sErrorMessage };
            object oRetVal = InvokeRDSHelper("MoveFolderDialog", args, 4, 5, 6, 7);
            targetID = Convert.ToString(args[4]);
            retBool = Convert.ToBoolean(args[5]);
            iErrorCode = Convert.ToInt32(args[6]);
            sErrorMessage = Convert.ToString(args[7]);
            if (oRetVal == null)
            {
                oRetVal = false;
            }
            if (oRetVal.ToString().ToUpper() != "TRUE" && iErrorCode == 0)
            {
                iErrorCode = (int)ECMErrorCode.UnknownError;
                sErrorMessage = "MoveFolderDialog failed in ECMAPIRDSHelper.";
            }
            ECMAPILog.LogExit();
            return oRetVal;
        }

        /// <summary>
        /// Shows the move dialog for fileIDs. targetID goes in as the suggested target folder and
        /// comes back as the chosen one.
        /// </summary>
        internal bool MoveFilesDialog(string domainID, string userID, string[] fileIDs, ref string targetID,
            ref bool retBool, ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            object[] args = new object[] { domainID, userID, fileIDs, targetID, retBool, iErrorCode, sErrorMessage };
            bool bOK = CallRDSHelper("MoveFilesDialog", args, ref iErrorCode, ref sErrorMessage, 3, 4);
            targetID = Convert.ToString(args[3]);
            retBool = Convert.ToBoolean(args[4]);
            ECMAPILog.LogExit();
            return bOK;
        }

        //---------------------
        // Calls methodName on the helper component late-bound. refSlots are the positions in args
        // the component writes back, marked so that a real COM object returns them too; args holds
        // the returned values afterwards.
        private object InvokeRDSHelper(string methodName, object[] args, params int[] refSlots)
        {
            ParameterModifier mods = new ParameterModifier(args.Length);
            foreach (int slot in refSlots)
            {
                mods[slot] = true;
            }
            return m_typeRDSHelper.InvokeMember(methodName, BindingFlags.InvokeMethod, null,
                m_oRDSHelper, args, new ParameterModifier[] { mods }, null, null);
        }

        // Calls methodName on the helper component, when there is one, with args whose last two
        // slots are the error code and message; copies them back into the error outputs. refSlots
        // are the other positions the component writes back.
        private bool CallRDSHelper(string methodName, object[] args, ref int iErrorCode, ref string sErrorMessage,
            params int[] refSlots)
        {
            if (IsValid() == false)
            {
                ECMResource.GetInfo(ECMErrorCode.FailedToCreateCOMWrapper, ref iErrorCode, ref sErrorMessage);
                return false;
            }
            int n = args.Length;
            int[] slots = new int[refSlots.Length + 2];
            refSlots.CopyTo(slots, 0);
            slots[refSlots.Length] = n - 2;
            slots[refSlots.Length + 1] = n - 1;
            object oRetVal = InvokeRDSHelper(methodName, args, slots);
            iErrorCode = Convert.ToInt32(args[n - 2]);
            sErrorMessage = Convert.ToString(args[n - 1]);
            return ResultToBool(methodName, oRetVal, ref iErrorCode, ref sErrorMessage);
        }

        // A false result that comes back without an error code gets -1 and a message naming the
        // call, so the caller always has an error to report.
        private bool ResultToBool(string methodName, object oRetVal, ref int iErrorCode, ref string sErrorMessage)
        {
            bool bOK = CLSearchWrapper.ObjectReturnValueToBool(oRetVal);
            if (bOK == false && iErrorCode == 0)
            {
                iErrorCode = (int)ECMErrorCode.UnknownError;
                sErrorMessage = methodName + " failed in ECMAPIRDSHelper.";
            }
            return bOK;
        }

        // Adds a FileInfo, with its details read from the server, to fileInfos for each ID in
        // oFileIDs, the array of new file IDs that the add dialogs return.
        private void AddFileInfos(object oFileIDs, FileInfos fileInfos)
        {
            Array fileIDs = oFileIDs as Array;
            if (fileIDs == null)
            {
                return;
            }
            foreach (object oFileID in fileIDs)
            {
                string fileID = Convert.ToString(oFileID);
                if (fileID.Length > 0)
                {
                    FileInfo fileInfo = new FileInfo(m_ecm);
                    fileInfo.ID.StringValue = fileID;
                    fileInfo.GetDetails();
                    fileInfos.Add(fileInfo);
                }
            }
        }

	}
}
