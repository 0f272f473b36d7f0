using System;
using System.IO;

namespace Agilent.ECMAPI
{
    public partial class ECM : IECM, IECM_api
    {
        public void ixIsFileInCacheForGroup(IECMObjectID fileID, string groupID, out Boolean fileInCache, out string fileError)
        {
            // An out parameter must be assigned before the call in case of an exception. The real
            // value comes from IsFileInCacheForGroup.
            fileInCache = false;
            IsFileInCacheForGroup((ECMObjectID)fileID, groupID, out fileInCache, out fileError);
        }
        
        /// <summary>
        /// Determines if the file is in the staging cache and is marked current for the specified group.
        /// </summary>
        /// <param name="fileID">The FileID.</param>
        /// <param name="groupID">The GroupID (blank for all groups).</param>
        /// <param name="fileInCache">Return value - True if the file is in cache and marked current else is False.</param>
        /// <param name="fileError">If there is an error, the specific error for the file or null if there is no specific error.</param>
        public void IsFileInCacheForGroup(ECMObjectID fileID, string groupID, out Boolean fileInCache, out string fileError)
        {
            ECMAPILog.LogEntry();
            fileInCache = false;
            fileError = "";
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("IsFileInCacheForGroup");

            // An empty groupID checks the file against all groups. fileError may carry a
            // file-specific message even when the call succeeds.
            bool lSuccess = lInterface.IsFileInCacheForGroup(m_magic, m_connection.DomainID, m_connection.UserID, fileID, groupID, out fileInCache, out fileError, ref lErrorCode, ref lErrorMessage);

            // This throws when the call reports failure or when it returns a nonzero error code,
            // even if the call itself succeeded.
            if ((!lSuccess) || (lErrorCode != 0))
            {
                // SetErrorDefaults fills in a code and message when the server left them empty, so
                // the exception always carries something.
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }

        public void ixUpdateFileInCache(IECMObjectID fileID, out Boolean fileInCache)
        {
            fileInCache = false;
            UpdateFileInCache((ECMObjectID)fileID, out fileInCache);
        }
        
        /// <summary>
        /// Verifies if the file is in the staging cache.  If so, verifies the time and md5 checksum value of the file.  If the file is in
        /// the staging cache and it matches the file from the server based on the time and md5 checksum then fileInCache is True else it is False 
        /// and the file is deleted from the staging cache.
        /// </summary>
        /// <param name="fileID">The FileID.</param>
        /// <param name="fileInCache">Return value - True if the file is in cache and marked current else is False.</param>
        public void UpdateFileInCache(ECMObjectID fileID, out Boolean fileInCache)
        {
            ECMAPILog.LogEntry();
            fileInCache = false;
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("UpdateFileInCache");

            // The server compares the time and checksum with the cached copy and may delete that
            // copy. So fileInCache false can mean the file was just removed from the cache.
            bool lSuccess = lInterface.UpdateFileInCache(m_magic, m_connection.DomainID, m_connection.UserID, fileID, out fileInCache, ref lErrorCode, ref lErrorMessage);

            if ((!lSuccess) || (lErrorCode != 0))
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }

        public void ixGetSecureFileDownload(IECMObjectID fileID, out string url)
        {
            url = "";
            GetSecureFileDownload((ECMObjectID)fileID, out url);
        }

        /// <summary>
        /// When called, this will send a command to ECM to create a unique key for the specified file and user.
        /// It returns a URL that is formatted to download the file from ECM directly.
        /// </summary>
        /// <param name="fileID">Typically munged from fileInfo.ID.</param>
        /// <param name="url">String that represents the direct download URL.</param>
        public void GetSecureFileDownload(ECMObjectID fileID, out string url)
        {
            ECMAPILog.LogEntry();

            url = "";
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("GetSecureFileDownload");

            // The server creates a per-user, per-file key that is embedded in the returned url.
            bool lSuccess = lInterface.GetSecureFileDownload(m_magic, m_connection.DomainID, m_connection.UserID, fileID, out url, ref lErrorCode, ref lErrorMessage);

            if ((!lSuccess) || (lErrorCode != 0))
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Adds local configuration data.
        /// </summary>
        /// <param name="configName">Name of configuration.</param>
        /// <param name="configValue">Value of configuration.</param>
        /// <param name="dataType">Datatype of configuration.</param>
        /// <param name="encrypt">Set to True if configuration needs to be encyrpted on ECM server else False.</param>
        public void AddLocalConfiguration(string configName, string configValue, enumLocalConfigurationType dataType, bool encrypt)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";
            string lDomainID = "";
            // A missing connection leaves the domain empty, which is rejected below before any
            // server call.
            if (ECMConnection != null)
            {
                lDomainID = ECMConnection.DomainID;
            }

            // With no domain, this throws a default error. Here both lErrorCode and lErrorMessage
            // are still unset, so the default values are used.
            if (lDomainID.Length == 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("AddLocalConfiguration");

            // Local configuration calls use m_privateKey in addition to m_magic, unlike the file
            // and user calls.
            bool lSuccess = lInterface.AddLocalConfiguration(m_magic, m_privateKey, lDomainID, configName, configValue, dataType, encrypt, ref lErrorCode, ref lErrorMessage);

            // Only lSuccess is checked here, so a nonzero error code with lSuccess true does not
            // throw.
            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Updates local configuration data for specified domainID.
        /// </summary>
        /// <param name="configName">Name of configuration.</param>
        /// <param name="configValue">Value of configuration.</param>
        /// <param name="dataType">Datatype of configuration.</param>
        /// <param name="encrypt">Set to True if configuration needs to be encyrpted on ECM server else False.</param>
        public void UpdateLocalConfiguration(string configName, string configValue, enumLocalConfigurationType dataType, bool encrypt)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";
            string lDomainID = "";
            if (ECMConnection != null)
            {
                lDomainID = ECMConnection.DomainID;
            }

            if (lDomainID.Length == 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("UpdateLocalConfiguration");

            bool lSuccess = lInterface.UpdateLocalConfiguration(m_magic, m_privateKey, lDomainID, configName, configValue, dataType, encrypt, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Deletes local configuration for the specified domainID.
        /// </summary>
        /// <param name="configName">Name of configuration.</param>
        public void DeleteLocalConfiguration(string configName)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";
            string lDomainID = "";
            if (ECMConnection != null)
            {
                lDomainID = ECMConnection.DomainID;
            }

            if (lDomainID.Length == 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("DeleteLocalConfiguration");

            bool lSuccess = lInterface.DeleteLocalConfiguration(m_magic, m_privateKey, lDomainID, configName, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Returns a instance of LocalConfiguration for the specified configName.  
        /// If the specified configName is not found then the returned instance of LocalConfiguration is Nothing.
        /// </summary>
        /// <param name="configName">Name of local configuration.</param>
        /// <param name="decrypt">Set to True if configuration value is to be decrypted else set to False.</param>
        /// <returns></returns>
        public LocalConfiguration GetLocalConfiguration(string configName, bool decrypt)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";
            string lDomainID = "";
            // ECMConnection is read without the null check the other configuration methods use.
            lDomainID = ECMConnection.DomainID;
            if (lDomainID.Length == 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("GetLocalConfiguration");
            // The server fills this instance in place, and this same instance is always returned
            // to the caller.
            LocalConfiguration localConfiguration = new LocalConfiguration();
            bool lSuccess = lInterface.GetLocalConfiguration(m_magic, m_privateKey, lDomainID, configName, decrypt, localConfiguration, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
            return localConfiguration;
        }

        /// <summary>
        /// Adds Global configuration.
        /// </summary>
        /// <param name="configName">Name of configuration.</param>
        /// <param name="configValue">Value of configuration.</param>
        /// <param name="dataType">Datatype of configuration.</param>
        /// <param name="encrypt">Set to True if configuration needs to be encrypted on ECM server else False.</param>
        public void AddGlobalConfiguration(string configName, string configValue, enumGlobalConfigurationType dataType, bool encrypt)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";
            string lDomainID = "";
            if (ECMConnection != null)
            {
                lDomainID = ECMConnection.DomainID;
            }

            if (lDomainID.Length == 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("AddGlobalConfiguration");

            bool lSuccess = lInterface.AddGlobalConfiguration(m_magic, m_privateKey, lDomainID, configName, configValue, dataType, encrypt, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Updates Global configuration data for specified domainID.
        /// </summary>
        /// <param name="configName">Name of configuration.</param>
        /// <param name="configValue">Value of configuration.</param>
        /// <param name="dataType">Datatype of configuration.</param>
        /// <param name="encrypt">Set to True if configuration needs to be encyrpted on ECM server else False.</param>
        public void UpdateGlobalConfiguration(string configName, string configValue, enumGlobalConfigurationType dataType, bool encrypt)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";
            string lDomainID = "";
            if (ECMConnection != null)
            {
                lDomainID = ECMConnection.DomainID;
            }

            if (lDomainID.Length == 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("UpdateGlobalConfiguration");

            bool lSuccess = lInterface.UpdateGlobalConfiguration(m_magic, m_privateKey, lDomainID, configName, configValue, dataType, encrypt, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Deletes Global configuration for the specified domainID.
        /// </summary>
        /// <param name="configName">Name of configuration.</param>
        public void DeleteGlobalConfiguration(string configName)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";
            string lDomainID = "";
            if (ECMConnection != null)
            {
                lDomainID = ECMConnection.DomainID;
            }

            if (lDomainID.Length == 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("DeleteGlobalConfiguration");

            bool lSuccess = lInterface.DeleteGlobalConfiguration(m_magic, m_privateKey, lDomainID, configName, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Returns a instance of GlobalConfiguration for the specified configName.  
        /// If the specified configName is not found then the returned instance of GlobalConfiguration is Nothing.
        /// </summary>
        /// <param name="configName">Name of Global configuration.</param>
        /// <param name="decrypt">Set to True if configuration value is to be decrypted else set to False.</param>
        /// <returns></returns>
        public GlobalConfiguration GetGlobalConfiguration(string configName, bool decrypt)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";
            string lDomainID = "";
            // ECMConnection is read here without the null check the other configuration methods
            // use.
            lDomainID = ECMConnection.DomainID;
            if (lDomainID.Length == 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("GetGlobalConfiguration");
            // The server fills this instance in place before it is returned.
            GlobalConfiguration globalConfiguration = new GlobalConfiguration();
            bool lSuccess = lInterface.GetGlobalConfiguration(m_magic, m_privateKey, lDomainID, configName, decrypt, globalConfiguration, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
            return globalConfiguration;
        }

        public GeneralConfiguration GetGeneralConfiguration(string domainID, string userID)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            // An empty domainID or userID falls back to the current connection. If there is no
            // connection, the value stays empty and is rejected below.
            if (domainID.Length == 0)
            {
                if (ECMConnection != null)
                {
                    domainID = ECMConnection.DomainID;
                }
            }
            if (userID.Length == 0)
            {
                if (ECMConnection != null)
                {
                    userID = ECMConnection.UserID;
                }
            }

            // This throws unless both identifiers are known, whether passed in or taken from the
            // connection.
            if (domainID.Length == 0 || userID.Length == 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("GetGeneralConfiguration");
            GeneralConfiguration generalConfiguration = new GeneralConfiguration();

            // No private key is passed here, unlike the local and global configuration calls.
            bool lSuccess = lInterface.GetGeneralConfiguration(m_magic, domainID, userID, generalConfiguration, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
            return generalConfiguration;
        }

        public void UpdateGeneralConfiguration(GeneralConfiguration generalConfiguration)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("UpdateGeneralConfiguration");

            // The whole object is sent as given. No domain or user is added from the connection.
            bool lSuccess = lInterface.UpdateGeneralConfiguration(m_magic, generalConfiguration, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
        }


        public void ixAddSystemUDK(ISystemUDK systemUDK)
        {
            // The cast throws InvalidCastException for any ISystemUDK implementation that is not
            // SystemUDK. The same holds for each ix wrapper's cast.
            AddSystemUDK((SystemUDK)systemUDK);
        }
        /// <summary>
        /// Adds a new a new SYSTEM User Defined Attribute (system UDK).
        /// </summary>
        /// <param name="systemUDK">System UDK information to be added.</param>
        /// <remarks>Note that the new system UDK will be created with a new unique ID.</remarks>
        public void AddSystemUDK(SystemUDK systemUDK)
        {

            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            // A name made only of whitespace counts as missing and is rejected before the server
            // call.
            if (systemUDK.AttributeName.Trim().Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.NameIsMissing, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("AddSystemUDK");

            // The server gives the new attribute its own ID, whatever ID the object held.
            bool lSuccess = lInterface.AddSystemUDK(m_magic, m_connection.DomainID, m_connection.UserID, systemUDK, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        public void ixUpdateSystemUDK(ISystemUDK systemUDK)
        {
            UpdateSystemUDK((SystemUDK)systemUDK);
        }

        /// <summary>
        /// Updates the specified system UDK with the specified system UDK information. 
        /// </summary>
        /// <param name="systemUDK">System UDK to update and the new system UDK information to use.</param>
        /// <remarks>If the ID is not specified in the specified information, an exception will be thrown.
        /// This can only be used to update an existing system UDK.</remarks>
        public void UpdateSystemUDK(SystemUDK systemUDK)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("UpdateSystemUDK");

            bool lSuccess = lInterface.UpdateSystemUDK(m_magic, m_connection.DomainID, m_connection.UserID, systemUDK, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        public void ixDeleteSystemUDK(ISystemUDK systemUDK, string reason)
        {
            DeleteSystemUDK((SystemUDK)systemUDK, reason);
        }
        /// <summary>
        /// Deletes the specified system UDK.
        /// </summary>
        /// <param name="systemUDK">System UDK to delete.</param>
        /// <param name="reason">Reason for deleting the system UDK.</param>
        /// <remarks>If the ID is not specified in the specified information, an exception will be thrown.</remarks>
        public void DeleteSystemUDK(SystemUDK systemUDK, string reason)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("DeleteSystemUDK");

            // The reason is passed to the server along with the attribute.
            bool lSuccess = lInterface.DeleteSystemUDK(m_magic, m_connection.DomainID, m_connection.UserID, systemUDK, reason, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        public void ixAddAttributeToFolder(IECMObjectID folderID, int attributeID)
        {
            AddAttributeToFolder((ECMObjectID)folderID, attributeID);
        }
        /// <summary>
        /// Assigns a attribute to specified folder.
        /// </summary>
        /// <param name="folderID">The Folder to add the atttribute to.</param>
        /// <param name="attributeID">The attribute ID to assign to the folder.</param>
        public void AddAttributeToFolder(ECMObjectID folderID, int attributeID)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("AddAttributeToFolder");

            // attributeID is passed as given, with no local check.
            bool lSuccess = lInterface.AddAttributeToFolder(m_magic, m_connection.DomainID, m_connection.UserID, folderID, attributeID, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        public void ixRemoveAttributeFromFolder(IECMObjectID folderID, int attributeID)
        {
            RemoveAttributeFromFolder((ECMObjectID)folderID, attributeID);
        }
        /// <summary>
        /// Removes a attribute from specified folder.
        /// </summary>
        /// <param name="folderID">The Folder to remove the atttribute from.</param>
        /// <param name="attributeID">The attribute ID to remove from the folder.</param>
        public void RemoveAttributeFromFolder(ECMObjectID folderID, int attributeID)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("RemoveAttributeFromFolder");

            bool lSuccess = lInterface.RemoveAttributeFromFolder(m_magic, m_connection.DomainID, m_connection.UserID, folderID, attributeID, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        public Boolean ixDoesFileExist(IECMObjectID fileID)
        {
            return DoesFileExist((ECMObjectID)fileID);
        }
        /// <summary>
        /// Checks the file in the data store without updating the release status (doing a file info request).
        /// </summary>
        /// <param name="fileID">The File to check.</param>
        public Boolean DoesFileExist(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            bool result = false;

            // Do not use a static instance of FileInfo on this page. This function could be called in a 
            // LC scripting context in the same page where FileInfo is used so you will have slowdowns or
            // worse completely clobber the caller.
            try
            {
                // A fresh FileInfo is made on each call so that this check cannot disturb a
                // FileInfo the calling script is already using.
                FileInfo aInfo = new FileInfo(this);    // Make new object.

                aInfo.ID.StringValue = fileID.StringValue;      // Specify ID.
                // GetDetails fills the object from the server. Any ECMException it raises is
                // caught below and treated as "does not exist".
                aInfo.GetDetails();                             // Get details.

                string s = aInfo.OriginalName;      // Always defined, even if only the ID was specified on input (using GetDetails).
                // An empty OriginalName is also reported as "does not exist", even when no
                // exception was raised.
                if (s.Length > 0)                   // Something was returned above (not used).
                {
                    result = true;                  // File exists.
                }
            }
            catch (ECMException)
            {
                // Assume file does not exist. It can be any kind of error and there's no need to rethrow the
                // exception, i.e. simply return false.
                result = false;            
            }

            ECMAPILog.LogExit();
            return result;
        }

        public Boolean ixDoesFolderExist(IECMObjectID folderID)
        {
            return DoesFolderExist((ECMObjectID)folderID);
        }
        /// <summary>
        /// Checks the folder in the data store without updating the release status (doing a file info request).
        /// </summary>
        /// <param name="folderID">The Folder to check.</param>
        /// <returns>True if the folder exists.</returns>
        public Boolean DoesFolderExist(ECMObjectID folderID)
        {
            ECMAPILog.LogEntry();
            bool folderExists = false;

            // Do not use a static instance of FileInfo on this page. This function could be called in a 
            // LC scripting context in the same page where FileInfo is used so you will have slowdowns or
            // worse completely clobber the caller.
            try
            {
                // A fresh FolderInfo is used for the same reason as in DoesFileExist.
                FolderInfo aInfo = new FolderInfo(this);    // Make new object.

                aInfo.ID.StringValue = folderID.StringValue;      // Specify ID.
                aInfo.GetDetails();                             // Get details.

                string s = aInfo.Name;              // Always defined, even if only the ID was specified on input (using GetDetails).
                // An empty Name counts as a missing folder.
                if (s.Length > 0)                   // Something was returned above (not used).
                {
                    folderExists = true;            // Folder exists.
                }
            }
            catch (ECMException)
            {
                // Assume file does not exist. It can be any kind of error and there's no need to rethrow the
                // exception, i.e. simply return false.
                folderExists = false;
            }

            ECMAPILog.LogExit();
            return folderExists;
        }

        /// <summary>
        /// Adds a group.
        /// </summary>
        /// <param name="groupInfo">The GroupInfo of the group to add.</param>
        /// <remarks> All details of the group must be populated.</remarks>
        public void ixAddGroup(IGroupInfo groupInfo)
        {
            AddGroup((GroupInfo)groupInfo);
        }
        /// <summary>
        /// Adds a group.
        /// </summary>
        /// <param name="groupInfo">The GroupInfo of the group to add.</param>
        /// <remarks> All details for the group must be defined.</remarks>
        public void AddGroup(GroupInfo groupInfo)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            // true selects the validation rules for a new group; UpdateGroup passes false.
            internalValidateGroupInfoAndThrow(groupInfo, true);
            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("AddGroup");

            bool lSuccess = lInterface.AddGroup(m_magic, m_connection.DomainID, m_connection.UserID, groupInfo, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        public void ixUpdateGroup(IGroupInfo groupInfo)
        {
            UpdateGroup((GroupInfo)groupInfo);
        }

        /// <summary>
        /// Updates the group with new details specified in GroupInfo.
        /// </summary>
        /// <param name="groupInfo">The GroupInfo to update.</param>
        /// <remarks> Password field is not stored in .Net so it cannot be changed and will be ignored.</remarks>
        public void UpdateGroup(GroupInfo groupInfo)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            // false selects the rules for an existing group.
            internalValidateGroupInfoAndThrow(groupInfo, false);
            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("UpdateGroup");

            bool lSuccess = lInterface.UpdateGroup(m_magic, m_connection.DomainID, m_connection.UserID, groupInfo, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }


        public void ixDeleteGroup(IGroupInfo groupInfo)
        {
            DeleteGroup((GroupInfo)groupInfo);
        }
        /// <summary>
        /// Deletes the specified group.
        /// </summary>
        /// <param name="groupInfo">The GroupInfo of the group to be deleted.</param>
        public void DeleteGroup(GroupInfo groupInfo)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("DeleteGroup");

            bool lSuccess = lInterface.DeleteGroup(m_magic, m_connection.DomainID, m_connection.UserID, groupInfo, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Adds a user.
        /// </summary>
        /// <param name="userInfo">The UserInfo of the user to add.</param>
        /// <remarks> All details of the user must be populated.</remarks>
        public void ixAddUser(IUserInfo userInfo)
        {
            AddUser((UserInfo)userInfo);
        }
        /// <summary>
        /// Adds a user.
        /// </summary>
        /// <param name="userInfo">The UserInfo of the user to add.</param>
        /// <remarks> All details of the user must be populated.</remarks>
        public void AddUser(UserInfo userInfo)
        {

            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            // true selects the validation rules for a new user.
            internalValidateUserInfoAndThrow(userInfo, true);
            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("AddUser");

            bool lSuccess = lInterface.AddUser(m_magic, m_connection.DomainID, m_connection.UserID, userInfo, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        public void ixUpdateUser(IUserInfo userInfo)
        {
            UpdateUser((UserInfo)userInfo);
        }

        /// <summary>
        /// Updates the user with new details specified in UserInfo.
        /// </summary>
        /// <param name="userInfo">The UserInfo to update.</param>
        /// <remarks> If password field is blank then the existing password is retained.</remarks>
        public void UpdateUser(UserInfo userInfo)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            // false selects the update rules. A blank password keeps the existing one, as the
            // summary states.
            internalValidateUserInfoAndThrow(userInfo, false);
            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("UpdateUser");

            bool lSuccess = lInterface.UpdateUser(m_magic, m_connection.DomainID, m_connection.UserID, userInfo, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        public void ixAddUserToGroup(IUserInfo userInfo, IGroupInfo groupInfo)
        {
            AddUserToGroup((UserInfo)userInfo, (GroupInfo)groupInfo);
        }

        /// <summary>
        /// Adds the user to group.
        /// </summary>
        /// <param name="userInfo">The UserInfo of the user to add to the group.</param>
        /// <param name="groupInfo">The GroupInfo of the group.</param>
        public void AddUserToGroup(UserInfo userInfo, GroupInfo groupInfo)
        {

            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("AddUserToGroup");

            bool lSuccess = lInterface.AddUserToGroup(m_magic, m_connection.DomainID, m_connection.UserID, userInfo, groupInfo, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        public void ixRemoveUserFromGroup(IUserInfo userInfo, IGroupInfo groupInfo)
        {
            RemoveUserFromGroup((UserInfo)userInfo, (GroupInfo)groupInfo);
        }

        /// <summary>
        /// Removes the user from group.
        /// </summary>
        /// <param name="userInfo">The UserInfo of the user to remove from the group.</param>
        /// <param name="groupInfo">The GroupInfo of the group.</param>
        public void RemoveUserFromGroup(UserInfo userInfo, GroupInfo groupInfo)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("RemoveUserFromGroup");

            bool lSuccess = lInterface.RemoveUserFromGroup(m_magic, m_connection.DomainID, m_connection.UserID, userInfo, groupInfo, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Determines if the specified user is an administrator.
        /// </summary>
        /// <param name="fullUserIDToCheck">The user name of the user to check.</param>
        /// <returns>True if the specified user is an administrator.</returns>
        /// <remarks> The user ID must be fully specified including the group ID.</remarks>
        /// <example>
        /// This example determines if the user 'someuser' is an administrator.
        /// <code>
        /// response.write(ecm.IsUserAdministrator("domainname\\someuser"));
        /// </code>
        /// </example>
        public Boolean IsUserAdministrator(string fullUserIDToCheck)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("IsUserAdministrator");

            bool lResult = lInterface.IsUserAdministrator(m_magic, m_connection.DomainID, m_connection.UserID, fullUserIDToCheck, ref lErrorCode, ref lErrorMessage);

            // Only the error code decides whether this throws. A false result with code 0 simply
            // means "not an administrator".
            if (lErrorCode != 0)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            ECMAPILog.LogExit();
            return lResult;
        }

        /// <summary>
        /// Assigns a user-based access role for a folder. The access role determines user's permissions on the folder.
        /// </summary>
        /// <param name="domainName">Name of the domain to which the user belongs.</param>
        /// <param name="userID">User ID.</param>
        /// <param name="folderID">The Folder ID.</param>
        /// <param name="roleID">The Role ID.</param>
        public void AddUserAccessToFolder(string domainName, string userID, ECMObjectID folderID, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();

            // Preprocess domain name.
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            int lErrorCode = 0;
            string lErrorMessage = "";

            // The interface is looked up by the server-side method name, which differs from this
            // wrapper's name. The same name is used by the group variant.
            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("AddLCDFAccess");

            // Validate arguments.
            if (folderID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.CantDetermineFolderID, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            // An empty role ID fails with its own error code, so callers can tell it apart from a
            // missing folder.
            if (roleID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.RoleIDIsMissing, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            // Add the new access. Replace either the specific access or the last all folder access (which will
            // return an appropriate error) or simply continue adding the new access.
            string updatedAccessRightsString = "";
            // "u" marks the target as a user; the group variant passes "g" to the same server
            // call. The server fills updatedAccessRightsString, but this method discards it and
            // returns nothing to the caller.
            bool lSuccess = lInterface.AddLCDFAccess(m_magic, m_connection.DomainID, m_connection.UserID, domainName, userID, "u", roleID, folderID, ref updatedAccessRightsString, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Assigns a group-based access role for a folder. The access role determines all users in the group permissions on the folder.
        /// </summary>
        /// <param name="domainName">Name of the domain to which the group belongs.</param>
        /// <param name="groupID">Group ID.</param>
        /// <param name="folderID">The Folder ID.</param>
        /// <param name="roleID">The Role ID.</param>
        public void AddGroupAccessToFolder(string domainName, string groupID, ECMObjectID folderID, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();

            // Preprocess domain name.
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("AddLCDFAccess");

            // Validate arguments.
            if (folderID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.CantDetermineFolderID, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            if (roleID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.RoleIDIsMissing, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            // Add the new access. Replace either the specific access or the last all folder access (which will
            // return an appropriate error) or simply continue adding the new access.
            string updatedAccessRightsString = "";
            // "g" marks groupID as a group. Apart from this flag, the call is the same as the user
            // variant.
            bool lSuccess = lInterface.AddLCDFAccess(m_magic, m_connection.DomainID, m_connection.UserID, domainName, groupID, "g", roleID, folderID, ref updatedAccessRightsString, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Removes the specified user-based access role from the specified folder.
        /// </summary>
        /// <param name="domainName">Name of the domain to which the user belongs.</param>
        /// <param name="userID">User ID.</param>
        /// <param name="folderID">The Folder to remove the access from.</param>
        /// <param name="roleID">The Role ID to remove.</param>
        public void RemoveUserAccessRoleFromFolder(string domainName, string userID, ECMObjectID folderID, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();

            // Pre-process domain name.
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            int lErrorCode = 0;
            string lErrorMessage = "";

            // Both single-role removal methods validate against this one server-side method name.
            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("DeleteRole_UserGroupHasInLCDF");

            // Validate arguments.
            if (folderID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.CantDetermineFolderID, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            if (roleID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.RoleIDIsMissing, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            // Delete the specified user role from the specified folder.
            bool lSuccess = lInterface.DeleteRole_UserGroupHasInLCDF(m_magic, m_connection.DomainID, m_connection.UserID, domainName, userID, "u", roleID, folderID, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Removes the specified group-based access role from the specified folder.
        /// </summary>
        /// <param name="domainName">Name of the domain to which the group belongs.</param>
        /// <param name="groupID">Group ID.</param>
        /// <param name="folderID">The Folder to remove the access from.</param>
        /// <param name="roleID">The Role ID to remove.</param>
        public void RemoveGroupAccessRoleFromFolder(string domainName, string groupID, ECMObjectID folderID, ECMObjectID roleID)
        {
            ECMAPILog.LogEntry();

            // Pre-process domain name.
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("DeleteRole_UserGroupHasInLCDF");

            // Validate arguments.
            if (folderID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.CantDetermineFolderID, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            if (roleID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.RoleIDIsMissing, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            // Delete the specified group role from the specified folder.
            bool lSuccess = lInterface.DeleteRole_UserGroupHasInLCDF(m_magic, m_connection.DomainID, m_connection.UserID, domainName, groupID, "g", roleID, folderID, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Removes all user-based access roles from a specified folder.
        /// </summary>
        /// <param name="domainName">Name of the domain to which the user belongs.</param>
        /// <param name="userID">User ID.</param>
        /// <param name="folderID">The Folder to remove the access roles from.</param>
        public void RemoveAllUserAccessRolesFromFolder(string domainName, string userID, ECMObjectID folderID)
        {
            ECMAPILog.LogEntry();

            // Preprocess domain name.
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            int lErrorCode = 0;
            string lErrorMessage = "";

            // Both remove-all methods share this server-side method name.
            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("DeleteRoles_UserGroupHasInLCDF");

            // Validate arguments.
            if (folderID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.CantDetermineFolderID, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            // Delete all roles of the specified user from the specified folder.
            bool lSuccess = lInterface.DeleteRoles_UserGroupHasInLCDF(m_magic, m_connection.DomainID, m_connection.UserID, domainName, userID, "u", folderID, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Removes all group-based access roles from a specified folder.
        /// </summary>
        /// <param name="domainName">Name of the domain to which the user belongs.</param>
        /// <param name="groupID">Group ID.</param>
        /// <param name="folderID">The Folder to remove the access roles from.</param>
        public void RemoveAllGroupAccessRolesFromFolder(string domainName, string groupID, ECMObjectID folderID)
        {
            ECMAPILog.LogEntry();

            // Preprocess domain name.
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("DeleteRoles_UserGroupHasInLCDF");

            // Validate arguments.
            if (folderID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.CantDetermineFolderID, ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }

            // Delete all roles of the specified group from the specified folder.
            bool lSuccess = lInterface.DeleteRoles_UserGroupHasInLCDF(m_magic, m_connection.DomainID, m_connection.UserID, domainName, groupID, "g", folderID, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Sets the expiry date and time for a file.
        /// </summary>
        /// <param name="fileID">The File to set.</param>
        /// <param name="dateTime">The local time formatted as: yyyy-MM-ddThh:mm:ss or yyyy-MM-dd or an empty string to unset the expiry date.</param>
        /// <remarks> The time zone is a local time.</remarks>
        public void SetExpiryDateForFile(ECMObjectID fileID, string dateTime)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            // The single-file form is wrapped into a one-element array so it goes through the same
            // server call as SetExpiryDateForFiles.
            ECMObjectID[] fileIDs = new ECMObjectID[1];
            fileIDs[0] = fileID;

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("SetExpiryDateForFiles");

            // An empty dateTime clears the expiry date instead of setting one. The string is
            // passed unchanged and the server interprets it as local time.
            bool lSuccess = lInterface.SetExpiryDateForFiles(m_magic, m_connection.DomainID, m_connection.UserID, fileIDs, dateTime, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Sets the expiry date and time for one or more files and public links.
        /// </summary>
        /// <param name="fileIDs">The list of Files and public links of which the expiry date is to be set.</param>
        /// <param name="dateTime">The local time formatted as: yyyy-MM-ddThh:mm:ss or yyyy-MM-dd or an empty string to unset the expiry date.</param>
        /// <remarks> The time zone is a local time. Recognized id types include: file, version, lock, separate, shopping, print, feedback and generic file ID.</remarks>
        public void SetExpiryDateForFiles(ECMObjectID[] fileIDs, string dateTime)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("SetExpiryDateForFiles");

            // All IDs go in one server call, and one failure raises one exception for the whole
            // batch.
            bool lSuccess = lInterface.SetExpiryDateForFiles(m_magic, m_connection.DomainID, m_connection.UserID, fileIDs, dateTime, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Gets the expiry date and time for a file.
        /// </summary>
        /// <param name="fileID">The File whose expiry date is sought.</param>
        /// <returns>String: the local time formatted as: yyyy-MM-ddThh:mm:ss or yyyy-MM-dd or an empty string if expiry date is not set.</returns>
        /// <remarks> The time zone is a local time.</remarks>
        public string GetExpiryDateForFile(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            string localTimeString = "";
            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("GetExpiryDateForFile");

            // localTimeString stays empty when the server reports no expiry date.
            bool lSuccess = lInterface.GetExpiryDateForFile(m_magic, m_connection.DomainID, m_connection.UserID, fileID, ref localTimeString, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                // Without the throw, an empty localTimeString would look the same as "no expiry
                // date".
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));

            }
            ECMAPILog.LogExit();
            return localTimeString;
        }

        /// <summary>
        /// Selects files using the XML settings string.
        /// </summary>
        /// <param name="dialogType">The dialog type to invoke: save or open.</param>
        /// <param name="initXML">Future use.</param>
        /// <param name="configXML">Specified type settings serialized into XML string.</param>
        /// <param name="resultsXML">The dialog type serialized into XML string.</param>
        public void SelectFilesDialogXML(enumSelectFilesDialogType dialogType, string initXML, string configXML, ref string resultsXML)
        {
            ECMAPILog.LogEntry();
            int lErrorCode = 0;
            string lErrorMessage = "";

            IECMInterface lInterface = GetValidatedECMInterfaceForMethod("OpenDialogXML");

            // The server takes the dialog kind as a number. Save maps to 2, and every other value
            // of dialogType, including any added to the enum later, maps to 1.
            int dialogTypeCode;
            switch (dialogType)
            {
                case enumSelectFilesDialogType.Save:
                    dialogTypeCode = 2;
                    break;
                default:
                    dialogTypeCode = 1;
                    break;
            }

            // This is the only call in this part that passes the connection's server name as well
            // as the domain and user. resultsXML is passed by reference, so whatever the caller
            // put in it may be replaced by the server's reply.
            bool lSuccess = lInterface.OpenDialogXML(m_magic, m_connection.ServerName, m_connection.DomainID, m_connection.UserID, dialogTypeCode, initXML, configXML, ref resultsXML, ref lErrorCode, ref lErrorMessage);

            if (!lSuccess)
            {
                ECMException.SetErrorDefaults(ref lErrorCode, ref lErrorMessage);
                ECMException.DoThrow(new ECMException(lErrorCode, lErrorMessage));
            }
            ECMAPILog.LogExit();
        }
    }
}
