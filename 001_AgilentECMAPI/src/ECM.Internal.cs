/*
 * Routes each load and save of the info and collection classes to the connector that the interface
 * map names for it. Every method asks GetValidatedECMInterfaceForMethod for that connector by a
 * fixed method string, which may first re-initialise the connectors when the server URL has
 * changed. It then passes m_magic, the connection's domain and user IDs and its own arguments, and
 * the connector fills the collection or object handed in. A false result becomes an ECMException
 * through SetErrorDefaults and DoThrow. A few methods make a second call: breaking an association
 * checks whether the group still exists, a folder chunk first asks for the parent's type, and key
 * sets go through the metadata export.
 */
using System;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// The internal data methods that the info and collection classes call to load and save
    /// themselves. The caller creates the collection, clears it before a chunk and marks it
    /// loaded afterwards; the connector fills it.
    /// </summary>
    public partial class ECM : IECM, IECM_api
    {
        /// <summary>
        /// Adds one entry to the log that logType selects. The three enums go to the connector as
        /// their integer values, so their numbering must stay in step with what the connector
        /// expects. Like nearly every method here, it reads m_connection without a null check, so a
        /// connection must be set first.
        /// </summary>
        internal void internalAddActivityLogEntry(string description, string reason, enumLogActivityType logActivityType, string computerName, string application, string objectID, enumLogObjectType logObjectType, enumActivityLogType logType)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            // This string is the key looked up in the interface map, not a method name in this
            // class. If it is renamed without changing the map, the lookup finds no connector and
            // GetValidatedECMInterfaceForMethod throws ECMAPIFailedInit with this string appended.
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AddActivityLogEntry");
            bool ok = ecm.AddActivityLogEntry(m_magic, m_connection.DomainID, m_connection.UserID, description, reason, (int)logActivityType, computerName, application, objectID, (int)logObjectType, (int)logType, ref errorID, ref errorText);
            // Only the boolean result decides whether to throw here. errorID and errorText are
            // read only when the call failed; unlike the lookup helpers, these methods never test
            // errorID on its own.
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Loads every matching entry in one call. The log type comes from the ActivityLog object
        /// rather than from a parameter, and the five flags pick which object categories are
        /// included. activityLogEntries is never reassigned here; the connector fills the
        /// collection it refers to.
        /// </summary>
        internal void internalGetActivityLogEntries(string objectID, string fromDatetime, string toDatetime, string user, string description, string reason, bool files, bool folders, bool system, bool scheduler, bool instrument, ActivityLog activityLog, ref ActivityLogEntries activityLogEntries)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetActivityLogEntries");
            bool ok = ecm.GetActivityLogEntries(m_magic, m_connection.DomainID, m_connection.UserID, (int)activityLog.LogType, objectID, fromDatetime, toDatetime, user, description, reason, files, folders, system, scheduler, instrument, activityLogEntries, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// The chunked form of the call above. startIndex and chunkSize pick the slice, and the
        /// connector writes nextChunkIndex and the two metatable numbers back. This method passes
        /// those values through to the caller without reading them.
        /// </summary>
        internal void internalGetActivityLogEntriesChunk(string objectID, string fromDatetime, string toDatetime, string user, string description, string reason, bool files, bool folders, bool system, bool scheduler, bool instrument, ActivityLog activityLog, ref ActivityLogEntries activityLogEntries, int startIndex, int chunkSize, ref int nextChunkIndex, ref int metatableNumber, ref int lastMetatableNumber)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetActivityLogEntriesChunk");
            bool ok = ecm.GetActivityLogEntriesChunk(m_magic, m_connection.DomainID, m_connection.UserID, (int)activityLog.LogType, objectID, fromDatetime, toDatetime, user, description, reason, files, folders, system, scheduler, instrument, activityLogEntries, startIndex, chunkSize, ref nextChunkIndex, ref metatableNumber, ref lastMetatableNumber, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetFileActivityLogEntries(string fileID, FileActivityLogEntries fileActivityLogEntries)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            // The map key differs from this method's name, so the map entry and any search for it
            // must use the key string, not internalGetFileActivityLogEntries.
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetActivityLogByFileID");
            bool ok = ecm.GetActivityLogByFileID(m_magic, m_connection.DomainID, m_connection.UserID, fileID, fileActivityLogEntries, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// The connector takes the next index before the metatable numbers and the collection last,
        /// so the arguments are passed by name, not in this method's order.
        /// </summary>
        internal void internalGetFileActivityLogEntriesChunk(string fileID, FileActivityLogEntries fileActivityLogEntries, int startIndex, int chunkSize, ref int metatableNumber, ref int lastMetatableNumber, ref int nextChunkIndex)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetActivityLogByFileIDChunk");
            // nextChunkIndex sits right after chunkSize in this call but comes last in this
            // method's own parameters. All three outputs are ref ints, so putting them in the
            // wrong positions would still compile and would quietly swap the values the caller
            // gets back.
            bool ok = ecm.GetActivityLogByFileIDChunk(m_magic, m_connection.DomainID, m_connection.UserID, fileID, startIndex, chunkSize, ref nextChunkIndex, ref metatableNumber, ref lastMetatableNumber, fileActivityLogEntries, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Fills the given collection with the signatures the connector returns for this file ID;
        /// nothing is read back into this method.
        /// </summary>
        internal void internalGetFileElectronicSignatures(string fileID, ElectronicSignatures electronicSignatures)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetElectronicSignaturesByFileID");
            bool ok = ecm.GetElectronicSignaturesByFileID(m_magic, m_connection.DomainID, m_connection.UserID, fileID, electronicSignatures, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalDoSearch(FileFinder fileFinder)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("DoSearch");
            // The whole FileFinder is handed to the connector. This method adds nothing to it and
            // reads nothing back from it.
            bool ok = ecm.DoSearch(m_magic, m_connection.DomainID, m_connection.UserID, fileFinder, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// An empty groupID makes a new group; the group's ID comes back through groupID.
        /// </summary>
        internal void internalAddFilesToGroup(FileInfos fileInfos, ref string groupID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            // The connector takes plain ID strings, so the file IDs are copied out in collection
            // order. An empty collection sends an empty array.
            string[] fileIDs = new string[fileInfos.Count];
            for (int i = 0; i < fileInfos.Count; i++)
            {
                fileIDs[i] = fileInfos[i].ID.StringValue;
            }
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("AssociateFiles");
            // The connector may overwrite groupID, so a caller must read it after the call rather
            // than reuse the value it passed in.
            bool ok = ecm.AssociateFiles(m_magic, m_connection.DomainID, m_connection.UserID, fileIDs, ref groupID, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Removes the files from the group. groupRemoved tells whether the group is gone afterwards,
        /// which happens when its last files were removed.
        /// </summary>
        internal void internalBreakFileAssociation(FileInfos fileInfos, string groupID, ref bool groupRemoved)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            // The same ID copy as in internalAddFilesToGroup, in collection order, with an empty
            // array for an empty collection.
            string[] fileIDs = new string[fileInfos.Count];
            for (int i = 0; i < fileInfos.Count; i++)
            {
                fileIDs[i] = fileInfos[i].ID.StringValue;
            }
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("BreakFileAssociation");
            bool ok = ecm.BreakFileAssociation(m_magic, m_connection.DomainID, m_connection.UserID, fileIDs, groupID, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            bool exists = false;
            // The existence check is a second connector call with its own map entry. It runs only
            // after the break succeeded, and it reuses errorID and errorText as they were left by
            // the first call.
            IECMInterface ecmExists = GetValidatedECMInterfaceForMethod("DoesFileGroupExist");
            ok = ecmExists.DoesFileGroupExist(m_magic, m_connection.DomainID, m_connection.UserID, groupID, ref exists, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }
            // Example: a group holds two files and both are removed. DoesFileGroupExist then
            // reports false, so groupRemoved becomes true. If one file remains, exists is true and
            // groupRemoved is false.
            groupRemoved = !exists;

            ECMAPILog.LogExit();
        }

        internal void internalGetFileAssociationsAsXML(string fileID, ref string fileAssociationsXML)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetFileAssociationsAsXML");
            // The associations come back as a single XML string through the ref parameter; its
            // layout is set by the connector.
            bool ok = ecm.GetFileAssociationsAsXML(m_magic, m_connection.DomainID, m_connection.UserID, fileID, ref fileAssociationsXML, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetFileInfo(string fileID, FileInfo fileInfo)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetFileDetails");
            // Fills the FileInfo that is passed in. internalGetFolderID relies on this call to
            // read the file's FolderID.
            bool ok = ecm.GetFileDetails(m_magic, m_connection.DomainID, m_connection.UserID, fileID, fileInfo, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetFileInfos(string folderID, FileInfos fileInfos)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetFiles");
            // Loads every file of the folder in one call; internalGetFileInfosChunk is the paged
            // form.
            bool ok = ecm.GetFiles(m_magic, m_connection.DomainID, m_connection.UserID, folderID, fileInfos, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetFileInfosChunk(string folderID, FileInfos fileInfos, int startIndex, int chunkSize, int sortType, ref int nextChunkIndex, ref int totalCount)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetFilesChunk");
            // sortType is an int passed through unchanged. nextChunkIndex and totalCount are
            // written by the connector and returned to the caller without being checked here.
            bool ok = ecm.GetFilesChunk(m_magic, m_connection.DomainID, m_connection.UserID, folderID, startIndex, chunkSize, sortType, ref nextChunkIndex, ref totalCount, fileInfos, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// There is no connector call for key sets alone; they are read from the file's exported
        /// metadata XML (/BelvaRex/FilterData/Set), which FileKeySets knows how to parse.
        /// </summary>
        internal void internalGetFileKeySets(string fileID, FileKeySets fileKeySets)
        {
            ECMAPILog.LogEntry();
            // The ID string is wrapped in an ECMObjectID for the export call. Any failure of the
            // export is not caught here, so it propagates to the caller.
            string metadataXML = ExportFileMetadataToXMLString(new ECMObjectID(fileID));
            // The key sets are the Set elements of the exported metadata's FilterData.
            if (metadataXML.Length > 0)
            {
                // An empty export leaves fileKeySets untouched. The collection is not cleared
                // here, so entries from earlier loads stay unless the caller clears it.
                fileKeySets.CustomLoadFromXML(metadataXML);
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetFolderAccessInfos(string domainID, string userID, ECMObjectID folderID, FolderAccessInfos folderAccessInfos)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetLCDFAccessData");
            // Unlike the other calls, domainID and userID come from the caller rather than from
            // m_connection, so access data can be requested for a user other than the connected
            // one.
            bool ok = ecm.GetLCDFAccessData(m_magic, domainID, userID, folderID, folderAccessInfos, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// An empty parentID lists the top level (the locations).
        /// </summary>
        internal void internalGetFolderInfos(string parentID, FolderInfos folderInfos)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetFolderInfos");
            // The parent ID is sent as a plain string, and the connector fills folderInfos
            // directly.
            bool ok = ecm.GetFolderInfos(m_magic, m_connection.DomainID, m_connection.UserID, parentID, folderInfos, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// The container type is the level of the parent (Location, Cabinet, Drawer or Folder, as in
        /// LCDFType); it is empty for the top level, whose parentID is empty.
        /// </summary>
        internal void internalGetFolderInfosChunk(string parentID, FolderInfos folderInfos, int startIndex, int chunkSize, int sortType, ref int nextChunkIndex, ref int count)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            bool ok;
            string containerType = "";
            // parentID must not be null, because its Length is read directly. An empty string
            // skips the type lookup and sends an empty container type.
            if (parentID.Length > 0)
            {
                int objectType = -1;
                // This adds a connector call for every chunk and throws if it fails. objectType
                // starts at -1, so if the connector leaves it unchanged the cast below gives 0.
                // Example: a cabinet ID yields type code 1, which becomes LCDFType value 2, and
                // that member's name is sent as containerType.
                internalDetermineObjectTypeFromID(parentID, ref objectType);
                // LCDFType counts from Unknown = 0, one above the object type codes.
                containerType = ((LCDFType)(objectType + 1)).ToString();
            }

            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetFoldersChunk");
            // count is written by the connector and handed back to the caller together with
            // nextChunkIndex; neither value is inspected here.
            ok = ecm.GetFoldersChunk(m_magic, m_connection.DomainID, m_connection.UserID, parentID, containerType, startIndex, chunkSize, sortType, ref nextChunkIndex, ref count, folderInfos, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetGlobalConfigurations(GlobalConfigurations globalConfigurations)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetGlobalConfigurations");
            // The configuration calls pass m_privateKey in place of the connection's user ID, and
            // only the domain comes from the connection.
            bool ok = ecm.GetGlobalConfigurations(m_magic, m_privateKey, m_connection.DomainID, globalConfigurations, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetLocalConfigurations(LocalConfigurations localConfigurations)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetLocalConfigurations");
            // Same key and domain as the global configuration call, but it uses its own map entry
            // and fills a LocalConfigurations object.
            bool ok = ecm.GetLocalConfigurations(m_magic, m_privateKey, m_connection.DomainID, localConfigurations, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetGroupInfos(GroupInfos groupInfos, string domainName)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetGroupInfos");
            // domainName is the domain to list and is sent alongside the connection's own
            // DomainID. The parameters of this method come in the opposite order from
            // internalGetUsers, where the domain name comes first.
            bool ok = ecm.GetGroupInfos(m_magic, m_connection.DomainID, m_connection.UserID, domainName, groupInfos, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetUsers(string domainName, UserInfos userInfos)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetUsers");
            // Lists the users of the named domain into userInfos, using the connected user's
            // domain and user IDs for the request itself.
            bool ok = ecm.GetUsers(m_magic, m_connection.DomainID, m_connection.UserID, domainName, userInfos, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetLitigationHolds(LitigationHolds litigationHolds)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetLitigationHolds");
            // Lists every hold into the collection; internalGetLitigationHoldsForFile restricts
            // the list to one file.
            bool ok = ecm.GetLitigationHolds(m_magic, m_connection.DomainID, m_connection.UserID, litigationHolds, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetLitigationHoldsForFile(LitigationHolds litigationHolds, ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetLitigationHoldsForFile");
            // The file is identified by an ECMObjectID here, not by a string as in most of the
            // file calls.
            bool ok = ecm.GetLitigationHoldsForFile(m_magic, m_connection.DomainID, m_connection.UserID, fileID, litigationHolds, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetMetaAttributes(int metaCategoryID, MetaAttributes metaAttributes)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetMetaAttributes");
            // Attributes are read for one meta category given by its numeric ID. Meta bases take
            // no parent ID, and categories take a base ID.
            bool ok = ecm.GetMetaAttributes(m_magic, m_connection.DomainID, m_connection.UserID, metaCategoryID, metaAttributes, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetMetaBases(MetaBases metaBases)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetMetaBases");
            // The top of the meta hierarchy; its IDs are what internalGetMetaCategories takes.
            bool ok = ecm.GetMetaBases(m_magic, m_connection.DomainID, m_connection.UserID, metaBases, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetMetaCategories(int metaBaseID, MetaCategories metaCategories)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetMetaCategories");
            // Categories of one meta base. Their IDs feed internalGetMetaAttributes.
            bool ok = ecm.GetMetaCategories(m_magic, m_connection.DomainID, m_connection.UserID, metaBaseID, metaCategories, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// With a role ID, the privileges of that role; with an empty one, all privileges. An empty
        /// folder ID is sent, as on the other role and privilege calls.
        /// </summary>
        internal void internalGetPrivileges(ECMObjectID roleID, Privileges privileges)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            // The empty folder ID is sent on both branches below.
            string folderID = "";
            bool ok;
            // The empty check picks the map key, so the two branches can go to different
            // connectors. Example: an empty role ID calls GetPrivileges, while any other role ID
            // calls GetPrivilegesForRole with that role.
            if (roleID.IsEmpty())
            {
                IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetPrivileges");
                ok = ecm.GetPrivileges(m_magic, m_connection.DomainID, m_connection.UserID, folderID, privileges, ref errorID, ref errorText);
            }
            else
            {
                IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetPrivilegesForRole");
                ok = ecm.GetPrivilegesForRole(m_magic, m_connection.DomainID, m_connection.UserID, folderID, roleID, privileges, ref errorID, ref errorText);
            }
            // Both branches share this failure check; ok is always assigned by one of them.
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetRoles(Roles roles)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetRoles");
            // Fills the collection with the roles the connector returns; no folder ID is sent on
            // this call.
            bool ok = ecm.GetRoles(m_magic, m_connection.DomainID, m_connection.UserID, roles, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetSystemUDKs(SystemUDKs systemUDKs)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetSystemUDKs");
            // Fills a SystemUDKs collection, the type that internalValidateKeyValues checks
            // user-defined key values against.
            bool ok = ecm.GetSystemUDKs(m_magic, m_connection.DomainID, m_connection.UserID, systemUDKs, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetUDKDefaultsForFolder(string folderID, UserDefinedKeyDefaults userDefinedKeyDefaults)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetUDKDefaultsForFolder");
            // Reads the folder's key defaults. Saving them uses a different map key,
            // SetUserDefinedKeyDefaultsForFolder, so both map entries must be present.
            bool ok = ecm.GetUDKDefaultsForFolder(m_magic, m_connection.DomainID, m_connection.UserID, folderID, userDefinedKeyDefaults, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalSaveUDKDefaultsForFolder(string folderID, UserDefinedKeyDefaults userDefinedKeyDefaults)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("SetUserDefinedKeyDefaultsForFolder");
            // Sends the defaults as they stand; this method does no local check of their values.
            bool ok = ecm.SetUserDefinedKeyDefaultsForFolder(m_magic, m_connection.DomainID, m_connection.UserID, folderID, userDefinedKeyDefaults, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        internal void internalGetFileUserDefinedKeys(string fileID, UserDefinedKeys userDefinedKeys)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("GetUserDefinedKeysByFileID");
            // Fills the collection with the keys of one file, looked up by its ID string.
            bool ok = ecm.GetUserDefinedKeysByFileID(m_magic, m_connection.DomainID, m_connection.UserID, fileID, userDefinedKeys, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// The keys carry their file ID.
        /// </summary>
        internal void internalSaveUDKs(UserDefinedKeys userDefinedKeys)
        {
            ECMAPILog.LogEntry();
            int errorID = 0;
            string errorText = "";
            IECMInterface ecm = GetValidatedECMInterfaceForMethod("SetFileUDKs");
            // internalValidateKeyValues is not called here. A caller that wants the local checks
            // against the system UDKs must run it before saving.
            bool ok = ecm.SetFileUDKs(m_magic, m_connection.DomainID, m_connection.UserID, userDefinedKeys, ref errorID, ref errorText);
            if (!ok)
            {
                ECMException.SetErrorDefaults(ref errorID, ref errorText);
                ECMException.DoThrow(new ECMException(errorID, errorText));
            }

            ECMAPILog.LogExit();
        }
    }
}
