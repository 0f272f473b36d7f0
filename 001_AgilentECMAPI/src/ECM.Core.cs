using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// The core of ECM: its state, the connection, the interface manager that routes each method
    /// to its connector, the friend check, the factories and the chunk defaults.
    /// </summary>
    [GuidAttribute("7C978F9D-C585-402E-A768-D3BCBC8C78A9")]
    [ProgIdAttribute("Agilent.ECMAPI.ECM"),
    ClassInterfaceAttribute(ClassInterfaceType.None)]
    public partial class ECM : IECM, IECM_api
    {
        #region Private members

        // Token that every connector and every CustomSet_ method checks
        private const string m_magic = "71B847E1-4CD7-4759-BA11-4256FE313EE3";
        // Second key for the calls that act without a logged-in user
        private const string m_privateKey = "{B1410DE1-4EE3-4B25-AD15-674E55C7823C}";

        private ECMConnection m_connection = null;
        // Cached root list of GetFolderInfos
        private FolderInfos m_folders = null;
        private ECMInterfaceManager m_interfaceManager = null;
        // Server URL the connectors were last initialised with; null when they need it again
        private string m_initializedURL = null;
        private bool m_runningOnServer = false;

        private int m_chunkSizeFoldersDefault = 1000;
        private bool m_chunkFoldersByDefault = false;
        private int m_chunkSizeFilesDefault = 1000;
        private bool m_chunkFilesByDefault = false;
        private int m_chunkSizeFileActivityLogEntriesDefault = 1000;
        private bool m_chunkFileActivityLogEntriesByDefault = false;

        #endregion

        /// <summary>
        /// Reads the interface map and wires its connectors, so methods that need no connection
        /// work at once. An invalid map or a connector that can't be created throws.
        /// </summary>
        public ECM()
        {
            ECMAPILog.LogEntry();
            // The folder list reads the chunk defaults above, so it is created after them.
            m_folders = new FolderInfos(this);
            PrepECMInterfacesPreURL();
            ECMAPILog.LogExit();
        }

        #region Connection

        public ECMConnection ECMConnection
        {
            get { return m_connection; }
            set { ixECMConnection = value; }
        }

        internal bool IsRunningOnServer
        {
            get { return m_runningOnServer; }
        }

        public void RunningOnServer(bool value)
        {
            m_runningOnServer = value;
            if (m_interfaceManager != null)
            {
                m_interfaceManager.RunningOnServer(value);
            }
        }

        /// <summary>
        /// Called by the connection after logout: the cached folders go, and the connectors are
        /// initialised again before their next use.
        /// </summary>
        internal void internalConnectionClosed()
        {
            ECMAPILog.LogEntry();
            ClearFolderInfos();
            m_initializedURL = null;
            ECMAPILog.LogExit();
        }

        internal static bool IsFriend(string token)
        {
            return token != null && FriendAssemblies.Instance.Contains(token);
        }

        #endregion

        #region Interface manager

        /// <summary>
        /// Loads the interface map (ECMInterfaceMap.xml or the default map), creates its connectors
        /// and wires them to this instance. Throws when any step fails.
        /// </summary>
        private void PrepECMInterfacesPreURL()
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            m_initializedURL = null;
            m_interfaceManager = new ECMInterfaceManager(this);
            if (!m_interfaceManager.Initialize("", ref errorID, ref errorText) ||
                !m_interfaceManager.CallAll_WireToAPI(this))
            {
                if (errorID == 0)
                {
                    ECMResource.GetInfo(ECMErrorCode.ECMAPIFailedInit, ref errorID, ref errorText);
                }
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Initialises every connector with the server URL of the connection ("" without one).
        /// </summary>
        private void PrepIECMInterfacesPostURL()
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            string serverURL = (m_connection == null) ? "" : m_connection.ServerURL;
            if (!m_interfaceManager.CallAll_Initialize(this, serverURL, IsRunningOnServer, ref errorID, ref errorText))
            {
                if (errorID == 0)
                {
                    ECMResource.GetInfo(ECMErrorCode.FailedToInitAPIWithServerURL, ref errorID, ref errorText);
                }
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }
            m_initializedURL = serverURL;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// The connector that the map names for this method, initialised for the current server
        /// URL. Never returns null: it throws instead.
        /// </summary>
        public IECMInterface GetValidatedECMInterfaceForMethod(string method)
        {
            ECMAPILog.LogEntry();
            string serverURL = (m_connection == null) ? "" : m_connection.ServerURL;
            if (m_initializedURL != serverURL)
            {
                PrepIECMInterfacesPostURL();
            }
            IECMInterface ecmInterface = m_interfaceManager.GetECMInterfaceForMethod(method);
            if (ecmInterface == null)
            {
                int errorID = 0;
                string errorText = "";
                ECMResource.GetInfo(ECMErrorCode.ECMAPIFailedInit, ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText + ": " + method));
            }
            ECMAPILog.LogExit();
            return ecmInterface;
        }

        /// <summary>
        /// A new connector for this method, initialised for the given server URL, for the calls
        /// made before or outside a session (login, domains). Reports failure through the error
        /// outputs and a null result; never throws.
        /// </summary>
        internal IECMInterface CreateECMInterfaceForMethodAndInit(string method, string serverURL, ref int errorID, ref string errorText)
        {
            ECMAPILog.LogEntry();
            IECMInterface ecmInterface = null;
            try
            {
                ecmInterface = m_interfaceManager.CreateECMInterfaceForMethod(method);
                if (ecmInterface == null)
                {
                    ECMResource.GetInfo(ECMErrorCode.ECMAPIFailedInit, ref errorID, ref errorText);
                }
                else if (!ecmInterface.Initialize(m_magic, this, serverURL, IsRunningOnServer, ref errorID, ref errorText))
                {
                    ECMException.SetErrorDefaults(ref errorID, ref errorText);
                    ecmInterface = null;
                }
            }
            catch (Exception e)
            {
                errorID = (int)ECMErrorCode.GeneralException;
                errorText = e.Message;
                ecmInterface = null;
            }
            ECMAPILog.LogExit();
            return ecmInterface;
        }

        /// <summary>
        /// The utility component for file transfer and dialogs, initialised for the server URL of
        /// the connection. Throws when the component can't be created or initialised.
        /// </summary>
        internal ECMUtilityWrapper GetECMUtility()
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            ECMUtilityWrapper wrapper = new ECMUtilityWrapper(this);
            wrapper.ECMConnection = m_connection;
            if (!wrapper.IsValid())
            {
                ECMResource.GetInfo(ECMErrorCode.FailedToCreateCOMWrapper, ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }
            string serverURL = (m_connection == null) ? "" : m_connection.ServerURL;
            if (!wrapper.Initialize(serverURL, IsRunningOnServer, ref errorID, ref errorText))
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }
            ECMAPILog.LogExit();
            return wrapper;
        }

        #endregion

        #region Factory methods
        public IActivityLog Factory_IActivityLog()
        {
            return new ActivityLog(this, enumActivityLogType.AuditTrail);
        }
        public IActivityLogEntries Factory_IActivityLogEntries()
        {
            return new ActivityLogEntries(this);
        }
        public IActivityLogEntry Factory_IActivityLogEntry()
        {
            return new ActivityLogEntry(this);
        }
        public IAsyncSearchStatus Factory_IAsyncSearchStatus()
        {
            return new AsyncSearchStatus();
        }
        public IECMConnection Factory_IECMConnection()
        {
            ECMConnection connection = new ECMConnection();
            connection.ECMInstance = this;
            return connection;
        }
        public IECMException Factory_IECMException()
        {
            return new ECMException();
        }
        public IECMObjectID Factory_IECMObjectID()
        {
            return new ECMObjectID();
        }
        public IElectronicSignature Factory_IElectronicSignature()
        {
            return new ElectronicSignature(this);
        }
        public IElectronicSignatures Factory_IElectronicSignatures()
        {
            return new ElectronicSignatures(this);
        }
        public IFileActivityLog Factory_IFileActivityLog()
        {
            return new FileActivityLog(this);
        }
        public IFileActivityLogEntries Factory_IFileActivityLogEntries()
        {
            return new FileActivityLogEntries(this);
        }
        public IFileActivityLogEntry Factory_IFileActivityLogEntry()
        {
            return new FileActivityLogEntry(this);
        }
        public IFileFinder Factory_IFileFinder()
        {
            return new FileFinder(this);
        }
        public IFileGroupInfo Factory_IFileGroupInfo()
        {
            return new FileGroupInfo(this);
        }
        public IFileGroupInfos Factory_IFileGroupInfos()
        {
            return new FileGroupInfos(this);
        }
        public IFileInfo Factory_IFileInfo()
        {
            return new FileInfo(this);
        }
        public IFileInfos Factory_IFileInfos()
        {
            return new FileInfos(this);
        }
        public IFileKey Factory_IFileKey()
        {
            return new FileKey();
        }
        #endregion

        #region Chunk defaults
        public int ChunkSizeFoldersDefault
        {
            get { return m_chunkSizeFoldersDefault; }
            set { m_chunkSizeFoldersDefault = value; }
        }
        public bool ChunkFoldersByDefault
        {
            get { return m_chunkFoldersByDefault; }
            set { m_chunkFoldersByDefault = value; }
        }
        public int ChunkSizeFilesDefault
        {
            get { return m_chunkSizeFilesDefault; }
            set { m_chunkSizeFilesDefault = value; }
        }
        public bool ChunkFilesByDefault
        {
            get { return m_chunkFilesByDefault; }
            set { m_chunkFilesByDefault = value; }
        }
        public int ChunkSizeFileActivityLogEntriesDefault
        {
            get { return m_chunkSizeFileActivityLogEntriesDefault; }
            set { m_chunkSizeFileActivityLogEntriesDefault = value; }
        }
        public bool ChunkFileActivityLogEntriesByDefault
        {
            get { return m_chunkFileActivityLogEntriesByDefault; }
            set { m_chunkFileActivityLogEntriesByDefault = value; }
        }
        #endregion
    }
}
