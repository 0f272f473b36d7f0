// Part of the server stand-in "ECMAPIRDSHelper.RDSHelper" (see RDSHelper.cs): the file members.
// A file's revisions and their content live in the shared Files table (one row per revision, LAST
// "1" on the newest); this part adds the check-out state, expiry dates, the download queue, the
// staging cache and the secure download keys, and computes every answer from them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace ECMAPIRDSHelper
{
    public partial class RDSHelper
    {
        // A row per checked-out file: who, when, from which computer, and the local folder that
        // holds the copy the check-in reads back.
        internal static readonly string[] CheckoutColumns = { "FILEID", "USERID", "COTIME", "LOCATION", "REASON", "COPYDIR" };
        internal static readonly string[] FileExpiryColumns = { "FILEID", "EXPIRY" };
        // A row per queued file; GROUPID is the request's queue group.
        internal static readonly string[] DownloadQueueColumns = { "GROUPID", "FILEID", "USERID", "QUEUED", "PROCESSED", "ERROR" };
        // The staging cache of each group: the revision (its MD5 and modification time) cached.
        internal static readonly string[] FileCacheColumns = { "GROUPID", "FILEID", "MD5CHECKSUM", "MODIDATE", "CACHED" };
        internal static readonly string[] DownloadKeyColumns = { "TOKEN", "FILEID", "USERID", "CREATED" };

        internal static DataTable Checkouts { get { return Table("Checkouts", CheckoutColumns); } }
        internal static DataTable FileExpiry { get { return Table("FileExpiry", FileExpiryColumns); } }
        internal static DataTable DownloadQueue { get { return Table("DownloadQueue", DownloadQueueColumns); } }
        internal static DataTable FileCache { get { return Table("FileCache", FileCacheColumns); } }
        internal static DataTable DownloadKeys { get { return Table("DownloadKeys", DownloadKeyColumns); } }

        public bool AddFile(string domainID, string userID, string localFile, string folderID, ref string fileID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!FileStore.IsContainer(folderID))
                {
                    return Fail(ref err, ref msg, FileStore.FolderNotFound, "No drawer or folder with ID " + folderID);
                }
                if (!File.Exists(localFile))
                {
                    return Fail(ref err, ref msg, FileStore.LocalFileError, "Local file not found: " + localFile);
                }
                byte[] content = File.ReadAllBytes(localFile);
                string dir = Path.GetDirectoryName(Path.GetFullPath(localFile));
                return FileStore.Store(folderID, Path.GetFileName(localFile), content, userID, dir, Environment.UserName, "", ref fileID, ref err, ref msg);
            }
        }

        public bool UploadFileFromTemp(string domainID, string userID, string sourcePathAndFile, string finalFileName, string sourcePath,
                                       string owner, string folderID, string reason, bool haveNewSignature, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!FileStore.IsContainer(folderID))
                {
                    return Fail(ref err, ref msg, FileStore.FolderNotFound, "No drawer or folder with ID " + folderID);
                }
                if (!File.Exists(sourcePathAndFile))
                {
                    return Fail(ref err, ref msg, FileStore.LocalFileError, "Local file not found: " + sourcePathAndFile);
                }
                byte[] content = File.ReadAllBytes(sourcePathAndFile);
                string fileID = "";
                if (!FileStore.Store(folderID, finalFileName, content, userID, sourcePath, owner, reason, ref fileID, ref err, ref msg))
                {
                    return false;
                }
                if (haveNewSignature)
                {
                    // The signature of the dialog, else the present user, computer and reason.
                    DataRow[] pending = Select(PendingSignatures, "CALLERID = " + Quote(userID) + " AND FILEID = " + Quote(fileID));
                    string signerID = pending.Length > 0 ? Convert.ToString(pending[0]["USERID"]) : userID;
                    DataRow user = UserRow(signerID);
                    AddRow(Signatures, SignatureColumns, fileID, Now(), signerID,
                        pending.Length > 0 ? pending[0]["LOCATION"] : Environment.MachineName,
                        pending.Length > 0 ? pending[0]["REASON"] : reason,
                        user == null ? "" : Convert.ToString(user["TITLE"]));
                    DeleteRows(pending);
                    string count = Select(Signatures, "FILEID = " + Quote(fileID)).Length.ToString();
                    foreach (DataRow r in FileStore.Revisions(fileID))
                    {
                        r["NUMBASIG"] = count;
                    }
                }
                return true;
            }
        }

        public bool DoesFileCheckSumMatch(string domainID, string userID, string path, string fileName, string folderID,
                                          ref bool match, ref bool isNew, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!FileStore.IsContainer(folderID))
                {
                    return Fail(ref err, ref msg, FileStore.FolderNotFound, "No drawer or folder with ID " + folderID);
                }
                if (!File.Exists(path))
                {
                    return Fail(ref err, ref msg, FileStore.LocalFileError, "Local file not found: " + path);
                }
                DataRow latest = FileStore.LatestByName(folderID, fileName);
                isNew = latest == null;
                match = !isNew && FileStore.MD5Of(File.ReadAllBytes(path)) == Convert.ToString(latest["MD5CHECKSUM"]);
                return true;
            }
        }

        public bool CheckInFiles(string domainID, string userID, string folderID, string[] fileIDs, string reason,
                                 bool deleteFileAfterUpload, string localFolder, ref int err, ref string msg)
        {
            lock (Data)
            {
                // Every file is checked before any is stored.
                List<string> localFiles = new List<string>();
                foreach (string id in fileIDs)
                {
                    DataRow latest = FileStore.Latest(id);
                    if (latest == null)
                    {
                        return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + id);
                    }
                    if (Convert.ToString(latest["PDRW"]) != folderID)
                    {
                        return Fail(ref err, ref msg, FileStore.FileNotInFolder, "File " + id + " is not in folder " + folderID);
                    }
                    DataRow co = FileStore.Checkout(id);
                    if (co == null || Convert.ToString(co["USERID"]) != userID)
                    {
                        return Fail(ref err, ref msg, FileStore.NotCheckedOut, "File " + id + " is not checked out by this user");
                    }
                    string local = Path.Combine(Convert.ToString(co["COPYDIR"]), Convert.ToString(latest["NAME"]));
                    if (!File.Exists(local))
                    {
                        return Fail(ref err, ref msg, FileStore.LocalFileError, "Checked-out copy not found: " + local);
                    }
                    localFiles.Add(local);
                }
                for (int i = 0; i < fileIDs.Length; i++)
                {
                    string local = localFiles[i];
                    DataRow latest = FileStore.Latest(fileIDs[i]);
                    FileStore.StoreRevision(latest, File.ReadAllBytes(local), userID, Path.GetDirectoryName(local),
                        Environment.UserName, reason);
                    DeleteRows(new DataRow[] { FileStore.Checkout(fileIDs[i]) });
                    if (deleteFileAfterUpload)
                    {
                        File.Delete(local);
                    }
                    else if (!string.IsNullOrEmpty(localFolder))
                    {
                        string kept = Path.Combine(localFolder, Path.GetFileName(local));
                        if (Path.GetFullPath(kept) != Path.GetFullPath(local))
                        {
                            File.Copy(local, kept, true);
                        }
                    }
                }
                return true;
            }
        }

        public bool CheckoutFiles(string domainID, string userID, string[] fileIDs, string downloadPath, bool recreateOriginalDirectory,
                                  bool overwriteWithoutPrompt, bool dontGetLocalCopy, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<string> targets = new List<string>();
                foreach (string id in fileIDs)
                {
                    DataRow latest = FileStore.Latest(id);
                    if (latest == null)
                    {
                        return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + id);
                    }
                    int state = FileStore.CheckoutState(latest, userID);
                    if (state == FileStore.CheckedOutByCurrentUser || state == FileStore.CheckedOutByAnotherUser)
                    {
                        return Fail(ref err, ref msg, FileStore.FileCheckedOut, "File " + id + " is already checked out by " +
                            Convert.ToString(FileStore.Checkout(id)["USERID"]));
                    }
                    if (state == FileStore.FileIsReadOnly)
                    {
                        return Fail(ref err, ref msg, FileStore.FileReadOnly, "File " + id + " is read-only");
                    }
                    string dir = recreateOriginalDirectory ? FileStore.LocalDir(downloadPath, Convert.ToString(latest["PDRW"])) : downloadPath;
                    string target = Path.Combine(dir, Convert.ToString(latest["NAME"]));
                    if (!dontGetLocalCopy && File.Exists(target) && !overwriteWithoutPrompt)
                    {
                        return Fail(ref err, ref msg, FileStore.LocalFileError, "Local file exists: " + target);
                    }
                    targets.Add(target);
                }
                for (int i = 0; i < fileIDs.Length; i++)
                {
                    string dir = Path.GetDirectoryName(targets[i]);
                    if (!dontGetLocalCopy)
                    {
                        Directory.CreateDirectory(dir);
                        File.WriteAllBytes(targets[i], FileStore.ContentOf(FileStore.Latest(fileIDs[i])));
                    }
                    AddRow(Checkouts, CheckoutColumns, fileIDs[i], userID, Now(), Environment.MachineName, "", dir);
                }
                return true;
            }
        }

        public bool UndoCheckOutFile(string domainID, string userID, string fileID, ref int status, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (FileStore.Latest(fileID) == null)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + fileID);
                }
                status = FileStore.UndoState(fileID, userID);
                if (status == FileStore.UndoSuccessful)
                {
                    DeleteRows(new DataRow[] { FileStore.Checkout(fileID) });
                }
                return true;
            }
        }

        public bool DeleteFile(string domainID, string userID, string fileID, string reason, ref int err, ref string msg)
        {
            return DeleteFiles(domainID, userID, new string[] { fileID }, reason, ref err, ref msg);
        }

        public bool DeleteFiles(string domainID, string userID, string[] fileIDs, string reason, ref int err, ref string msg)
        {
            lock (Data)
            {
                foreach (string id in fileIDs)
                {
                    DataRow latest = FileStore.Latest(id);
                    if (latest == null)
                    {
                        return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + id);
                    }
                    if (FileStore.CheckoutState(latest, userID) == FileStore.CheckedOutByAnotherUser)
                    {
                        return Fail(ref err, ref msg, FileStore.FileCheckedOut, "File " + id + " is checked out by another user");
                    }
                    string why = WhyFileCantBeDeleted(id);
                    if (why != null)
                    {
                        return Fail(ref err, ref msg, FileStore.FileProtected, why);
                    }
                }
                foreach (string id in fileIDs)
                {
                    string filter = "FILEID = " + Quote(id);
                    DeleteRows(FileStore.Revisions(id));
                    DeleteRows(Checkouts, filter);
                    DeleteRows(FileExpiry, filter);
                    DeleteRows(FileCache, filter);
                    DeleteRows(DownloadKeys, filter);
                    DeleteRows(Signatures, filter);
                }
                return true;
            }
        }

        public bool MoveFiles(string domainID, string userID, string[] fileIDs, string destinationFolderID, bool moveAllRevs,
                              int options, string reason, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!FileStore.IsContainer(destinationFolderID))
                {
                    return Fail(ref err, ref msg, FileStore.FolderNotFound, "No drawer or folder with ID " + destinationFolderID);
                }
                foreach (string id in fileIDs)
                {
                    DataRow latest = FileStore.Latest(id);
                    if (latest == null)
                    {
                        return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + id);
                    }
                    DataRow there = FileStore.LatestByName(destinationFolderID, Convert.ToString(latest["NAME"]));
                    if (there != null && Convert.ToString(there["PBASE"]) != id)
                    {
                        return Fail(ref err, ref msg, FileStore.NameExists, "A file named " + Convert.ToString(latest["NAME"]) +
                            " is already in folder " + destinationFolderID);
                    }
                }
                foreach (string id in fileIDs)
                {
                    // Without all revisions only the newest moves; the older ones stay where they were.
                    IList<DataRow> rows = moveAllRevs ? FileStore.Revisions(id) : new DataRow[] { FileStore.Latest(id) };
                    foreach (DataRow r in rows)
                    {
                        r["PDRW"] = destinationFolderID;
                    }
                }
                return true;
            }
        }

        public bool AllowFileRevisions(string domainID, string userID, string fileID, bool canHaveRevisions, ref int err, ref string msg)
        {
            lock (Data)
            {
                return FileStore.SetFlag(fileID, "HASREVIS", canHaveRevisions, ref err, ref msg);
            }
        }

        public bool SetFileReadOnly(string domainID, string userID, string fileID, bool isReadOnly, ref int err, ref string msg)
        {
            lock (Data)
            {
                return FileStore.SetFlag(fileID, "READONLY", isReadOnly, ref err, ref msg);
            }
        }

        public bool GetFiles(string domainID, string userID, string parentID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!FileStore.IsContainer(parentID))
                {
                    return Fail(ref err, ref msg, FileStore.FolderNotFound, "No drawer or folder with ID " + parentID);
                }
                recordSet = RecordSet(FileStore.LatestInFolder(parentID, true), FileRecordColumns);
                return true;
            }
        }

        public bool GetFileDetails(string domainID, string userID, string fileID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow row = FileStore.Latest(fileID) ?? FileStore.Revision(fileID);
                if (row == null)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + fileID);
                }
                object[,] record = RecordSet(new DataRow[] { row }, FileRecordColumns);
                // The record carries the ID asked for: the file's, or that older revision's.
                record[Array.IndexOf(FileRecordColumns, "PBASE"), 0] = fileID;
                recordSet = record;
                return true;
            }
        }

        /// <summary>
        /// A page of the folder's files by name: start is 1-based, sortType 1 ascending and 0
        /// descending; next is the start of the following page, 0 after the last.
        /// </summary>
        public bool GetFilesChunk(string domainID, string userID, string parentID, int start, int size, int sortType,
                                  ref int next, ref int total, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!FileStore.IsContainer(parentID))
                {
                    return Fail(ref err, ref msg, FileStore.FolderNotFound, "No drawer or folder with ID " + parentID);
                }
                if (start < 1 || size < 1)
                {
                    return Fail(ref err, ref msg, FileStore.BadChunk, "Invalid chunk start " + start + " or size " + size);
                }
                List<DataRow> rows = FileStore.LatestInFolder(parentID, sortType == 1);
                total = rows.Count;
                recordSet = RecordSet(ChunkOf(rows, start, size, ref next), FileRecordColumns);
                return true;
            }
        }

        /// <summary>
        /// The folder's files in the file layout, followed by COSTATE (enumCheckoutState code), the
        /// check-out user, time, computer, reason and the compound user ID "userid;full name".
        /// </summary>
        public bool GetFilesCheckoutDetails(string domainID, string userID, string folderID, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!FileStore.IsContainer(folderID))
                {
                    return Fail(ref err, ref msg, FileStore.FolderNotFound, "No drawer or folder with ID " + folderID);
                }
                int n = FileRecordColumns.Length;
                List<object[]> rows = new List<object[]>();
                foreach (DataRow r in FileStore.LatestInFolder(folderID, true))
                {
                    object[] values = RowValues(r, FileRecordColumns, n + 6);
                    string id = Convert.ToString(r["PBASE"]);
                    values[n] = FileStore.CheckoutState(r, userID).ToString();
                    DataRow co = FileStore.Checkout(id);
                    if (co != null)
                    {
                        string coUser = Convert.ToString(co["USERID"]);
                        DataRow user = UserRow(coUser);
                        values[n + 1] = coUser;
                        values[n + 2] = co["COTIME"];
                        values[n + 3] = co["LOCATION"];
                        values[n + 4] = co["REASON"];
                        values[n + 5] = coUser + ";" + (user == null ? "" : Convert.ToString(user["FULLNAME"]));
                    }
                    rows.Add(values);
                }
                recordSet = RecordSet(rows, n + 6);
                return true;
            }
        }

        /// <summary>
        /// [FILEID, COSTATE, UNDOSTATE] per file: the enumCheckoutState code for this user and the
        /// enumUndoCheckoutStatus code an undo would give.
        /// </summary>
        public bool GetFilesCheckoutState(string domainID, string userID, string[] fileIDs, ref object recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<object[]> rows = new List<object[]>();
                foreach (string id in fileIDs)
                {
                    DataRow latest = FileStore.Latest(id);
                    if (latest == null)
                    {
                        return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + id);
                    }
                    rows.Add(new object[] { id, FileStore.CheckoutState(latest, userID).ToString(), FileStore.UndoState(id, userID).ToString() });
                }
                recordSet = RecordSet(rows, 3);
                return true;
            }
        }

        public bool ExportFileMetadataToXMLString(string domainID, string userID, string fileID, ref string xml, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow latest = FileStore.Latest(fileID);
                if (latest == null)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + fileID);
                }
                xml = FileStore.MetadataXML(latest);
                return true;
            }
        }

        public bool ExportFileMetadataToXMLFile(string domainID, string userID, string fileID, string targetFile, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow latest = FileStore.Latest(fileID);
                if (latest == null)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + fileID);
                }
                try
                {
                    File.WriteAllText(targetFile, FileStore.MetadataXML(latest), Encoding.UTF8);
                }
                catch (Exception e)
                {
                    return Fail(ref err, ref msg, FileStore.LocalFileError, "Cannot write " + targetFile + ": " + e.Message);
                }
                return true;
            }
        }

        public bool AddFileToFileDownloadQueue(string domainID, string userID, string fileID, ref string groupID, ref int err, ref string msg)
        {
            return AddFilesToFileDownloadQueue(domainID, userID, new string[] { fileID }, ref groupID, ref err, ref msg);
        }

        /// <summary>
        /// Queues the files under a new group; the group is processed (its files put into the
        /// group's staging cache) when it is next polled.
        /// </summary>
        public bool AddFilesToFileDownloadQueue(string domainID, string userID, string[] fileIDs, ref string groupID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (fileIDs.Length == 0)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No files to queue");
                }
                if (!UtilLatestFiles(fileIDs, out _, ref err, ref msg))
                {
                    return false;
                }
                groupID = NewID("QG");
                foreach (string id in fileIDs)
                {
                    AddRow(DownloadQueue, DownloadQueueColumns, groupID, id, userID, Now(), "0", "");
                }
                return true;
            }
        }

        public bool AreFilesProcessed(string domainID, string userID, string groupID, ref bool allProcessed, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow[] rows = FileStore.ProcessGroup(groupID);
                if (rows.Length == 0)
                {
                    return Fail(ref err, ref msg, FileStore.GroupNotFound, "No download queue group " + groupID);
                }
                allProcessed = Array.TrueForAll(rows, r => IsSet(r, "PROCESSED"));
                return true;
            }
        }

        public bool IsFileReadyForView(string domainID, string userID, string groupID, ref bool isReady, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow[] rows = FileStore.ProcessGroup(groupID);
                if (rows.Length == 0)
                {
                    return Fail(ref err, ref msg, FileStore.GroupNotFound, "No download queue group " + groupID);
                }
                isReady = Array.TrueForAll(rows, r => FileStore.IsCurrentInCache(Convert.ToString(r["FILEID"]), groupID));
                return true;
            }
        }

        /// <summary>
        /// Whether the file's current revision is in the staging cache of the group (of any group
        /// when groupID is ""), and the error its queue processing reported, if any.
        /// </summary>
        public bool IsFileInCacheForGroup(string domainID, string userID, string fileID, string groupID,
                                          ref bool inCache, ref string fileError, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (FileStore.Latest(fileID) == null)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + fileID);
                }
                if (groupID.Length > 0 && FileStore.ProcessGroup(groupID).Length == 0)
                {
                    return Fail(ref err, ref msg, FileStore.GroupNotFound, "No download queue group " + groupID);
                }
                string filter = "FILEID = " + Quote(fileID);
                if (groupID.Length == 0)
                {
                    foreach (DataRow q in Select(DownloadQueue, "PROCESSED = '0'"))
                    {
                        FileStore.ProcessGroup(Convert.ToString(q["GROUPID"]));
                    }
                }
                else
                {
                    filter += " AND GROUPID = " + Quote(groupID);
                }
                inCache = FileStore.IsCurrentInCache(fileID, groupID);
                fileError = "";
                foreach (DataRow q in Select(DownloadQueue, filter + " AND ERROR <> ''"))
                {
                    fileError = Convert.ToString(q["ERROR"]);
                }
                return true;
            }
        }

        /// <summary>
        /// Keeps the file's cache entries that still match its current revision (MD5 and time) and
        /// drops the others; inCache tells whether any is left.
        /// </summary>
        public bool UpdateFileInCache(string domainID, string userID, string fileID, ref bool inCache, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow latest = FileStore.Latest(fileID);
                if (latest == null)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + fileID);
                }
                inCache = false;
                foreach (DataRow c in Select(FileCache, "FILEID = " + Quote(fileID)))
                {
                    if (FileStore.IsCurrent(c, latest))
                    {
                        inCache = true;
                    }
                    else
                    {
                        DeleteRows(new DataRow[] { c });
                    }
                }
                return true;
            }
        }

        public bool GetSecureFileDownload(string domainID, string userID, string fileID, ref string url, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (FileStore.Latest(fileID) == null)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + fileID);
                }
                string token = Guid.NewGuid().ToString("N");
                AddRow(DownloadKeys, DownloadKeyColumns, token, fileID, userID, Now());
                url = m_serverURL.TrimEnd('/') + "/download?key=" + token;
                return true;
            }
        }

        /// <summary>
        /// dateTime is local time as yyyy-MM-ddTHH:mm:ss or yyyy-MM-dd; "" removes the expiry date.
        /// </summary>
        public bool SetExpiryDateForFiles(string domainID, string userID, string[] fileIDs, string dateTime, ref int err, ref string msg)
        {
            lock (Data)
            {
                DateTime parsed;
                if (dateTime.Length > 0 && !DateTime.TryParseExact(dateTime, new string[] { "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" },
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                {
                    return Fail(ref err, ref msg, FileStore.BadDate, "Invalid expiry date: " + dateTime);
                }
                if (!UtilLatestFiles(fileIDs, out _, ref err, ref msg))
                {
                    return false;
                }
                foreach (string id in fileIDs)
                {
                    DeleteRows(FileExpiry, "FILEID = " + Quote(id));
                    if (dateTime.Length > 0)
                    {
                        AddRow(FileExpiry, FileExpiryColumns, id, dateTime);
                    }
                }
                return true;
            }
        }

        public bool GetExpiryDateForFile(string domainID, string userID, string fileID, ref string dateTime, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (FileStore.Latest(fileID) == null)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + fileID);
                }
                DataRow[] rows = Select(FileExpiry, "FILEID = " + Quote(fileID));
                dateTime = rows.Length > 0 ? Convert.ToString(rows[0]["EXPIRY"]) : "";
                return true;
            }
        }

        /// <summary>
        /// The file routines the members share. Callers hold the lock on Data.
        /// </summary>
        private static class FileStore
        {
            internal const int FileNotFound = -2001;
            internal const int FolderNotFound = -2002;
            internal const int LocalFileError = -2003;
            internal const int FileCheckedOut = -2004;
            internal const int FileReadOnly = -2005;
            internal const int NotCheckedOut = -2006;
            internal const int NameExists = -2007;
            internal const int FileNotInFolder = -2008;
            internal const int GroupNotFound = -2009;
            internal const int BadDate = -2010;
            internal const int BadChunk = -2011;
            internal const int FileProtected = -2012;

            // enumCheckoutState and enumUndoCheckoutStatus codes.
            internal const int NotCheckedOutState = 0;
            internal const int CheckedOutByCurrentUser = 2;
            internal const int CheckedOutByAnotherUser = 4;
            internal const int FileIsReadOnly = 6;
            internal const int UndoSuccessful = 0;
            internal const int UndoInsufficientPrivileges = 2;
            internal const int UndoNotCheckedOut = 3;

            internal static DataRow Latest(string fileID)
            {
                DataRow[] rows = Select(Files, "PBASE = " + Quote(fileID) + " AND LAST = '1'");
                return rows.Length > 0 ? rows[0] : null;
            }

            internal static DataRow Revision(string revisionID)
            {
                DataRow[] rows = Select(Files, RevisionIDColumn + " = " + Quote(revisionID));
                return rows.Length > 0 ? rows[0] : null;
            }

            internal static DataRow[] Revisions(string fileID)
            {
                return Select(Files, "PBASE = " + Quote(fileID));
            }

            internal static DataRow LatestByName(string folderID, string name)
            {
                DataRow[] rows = Select(Files, "PDRW = " + Quote(folderID) + " AND NAME = " + Quote(name) + " AND LAST = '1'");
                return rows.Length > 0 ? rows[0] : null;
            }

            internal static List<DataRow> LatestInFolder(string folderID, bool ascending)
            {
                string order = ascending ? "NAME ASC" : "NAME DESC";
                return new List<DataRow>(Files.Select("PDRW = " + Quote(folderID) + " AND LAST = '1'", order));
            }

            /// <summary>
            /// Files live in drawers (TYPE 2) and folders (TYPE 3).
            /// </summary>
            internal static bool IsContainer(string folderID)
            {
                return Select(Folders, "ID = " + Quote(folderID) + " AND (TYPE = '2' OR TYPE = '3')").Length > 0;
            }

            /// <summary>
            /// The local folder below dir that has the folder's path: a folder per name from the
            /// location down.
            /// </summary>
            internal static string LocalDir(string dir, string folderID)
            {
                List<DataRow> chain = Hierarchy.Ancestors(Hierarchy.FindFolder(folderID));
                for (int i = chain.Count - 1; i >= 0; i--)
                {
                    dir = Path.Combine(dir, Hierarchy.Str(chain[i], "NAME"));
                }
                return dir;
            }

            internal static DataRow Checkout(string fileID)
            {
                DataRow[] rows = Select(Checkouts, "FILEID = " + Quote(fileID));
                return rows.Length > 0 ? rows[0] : null;
            }

            internal static int CheckoutState(DataRow latest, string userID)
            {
                DataRow co = Checkout(Convert.ToString(latest["PBASE"]));
                if (co != null)
                {
                    return Convert.ToString(co["USERID"]) == userID ? CheckedOutByCurrentUser : CheckedOutByAnotherUser;
                }
                return IsSet(latest, "READONLY") ? FileIsReadOnly : NotCheckedOutState;
            }

            internal static int UndoState(string fileID, string userID)
            {
                DataRow co = Checkout(fileID);
                if (co == null)
                {
                    return UndoNotCheckedOut;
                }
                return Convert.ToString(co["USERID"]) == userID ? UndoSuccessful : UndoInsufficientPrivileges;
            }

            internal static bool SetFlag(string fileID, string column, bool value, ref int err, ref string msg)
            {
                DataRow[] rows = Revisions(fileID);
                if (rows.Length == 0)
                {
                    return Fail(ref err, ref msg, FileNotFound, "No file with ID " + fileID);
                }
                foreach (DataRow r in rows)
                {
                    r[column] = Flag(value);
                }
                return true;
            }

            /// <summary>
            /// Stores content under a name in a folder: a new file, or, when the folder has a file
            /// of that name, its next revision (or a replacement when it can't have revisions).
            /// </summary>
            internal static bool Store(string folderID, string name, byte[] content, string userID, string clientDir, string owner,
                                       string reason, ref string fileID, ref int err, ref string msg)
            {
                DataRow latest = LatestByName(folderID, name);
                if (latest == null)
                {
                    fileID = NewID("F");
                    string now = Now();
                    DataRow r = Files.NewRow();
                    r["CREADATE"] = now;
                    r["PERMLOCK"] = "0";
                    r["PBASE"] = fileID;
                    r["NAME"] = name;
                    r["REVISNUM"] = "0";
                    r["MAXREVIS"] = "0";
                    r["HASREVIS"] = "1";
                    r["HASSIGN"] = "1";
                    r["NUMBASIG"] = "0";
                    r["COMMENT"] = "";
                    r["READONLY"] = "0";
                    r["PDRW"] = folderID;
                    r["LAST"] = "1";
                    r["DISPLAYNAME"] = name;
                    WriteContent(r, content, userID, clientDir, owner, reason);
                    Files.Rows.Add(r);
                    return true;
                }
                fileID = Convert.ToString(latest["PBASE"]);
                int state = CheckoutState(latest, userID);
                if (state == CheckedOutByAnotherUser)
                {
                    return Fail(ref err, ref msg, FileCheckedOut, "File " + name + " is checked out by another user");
                }
                if (state == FileIsReadOnly)
                {
                    return Fail(ref err, ref msg, FileReadOnly, "File " + name + " is read-only");
                }
                StoreRevision(latest, content, userID, clientDir, owner, reason);
                return true;
            }

            /// <summary>
            /// New content for a file: its next revision (LAST and the file's ID move to it, the
            /// older one gets its own ID) when it can have revisions, else the newest revision's
            /// content replaced.
            /// </summary>
            internal static void StoreRevision(DataRow latest, byte[] content, string userID, string clientDir, string owner, string reason)
            {
                if (!IsSet(latest, "HASREVIS"))
                {
                    WriteContent(latest, content, userID, clientDir, owner, reason);
                    return;
                }
                DataRow r = Files.NewRow();
                r.ItemArray = latest.ItemArray;
                string revision = (Convert.ToInt64(latest["REVISNUM"]) + 1).ToString();
                r["REVISNUM"] = revision;
                latest["LAST"] = "0";
                latest[RevisionIDColumn] = NewID("F");
                WriteContent(r, content, userID, clientDir, owner, reason);
                Files.Rows.Add(r);
                foreach (DataRow rev in Revisions(Convert.ToString(latest["PBASE"])))
                {
                    rev["MAXREVIS"] = revision;
                }
            }

            private static void WriteContent(DataRow r, byte[] content, string userID, string clientDir, string owner, string reason)
            {
                string now = Now();
                string userName = UserName(userID);
                r["MODIDATE"] = now;
                r["JOBDATE"] = now;
                r["FILESIZE"] = content.Length.ToString();
                r["CHECKSUM"] = CRC32(content).ToString();
                r["MD5CHECKSUM"] = MD5Of(content);
                r["CLIENTDIR"] = clientDir;
                r["CLIENTPC"] = Environment.MachineName;
                r["REASON"] = reason;
                r["USERINFO"] = userName;
                r["OWNER"] = owner;
                r["OWNER_LOGIN"] = userName;
                r[ContentColumn] = Convert.ToBase64String(content);
            }

            internal static byte[] ContentOf(DataRow r)
            {
                return Convert.FromBase64String(Convert.ToString(r[ContentColumn]));
            }

            internal static string MD5Of(byte[] content)
            {
                using (MD5 md5 = MD5.Create())
                {
                    return BitConverter.ToString(md5.ComputeHash(content)).Replace("-", "").ToLowerInvariant();
                }
            }

            private static long CRC32(byte[] content)
            {
                uint crc = 0xFFFFFFFF;
                foreach (byte b in content)
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++)
                    {
                        crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                    }
                }
                return ~crc;
            }

            /// <summary>
            /// Processes the group's pending queue entries: each file's current revision goes into
            /// the group's staging cache, or the entry records why it could not. Returns the
            /// group's entries (none for an unknown group).
            /// </summary>
            internal static DataRow[] ProcessGroup(string groupID)
            {
                DataRow[] rows = Select(DownloadQueue, "GROUPID = " + Quote(groupID));
                foreach (DataRow q in rows)
                {
                    if (IsSet(q, "PROCESSED"))
                    {
                        continue;
                    }
                    string fileID = Convert.ToString(q["FILEID"]);
                    DataRow latest = Latest(fileID);
                    if (latest == null)
                    {
                        q["ERROR"] = "No file with ID " + fileID;
                    }
                    else
                    {
                        DeleteRows(FileCache, "GROUPID = " + Quote(groupID) + " AND FILEID = " + Quote(fileID));
                        AddRow(FileCache, FileCacheColumns, groupID, fileID, latest["MD5CHECKSUM"], latest["MODIDATE"], Now());
                    }
                    q["PROCESSED"] = "1";
                }
                return rows;
            }

            internal static bool IsCurrent(DataRow cached, DataRow latest)
            {
                return Convert.ToString(cached["MD5CHECKSUM"]) == Convert.ToString(latest["MD5CHECKSUM"]) &&
                       Convert.ToString(cached["MODIDATE"]) == Convert.ToString(latest["MODIDATE"]);
            }

            /// <summary>
            /// Whether the group's cache (any group's for "") holds the file's current revision.
            /// </summary>
            internal static bool IsCurrentInCache(string fileID, string groupID)
            {
                DataRow latest = Latest(fileID);
                if (latest == null)
                {
                    return false;
                }
                string filter = "FILEID = " + Quote(fileID);
                if (groupID.Length > 0)
                {
                    filter += " AND GROUPID = " + Quote(groupID);
                }
                foreach (DataRow c in Select(FileCache, filter))
                {
                    if (IsCurrent(c, latest))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// The file's record as key values in the metadata export layout:
            /// BelvaRex/FilterData/Set/Value, typed with the dt:dt attribute.
            /// </summary>
            internal static string MetadataXML(DataRow latest)
            {
                const string dtNamespace = "urn:schemas-microsoft-com:datatypes";
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("BelvaRex");
                root.SetAttribute("xmlns:dt", dtNamespace);
                doc.AppendChild(root);
                XmlElement filterData = doc.CreateElement("FilterData");
                root.AppendChild(filterData);
                XmlElement set = doc.CreateElement("Set");
                set.SetAttribute("index", "0");
                set.SetAttribute("keytype", "FILE");
                set.SetAttribute("filter", Convert.ToString(latest["PBASE"]));
                filterData.AppendChild(set);
                foreach (string column in FileRecordColumns)
                {
                    if (latest[column] == DBNull.Value)
                    {
                        continue;
                    }
                    string value = Convert.ToString(latest[column]);
                    string type = "string";
                    switch (column)
                    {
                        case "CREADATE":
                        case "MODIDATE":
                        case "JOBDATE":
                            type = "dateTime";
                            value = value.Replace(' ', 'T');
                            break;
                        case "FILESIZE":
                        case "REVISNUM":
                        case "MAXREVIS":
                        case "NUMBASIG":
                        case "CHECKSUM":
                            type = "float";
                            break;
                        case "PERMLOCK":
                        case "HASREVIS":
                        case "HASSIGN":
                        case "READONLY":
                        case "LAST":
                            type = "boolean";
                            break;
                    }
                    XmlElement key = doc.CreateElement("Value");
                    key.SetAttribute("Name", column);
                    XmlAttribute dt = doc.CreateAttribute("dt", "dt", dtNamespace);
                    dt.Value = type;
                    key.Attributes.Append(dt);
                    key.SetAttribute("keytype", "FILE");
                    key.InnerText = value;
                    set.AppendChild(key);
                }
                return doc.OuterXml;
            }
        }
    }
}
