// Part of the server stand-in "ECMAPIRDSHelper.RDSHelper" (see RDSHelper.cs): the members of the
// client utility component that ECMUtilityWrapper creates under the same ProgID. They retrieve
// stored files to local folders, build file links, re-apply folder key defaults (rekey), and run
// the utility's dialogs. The dialogs have no screen here: each writes its questions on standard
// output and reads the answers from standard input, then does what the dialog's OK does; an empty
// answer is the dialog's Cancel, which changes nothing and is no error.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace ECMAPIRDSHelper
{
    public partial class RDSHelper
    {
        // A wrong user name or password in the electronic signature dialog.
        private const int UtilErrSignature = -3001;
        private const int UtilErrBadDate = -3002;

        // The secure download keys of the files area, with the expiry date a link was given.
        internal static DataTable LinkKeys { get { Table("DownloadKeys", DownloadKeyColumns); return Table("DownloadKeys", "EXPIRES"); } }

        // The signature the dialog last gave a user (CALLERID) for a file, until an upload of that
        // file with a new signature records it.
        internal static readonly string[] PendingSignatureColumns = { "CALLERID", "FILEID", "USERID", "LOCATION", "REASON" };
        internal static DataTable PendingSignatures { get { return Table("PendingSignatures", PendingSignatureColumns); } }

        #region Retrieval

        public bool RetrieveFiles(string domainID, string userID, string[] fileIDs, string targetFolder, bool recreate,
                                  bool overwrite, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilLatestFiles(fileIDs, out files, ref err, ref msg))
                {
                    return false;
                }
                return UtilRetrieve(files, targetFolder, recreate, overwrite, false, ref err, ref msg);
            }
        }

        /// <summary>
        /// Asks for the local folder (targetFolder is the suggestion) and retrieves the files there;
        /// targetFolder comes back as the folder chosen, "" after a Cancel. An existing local file
        /// is overwritten only when the user says so for it (or overwrite is set).
        /// </summary>
        public bool RetrieveFilesDialog(string domainID, string userID, string[] fileIDs, ref string targetFolder, bool recreate,
                                        bool overwrite, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilLatestFiles(fileIDs, out files, ref err, ref msg))
                {
                    return false;
                }
                Console.WriteLine("Retrieve files");
                UtilPrintFiles(files);
                string chosen = UtilAsk("Local folder" + (string.IsNullOrEmpty(targetFolder) ? "" : " (suggested " + targetFolder + ")") + ": ");
                if (chosen.Length == 0)
                {
                    targetFolder = "";
                    return true;
                }
                targetFolder = chosen;
                return UtilRetrieve(files, chosen, recreate, overwrite, true, ref err, ref msg);
            }
        }

        /// <summary>
        /// Retrieves the files of the folder and of the folders below it; with recreate each goes
        /// under the server path of its folder below targetFolder, else all into targetFolder.
        /// </summary>
        public bool RetrieveAllFilesFromFolder(string domainID, string userID, string folderID, string targetFolder, bool recreate,
                                               bool overwrite, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilFilesBelow(folderID, out files, ref err, ref msg))
                {
                    return false;
                }
                return UtilRetrieve(files, targetFolder, recreate, overwrite, false, ref err, ref msg);
            }
        }

        /// <summary>
        /// As RetrieveAllFilesFromFolder, asking for the local folder first (targetFolder is the
        /// suggestion) and asking before each existing local file is overwritten.
        /// </summary>
        public bool RetrieveAllFilesFromFolderDialog(string domainID, string userID, string folderID, string targetFolder, bool recreate,
                                                     bool overwrite, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilFilesBelow(folderID, out files, ref err, ref msg))
                {
                    return false;
                }
                Console.WriteLine("Retrieve all files from " + Hierarchy.FolderPath(Hierarchy.FindFolder(folderID)));
                UtilPrintFiles(files);
                string chosen = UtilAsk("Local folder" + (string.IsNullOrEmpty(targetFolder) ? "" : " (suggested " + targetFolder + ")") + ": ");
                if (chosen.Length == 0)
                {
                    return true;
                }
                return UtilRetrieve(files, chosen, recreate, overwrite, true, ref err, ref msg);
            }
        }

        #endregion

        #region Links

        /// <summary>
        /// One link per file, CR LF between them, on this helper's server URL. A secure link holds
        /// a fresh download key, stored with the expiry date (expiresDatetime, "" for none).
        /// </summary>
        public bool GetFilesLinks(string domainID, string userID, string[] fileIDs, bool secure, string expiresDatetime,
                                  bool placeInClipboard, ref string linksCRLF, ref int err, ref string msg)
        {
            lock (Data)
            {
                // There is no clipboard on this machine: placeInClipboard is ignored, and the links
                // come back in linksCRLF only.
                List<DataRow> files;
                if (!UtilLatestFiles(fileIDs, out files, ref err, ref msg))
                {
                    return false;
                }
                string expires = "";
                if (secure && !string.IsNullOrEmpty(expiresDatetime))
                {
                    DateTime parsed;
                    if (!DateTime.TryParse(expiresDatetime, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                    {
                        return Fail(ref err, ref msg, UtilErrBadDate, "Invalid expiry date: " + expiresDatetime);
                    }
                    expires = parsed.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                }
                List<string> links = new List<string>();
                foreach (DataRow file in files)
                {
                    links.Add(UtilLink(Convert.ToString(file["PBASE"]), userID, secure, expires));
                }
                linksCRLF = string.Join("\r\n", links);
                return true;
            }
        }

        /// <summary>
        /// Shows the plain link of each file.
        /// </summary>
        public bool GetFilesLinksDialog(string domainID, string userID, string[] fileIDs, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilLatestFiles(fileIDs, out files, ref err, ref msg))
                {
                    return false;
                }
                Console.WriteLine("File links");
                foreach (DataRow file in files)
                {
                    Console.WriteLine("  " + file["NAME"] + "  " + UtilLink(Convert.ToString(file["PBASE"]), userID, false, ""));
                }
                return true;
            }
        }

        #endregion

        #region Keys

        /// <summary>
        /// Re-applies the key defaults of each file's folder to the file's keys: a key the folder
        /// has a default for takes the default's value and type; the file's other keys stay. A
        /// folder ID stands for the files in that folder.
        /// </summary>
        public bool Rekey(string domainID, string userID, string[] ids, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilFilesOfIDs(ids, out files, ref err, ref msg))
                {
                    return false;
                }
                foreach (DataRow file in files)
                {
                    string fileID = Convert.ToString(file["PBASE"]);
                    foreach (DataRow d in Select(FolderUDKDefaults, "FOLDERID = " + Quote(Convert.ToString(file["PDRW"]))))
                    {
                        UtilSetFileKey(fileID, Convert.ToString(d["ATTRIBUTEID"]), Convert.ToString(d["VALUE"]), Convert.ToString(d["DATATYPE"]));
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Asks, for each file (a folder ID stands for its files), the value of each key its folder
        /// has a default for, showing the file's current value or else the default, and stores the
        /// answers once all are given. An empty answer cancels the whole dialog.
        /// </summary>
        public bool RekeyDialog(string domainID, string userID, string[] ids, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilFilesOfIDs(ids, out files, ref err, ref msg))
                {
                    return false;
                }
                Console.WriteLine("Rekey");
                List<string[]> answers = new List<string[]>();
                foreach (DataRow file in files)
                {
                    string fileID = Convert.ToString(file["PBASE"]);
                    Console.WriteLine(file["NAME"] + " (" + fileID + ")");
                    foreach (DataRow d in Select(FolderUDKDefaults, "FOLDERID = " + Quote(Convert.ToString(file["PDRW"]))))
                    {
                        string attributeID = Convert.ToString(d["ATTRIBUTEID"]);
                        string name = AttributeName(attributeID);
                        if (name == null)
                        {
                            continue;
                        }
                        DataRow[] current = Select(FileUDKs, "FILEID = " + Quote(fileID) + " AND ATTRIBUTEID = " + Quote(attributeID));
                        string shown = current.Length > 0 ? Convert.ToString(current[0]["VALUE"]) : Convert.ToString(d["VALUE"]);
                        string value = UtilAsk("  " + name + " [" + shown + "]: ");
                        if (value.Length == 0)
                        {
                            return true;
                        }
                        answers.Add(new string[] { fileID, attributeID, value, Convert.ToString(d["DATATYPE"]) });
                    }
                }
                foreach (string[] a in answers)
                {
                    UtilSetFileKey(a[0], a[1], a[2], a[3]);
                }
                return true;
            }
        }

        #endregion

        #region Adding, check-out and check-in

        /// <summary>
        /// Asks for the local files, one path a line up to an empty line, then adds them as
        /// AddFilesDialogNoPicker does. No path is a Cancel.
        /// </summary>
        public bool AddFilesDialog(string domainID, string userID, string targetFolderID, ref object newFileIDs, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!FileStore.IsContainer(targetFolderID))
                {
                    return Fail(ref err, ref msg, FileStore.FolderNotFound, "No drawer or folder with ID " + targetFolderID);
                }
                Console.WriteLine("Add files to " + Hierarchy.FolderPath(Hierarchy.FindFolder(targetFolderID)));
                List<string> paths = new List<string>();
                string path = UtilAsk("Local file (empty line ends): ");
                while (path.Length > 0)
                {
                    paths.Add(path);
                    path = UtilAsk("Local file (empty line ends): ");
                }
                if (paths.Count == 0)
                {
                    newFileIDs = new string[0];
                    return true;
                }
                return AddFilesDialogNoPicker(domainID, userID, paths.ToArray(), targetFolderID, ref newFileIDs, ref err, ref msg);
            }
        }

        /// <summary>
        /// Shows the files to add and asks for the reason, then stores each as AddFile does (a new
        /// file, or the next revision of the file of that name), with the reason on the revision.
        /// newFileIDs receives the files' IDs; an empty reason cancels and adds nothing.
        /// </summary>
        public bool AddFilesDialogNoPicker(string domainID, string userID, string[] localFilePaths, string targetFolderID,
                                           ref object newFileIDs, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!FileStore.IsContainer(targetFolderID))
                {
                    return Fail(ref err, ref msg, FileStore.FolderNotFound, "No drawer or folder with ID " + targetFolderID);
                }
                foreach (string path in localFilePaths)
                {
                    if (!File.Exists(path))
                    {
                        return Fail(ref err, ref msg, FileStore.LocalFileError, "Local file not found: " + path);
                    }
                }
                Console.WriteLine("Add to " + Hierarchy.FolderPath(Hierarchy.FindFolder(targetFolderID)) + ":");
                foreach (string path in localFilePaths)
                {
                    Console.WriteLine("  " + path);
                }
                string reason = UtilAsk("Reason: ");
                if (reason.Length == 0)
                {
                    newFileIDs = new string[0];
                    return true;
                }
                List<string> ids = new List<string>();
                foreach (string path in localFilePaths)
                {
                    string fileID = "";
                    string dir = Path.GetDirectoryName(Path.GetFullPath(path));
                    if (!FileStore.Store(targetFolderID, Path.GetFileName(path), File.ReadAllBytes(path), userID, dir,
                                         Environment.UserName, reason, ref fileID, ref err, ref msg))
                    {
                        return false;
                    }
                    ids.Add(fileID);
                }
                newFileIDs = ids.ToArray();
                return true;
            }
        }

        /// <summary>
        /// Shows the files and the local folder and asks to confirm, then checks them out as
        /// CheckoutFiles does. Any answer but yes cancels.
        /// </summary>
        public bool CheckoutFilesDialog(string domainID, string userID, string[] fileIDs, string targetFolder, bool recreate,
                                        bool overwrite, bool dontGetLocalCopy, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilLatestFiles(fileIDs, out files, ref err, ref msg))
                {
                    return false;
                }
                Console.WriteLine("Check out to " + targetFolder + ":");
                UtilPrintFiles(files);
                if (!UtilYes("Check out these files? (y/n): "))
                {
                    return true;
                }
                return CheckoutFiles(domainID, userID, fileIDs, targetFolder, recreate, overwrite, dontGetLocalCopy, ref err, ref msg);
            }
        }

        /// <summary>
        /// Shows the files and asks for the reason, then checks them in as CheckInFiles does,
        /// keeping the local copies. An empty reason cancels.
        /// </summary>
        public bool CheckInFilesDialog(string domainID, string userID, string folderID, string[] fileIDs, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilLatestFiles(fileIDs, out files, ref err, ref msg))
                {
                    return false;
                }
                Console.WriteLine("Check in:");
                UtilPrintFiles(files);
                string reason = UtilAsk("Reason: ");
                if (reason.Length == 0)
                {
                    return true;
                }
                return CheckInFiles(domainID, userID, folderID, fileIDs, reason, false, "", ref err, ref msg);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shows the file's properties; false when there is no such file.
        /// </summary>
        public bool FilePropertiesDialog(string domainID, string userID, string fileID, string parentID)
        {
            lock (Data)
            {
                DataRow file = FileStore.Latest(fileID);
                DataRow folder = Hierarchy.FindFolder(parentID);
                if (file == null || folder == null)
                {
                    return false;
                }
                DataRow co = FileStore.Checkout(fileID);
                StringBuilder text = new StringBuilder();
                text.AppendLine("File properties");
                text.AppendLine("  Name:        " + file["NAME"]);
                text.AppendLine("  ID:          " + fileID);
                text.AppendLine("  Folder:      " + Hierarchy.FolderPath(folder));
                text.AppendLine("  Revision:    " + file["REVISNUM"] + " of " + file["MAXREVIS"]);
                text.AppendLine("  Size:        " + file["FILESIZE"]);
                text.AppendLine("  Created:     " + file["CREADATE"]);
                text.AppendLine("  Modified:    " + file["MODIDATE"]);
                text.AppendLine("  Owner:       " + file["OWNER_LOGIN"]);
                text.AppendLine("  Reason:      " + file["REASON"]);
                text.AppendLine("  Read-only:   " + (IsSet(file, "READONLY") ? "yes" : "no"));
                text.AppendLine("  Checked out: " + (co == null ? "no" : "by " + UserName(Convert.ToString(co["USERID"])) + " since " + co["COTIME"]));
                text.AppendLine("  Signatures:  " + file["NUMBASIG"]);
                UtilKeyLines(text, "Key", Select(FileUDKs, "FILEID = " + Quote(fileID)));
                Console.Write(text.ToString());
                return true;
            }
        }

        /// <summary>
        /// Shows the properties of the folder at where/level; retValue receives the text shown.
        /// False when there is no such folder.
        /// </summary>
        public bool FolderPropertiesDialog(string domainID, string userID, string userName, string domainName, string serverName,
                                           string where, long level, string folderID, ref string retValue)
        {
            lock (Data)
            {
                DataRow folder = Hierarchy.FindFolder(folderID);
                if (folder == null)
                {
                    return false;
                }
                int type = Hierarchy.FolderType(folder);
                StringBuilder text = new StringBuilder();
                text.AppendLine(Hierarchy.LevelNames[type] + " properties (" + userName + "@" + domainName + " on " + serverName + ")");
                text.AppendLine("  Name:      " + folder["NAME"]);
                text.AppendLine("  ID:        " + folderID);
                text.AppendLine("  Path:      " + Hierarchy.FolderPath(folder));
                text.AppendLine("  Where:     " + where + " (level " + level + ")");
                text.AppendLine("  Children:  " + Hierarchy.ChildFolders(folderID).Length);
                text.AppendLine("  Files:     " + FileStore.LatestInFolder(folderID, true).Count);
                text.AppendLine("  Max files: " + folder["MAXFILES"]);
                UtilKeyLines(text, "Key default", Select(FolderUDKDefaults, "FOLDERID = " + Quote(folderID)));
                Console.Write(text.ToString());
                retValue = text.ToString();
                return true;
            }
        }

        #endregion

        #region Clone and move

        /// <summary>
        /// Asks for the name of the copy of the folder at localPath and clones it as CloneFolder
        /// does; newName receives the name. An empty name cancels (wasCancelled).
        /// </summary>
        public bool CloneFolderDialog(string domainID, string userID, string localPath, ref string newName, ref bool wasCancelled,
                                      ref int err, ref string msg)
        {
            lock (Data)
            {
                Console.WriteLine("Clone " + localPath);
                string name = UtilAsk("New name" + (string.IsNullOrEmpty(newName) ? "" : " (suggested " + newName + ")") + ": ");
                if (name.Length == 0)
                {
                    wasCancelled = true;
                    return true;
                }
                wasCancelled = false;
                if (!CloneFolder(m_serverURL, domainID, userID, localPath, name, ref err, ref msg))
                {
                    return false;
                }
                newName = name;
                return true;
            }
        }

        /// <summary>
        /// Lists the containers the object (objectType 2 cabinet, 3 drawer, 4 folder) can go into,
        /// asks for the target (targetID is the suggestion) and moves it as MoveFolder does. Returns
        /// true when moved (retBool true, targetID the target) or cancelled (retBool false,
        /// targetID ""), false on an error.
        /// </summary>
        public object MoveFolderDialog(string domainID, string userID, string sourceID, int objectType, ref string targetID,
                                       ref bool retBool, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow source = Hierarchy.FindFolder(sourceID);
                if (source == null)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + sourceID);
                }
                Console.WriteLine("Move " + Hierarchy.FolderPath(source) + " to:");
                foreach (DataRow r in Select(Folders, ""))
                {
                    int type = Hierarchy.FolderType(r);
                    if (objectType == 4 ? (type == 2 || type == 3) : type == objectType - 2)
                    {
                        Console.WriteLine("  " + r["ID"] + "  " + Hierarchy.FolderPath(r));
                    }
                }
                string target = UtilAsk("Target ID" + (string.IsNullOrEmpty(targetID) ? "" : " (suggested " + targetID + ")") + ": ");
                if (target.Length == 0)
                {
                    targetID = "";
                    retBool = false;
                    return true;
                }
                if (!MoveFolder(domainID, userID, sourceID, target, "", ref err, ref msg))
                {
                    return false;
                }
                targetID = target;
                retBool = true;
                return true;
            }
        }

        /// <summary>
        /// Lists the drawers and folders, asks for the target (targetID is the suggestion) and
        /// moves the files with all their revisions as MoveFiles does. retBool tells whether they
        /// moved; a Cancel leaves targetID "".
        /// </summary>
        public bool MoveFilesDialog(string domainID, string userID, string[] fileIDs, ref string targetID, ref bool retBool,
                                    ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> files;
                if (!UtilLatestFiles(fileIDs, out files, ref err, ref msg))
                {
                    return false;
                }
                Console.WriteLine("Move:");
                UtilPrintFiles(files);
                Console.WriteLine("to:");
                foreach (DataRow r in Select(Folders, "TYPE = '2' OR TYPE = '3'"))
                {
                    Console.WriteLine("  " + r["ID"] + "  " + Hierarchy.FolderPath(r));
                }
                string target = UtilAsk("Target ID" + (string.IsNullOrEmpty(targetID) ? "" : " (suggested " + targetID + ")") + ": ");
                if (target.Length == 0)
                {
                    targetID = "";
                    retBool = false;
                    return true;
                }
                if (!MoveFiles(domainID, userID, fileIDs, target, true, 0, "", ref err, ref msg))
                {
                    return false;
                }
                targetID = target;
                retBool = true;
                return true;
            }
        }

        #endregion

        #region Electronic signature

        /// <summary>
        /// Asks for the signer's user name and password (a user of the caller's domain), the
        /// location and the reason; signerUserID receives the signer's ID. An empty user name
        /// cancels, leaving the outputs empty. The signature is kept for the caller and the file, and
        /// recorded only when the file is then stored with a new signature.
        /// </summary>
        public bool ShowESigDialog(string domainID, string userID, string fileID, ref string signerUserID, ref string location,
                                   ref string reason, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow file = FileStore.Latest(fileID);
                Console.WriteLine("Electronic signature for " + (file == null ? fileID : file["NAME"] + " (" + fileID + ")"));
                string name = UtilAsk("User name: ");
                if (name.Length == 0)
                {
                    signerUserID = "";
                    location = "";
                    reason = "";
                    return true;
                }
                string password = UtilAsk("Password: ");
                DataRow[] signer = Select(Users, "DOMAINID = " + Quote(domainID) + " AND NAME = " + Quote(name));
                if (signer.Length == 0 || Convert.ToString(signer[0]["PASSWORD"]) != password)
                {
                    return Fail(ref err, ref msg, UtilErrSignature, "Wrong user name or password for the signature of " + name);
                }
                string where = UtilAsk("Location: ");
                string why = UtilAsk("Reason: ");
                signerUserID = Convert.ToString(signer[0]["ID"]);
                location = where;
                reason = why;
                DeleteRows(PendingSignatures, "CALLERID = " + Quote(userID) + " AND FILEID = " + Quote(fileID));
                AddRow(PendingSignatures, PendingSignatureColumns, userID, fileID, signerUserID, location, reason);
                return true;
            }
        }

        #endregion

        #region Utility routines

        // The answer to a question on standard input, trimmed; "" at the end of the input.
        internal static string UtilAsk(string question)
        {
            Console.Write(question);
            return (Console.ReadLine() ?? "").Trim();
        }

        internal static bool UtilYes(string question)
        {
            return UtilAsk(question).StartsWith("y", StringComparison.OrdinalIgnoreCase);
        }

        private static void UtilPrintFiles(IEnumerable<DataRow> files)
        {
            foreach (DataRow file in files)
            {
                Console.WriteLine("  " + file["PBASE"] + "  " + file["NAME"] + "  (revision " + file["REVISNUM"] + ")");
            }
        }

        // A line "  label name: value" per key row whose attribute the server knows.
        private static void UtilKeyLines(StringBuilder text, string label, DataRow[] keys)
        {
            foreach (DataRow k in keys)
            {
                string name = AttributeName(Convert.ToString(k["ATTRIBUTEID"]));
                if (name != null)
                {
                    text.AppendLine("  " + label + " " + name + ": " + k["VALUE"]);
                }
            }
        }

        // The newest revision of each file, in the order given; an unknown ID fails.
        private static bool UtilLatestFiles(string[] fileIDs, out List<DataRow> files, ref int err, ref string msg)
        {
            files = new List<DataRow>();
            foreach (string id in fileIDs)
            {
                DataRow latest = FileStore.Latest(id);
                if (latest == null)
                {
                    return Fail(ref err, ref msg, FileStore.FileNotFound, "No file with ID " + id);
                }
                files.Add(latest);
            }
            return true;
        }

        // The newest revisions of the files in the folder and in every folder below it.
        private static bool UtilFilesBelow(string folderID, out List<DataRow> files, ref int err, ref string msg)
        {
            files = new List<DataRow>();
            DataRow folder = Hierarchy.FindFolder(folderID);
            if (folder == null)
            {
                return Fail(ref err, ref msg, FileStore.FolderNotFound, "No folder with ID " + folderID);
            }
            List<DataRow> subtree = new List<DataRow>();
            Hierarchy.CollectSubtree(folder, subtree);
            foreach (DataRow f in subtree)
            {
                files.AddRange(FileStore.LatestInFolder(Convert.ToString(f["ID"]), true));
            }
            return true;
        }

        // The newest revisions of the files named by file IDs, and of the files in the folders
        // named by folder IDs; an ID of neither fails.
        private static bool UtilFilesOfIDs(string[] ids, out List<DataRow> files, ref int err, ref string msg)
        {
            files = new List<DataRow>();
            foreach (string id in ids)
            {
                DataRow latest = FileStore.Latest(id);
                if (latest != null)
                {
                    files.Add(latest);
                }
                else if (Hierarchy.FindFolder(id) != null)
                {
                    files.AddRange(FileStore.LatestInFolder(id, true));
                }
                else
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + id);
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the content of the files into targetFolder, which must exist (with recreate,
        /// under the server path of each file's folder). An existing local file is replaced with
        /// overwrite; else, with ask, the user is asked and a no skips it, and without ask it is
        /// refused before anything is written.
        /// </summary>
        private static bool UtilRetrieve(List<DataRow> files, string targetFolder, bool recreate, bool overwrite, bool ask,
                                         ref int err, ref string msg)
        {
            if (string.IsNullOrEmpty(targetFolder) || !Directory.Exists(targetFolder))
            {
                return Fail(ref err, ref msg, FileStore.LocalFileError, "Local folder not found: " + targetFolder);
            }
            List<KeyValuePair<DataRow, string>> plan = new List<KeyValuePair<DataRow, string>>();
            foreach (DataRow file in files)
            {
                string dir = recreate ? FileStore.LocalDir(targetFolder, Convert.ToString(file["PDRW"])) : targetFolder;
                string target = Path.Combine(dir, Convert.ToString(file["NAME"]));
                if (File.Exists(target) && !overwrite)
                {
                    if (!ask)
                    {
                        return Fail(ref err, ref msg, FileStore.LocalFileError, "Local file exists: " + target);
                    }
                    if (!UtilYes("Overwrite " + target + "? (y/n): "))
                    {
                        continue;
                    }
                }
                plan.Add(new KeyValuePair<DataRow, string>(file, target));
            }
            foreach (KeyValuePair<DataRow, string> p in plan)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(p.Value));
                File.WriteAllBytes(p.Value, FileStore.ContentOf(p.Key));
            }
            return true;
        }

        // A file's link on this helper's server URL: by file ID, or, when secure, by a fresh
        // download key stored with its expiry.
        private string UtilLink(string fileID, string userID, bool secure, string expires)
        {
            string server = m_serverURL.TrimEnd('/');
            if (!secure)
            {
                return server + "/download?file=" + Uri.EscapeDataString(fileID);
            }
            string token = Guid.NewGuid().ToString("N");
            DataRow key = AddRow(LinkKeys, DownloadKeyColumns, token, fileID, userID, Now());
            key["EXPIRES"] = expires;
            return server + "/download?key=" + token;
        }

        // Sets one key of a file, adding it when the file lacks it.
        private static void UtilSetFileKey(string fileID, string attributeID, string value, string dataType)
        {
            DataRow[] rows = Select(FileUDKs, "FILEID = " + Quote(fileID) + " AND ATTRIBUTEID = " + Quote(attributeID));
            if (rows.Length == 0)
            {
                AddRow(FileUDKs, FileUDKColumns, fileID, attributeID, value, dataType);
                return;
            }
            rows[0]["VALUE"] = value;
            rows[0]["DATATYPE"] = dataType;
        }

        #endregion
    }
}
