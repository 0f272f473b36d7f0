// Part of the server stand-in "ECMAPIRDSHelper.RDSHelper" (see RDSHelper.cs): the hierarchy of
// locations, cabinets, drawers and folders, kept in the shared Folders table (TYPE 0..3,
// PARENTID), and the paths through it down to the files of the shared Files table. A location
// sits at the top, a cabinet in a location, a drawer in a cabinet, a folder in a drawer or in
// another folder. Names are unique among siblings (compared without regard to case, as the
// DataTable does); a path is "\Location\Cabinet\Drawer\Folder[\Folder...][\File]".
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace ECMAPIRDSHelper
{
    public partial class RDSHelper
    {
        public bool GetLocations(string domainID, string userID, ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                recordSet = Hierarchy.FolderList(Hierarchy.SortByName(Hierarchy.ChildFolders(""), true));
                return true;
            }
        }

        public bool GetCabinets(string domainID, string userID, string parentID, ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.ListChildren(parentID, 1, ref recordSet, ref err, ref msg);
            }
        }

        public bool GetDrawers(string domainID, string userID, string parentID, ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.ListChildren(parentID, 2, ref recordSet, ref err, ref msg);
            }
        }

        public bool GetFolders(string domainID, string userID, string parentID, ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.ListChildren(parentID, 3, ref recordSet, ref err, ref msg);
            }
        }

        /// <summary>
        /// One chunk of the children of a parent ("" for the locations), sorted by name (sortType
        /// 0 descending, 1 ascending). startIndex is 1-based; nextIndex is 0 after the last chunk;
        /// total is the number of children. containerType names the parent's level, or is "" for
        /// the top level.
        /// </summary>
        public bool GetFoldersChunk(string domainID, string userID, string parentID, string containerType,
                                    int startIndex, int chunkSize, int sortType,
                                    ref int nextIndex, ref int total, ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (startIndex < 1 || chunkSize < 1)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrInvalidInput, "The start index and chunk size must be 1 or more");
                }
                if (parentID.Length == 0)
                {
                    if (containerType.Length != 0)
                    {
                        return Fail(ref err, ref msg, Hierarchy.ErrInvalidInput, "The top level is no " + containerType);
                    }
                }
                else
                {
                    DataRow parent = Hierarchy.FindFolder(parentID);
                    if (parent == null)
                    {
                        return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + parentID);
                    }
                    string level = Hierarchy.LevelNames[Hierarchy.FolderType(parent)];
                    if (!string.Equals(level, containerType, StringComparison.OrdinalIgnoreCase))
                    {
                        return Fail(ref err, ref msg, Hierarchy.ErrInvalidInput, parentID + " is a " + level + ", not a " + containerType);
                    }
                }

                List<DataRow> children = Hierarchy.SortByName(Hierarchy.ChildFolders(parentID), sortType != 0);
                List<object[]> rows = new List<object[]>();
                foreach (DataRow child in ChunkOf(children, startIndex, chunkSize, ref nextIndex))
                {
                    rows.Add(new object[] { Hierarchy.Cell(child, "ID"), Hierarchy.Cell(child, "NAME") });
                }
                total = children.Count;
                recordSet = RecordSet(rows, Hierarchy.FolderChunkColumns);
                return true;
            }
        }

        /// <summary>
        /// The objects of one level (0 location .. 3 folder) with this name; with like, name is a
        /// pattern in which % stands for any text and _ for one character.
        /// </summary>
        public bool GetFoldersByName(string domainID, string userID, int level, string name, bool like,
                                     ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (level < 0 || level > 3)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrInvalidInput, "Unknown folder level " + level);
                }
                Regex pattern = null;
                if (like)
                {
                    string expr = Regex.Escape(name).Replace("%", ".*").Replace("_", ".");
                    pattern = new Regex("^" + expr + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                }
                List<DataRow> found = new List<DataRow>();
                foreach (DataRow r in Select(Folders, "TYPE = " + Quote(level.ToString())))
                {
                    string rowName = Hierarchy.Str(r, "NAME");
                    if (like ? pattern.IsMatch(rowName) : string.Equals(rowName, name, StringComparison.OrdinalIgnoreCase))
                    {
                        found.Add(r);
                    }
                }
                recordSet = Hierarchy.FolderList(Hierarchy.SortByName(found.ToArray(), true));
                return true;
            }
        }

        public bool GetLocationDetails(string domainID, string userID, string objectID, ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = Hierarchy.FindFolderOfTypes(objectID, 0, 0, ref err, ref msg);
                if (r == null)
                {
                    return false;
                }
                recordSet = RecordSet(new List<object[]> { new object[] { Hierarchy.Cell(r, "NAME"), Hierarchy.FolderPath(r), Hierarchy.Cell(r, "MAXFILES") } }, 3);
                return true;
            }
        }

        public bool GetCabinetDetails(string domainID, string userID, string objectID, ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.Details(objectID, 1, 1, ref recordSet, ref err, ref msg);
            }
        }

        public bool GetDrawerDetails(string domainID, string userID, string objectID, ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.Details(objectID, 2, 2, ref recordSet, ref err, ref msg);
            }
        }

        /// <summary>
        /// The details of a folder, and of a cabinet or drawer too: the connector asks this for
        /// the parent of any of them.
        /// </summary>
        public bool GetFolderDetails(string domainID, string userID, string objectID, ref object[,] recordSet, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.Details(objectID, 1, 3, ref recordSet, ref err, ref msg);
            }
        }

        /// <summary>
        /// 0 location, 1 cabinet, 2 drawer, 3 folder, 4 file.
        /// </summary>
        public bool DetermineObjectTypeFromID(string domainID, string userID, string objectID, ref int type, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = Hierarchy.FindFolder(objectID);
                if (r != null)
                {
                    type = Hierarchy.FolderType(r);
                    return true;
                }
                if (FileStore.Latest(objectID) != null)
                {
                    type = 4;
                    return true;
                }
                return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + objectID);
            }
        }

        public bool GetFullPathFromID(string domainID, string userID, string objectID, ref string path, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = Hierarchy.FindFolder(objectID);
                if (r != null)
                {
                    path = Hierarchy.FolderPath(r);
                    return true;
                }
                DataRow file = FileStore.Latest(objectID);
                if (file != null)
                {
                    path = Hierarchy.FolderPath(Hierarchy.FindFolder(Hierarchy.Str(file, "PDRW"))) + "\\" + Hierarchy.Str(file, "NAME");
                    return true;
                }
                return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + objectID);
            }
        }

        /// <summary>
        /// The IDs of each level a path passes through; folderID is the deepest folder, fileID
        /// the file (latest revision) the path ends in, if it ends in one. Levels the path does
        /// not reach are "".
        /// </summary>
        public bool GetObjectIDFromPath(string domainID, string userID, string path,
                                        ref string locationID, ref string cabinetID, ref string drawerID, ref string folderID, ref string fileID,
                                        ref int err, ref string msg)
        {
            lock (Data)
            {
                string[] ids = new string[4];
                string fileName = "";
                if (!Hierarchy.ResolvePath(path, ids, ref fileName, ref err, ref msg))
                {
                    return false;
                }
                string found = "";
                if (fileName.Length > 0)
                {
                    string containerID = ids[3].Length > 0 ? ids[3] : ids[2];
                    DataRow file = Hierarchy.FindFileByName(Select(Files, "PDRW = " + Quote(containerID) + " AND LAST = '1'"), fileName);
                    if (file == null)
                    {
                        return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Nothing named \"" + fileName + "\" in " + path);
                    }
                    found = Hierarchy.Str(file, "PBASE");
                }
                locationID = ids[0];
                cabinetID = ids[1];
                drawerID = ids[2];
                folderID = ids[3];
                fileID = found;
                return true;
            }
        }

        /// <summary>
        /// As GetObjectIDFromPath, for a path that ends in a file: fileID is that revision's own
        /// ID, or the file's for its newest revision.
        /// </summary>
        public bool GetObjectIDFromPathWithVersion(string domainID, string userID, string path, string revision,
                                                   ref string locationID, ref string cabinetID, ref string drawerID, ref string folderID, ref string fileID,
                                                   ref int err, ref string msg)
        {
            lock (Data)
            {
                string[] ids = new string[4];
                string fileName = "";
                if (!Hierarchy.ResolvePath(path, ids, ref fileName, ref err, ref msg))
                {
                    return false;
                }
                if (fileName.Length == 0)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrInvalidInput, path + " is no file");
                }
                string containerID = ids[3].Length > 0 ? ids[3] : ids[2];
                DataRow file = Hierarchy.FindFileByName(Select(Files, "PDRW = " + Quote(containerID) + " AND REVISNUM = " + Quote(revision)), fileName);
                if (file == null)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "No revision " + revision + " of " + path);
                }
                locationID = ids[0];
                cabinetID = ids[1];
                drawerID = ids[2];
                folderID = ids[3];
                fileID = Hierarchy.Str(file, IsSet(file, "LAST") ? "PBASE" : RevisionIDColumn);
                return true;
            }
        }

        /// <summary>
        /// The folder that holds all these files, or "" when they are not all in one folder.
        /// </summary>
        public bool GetCommonFolderID(string domainID, string userID, string[] fileIDs, ref string folderID, ref int err, ref string msg)
        {
            lock (Data)
            {
                string common = null;
                foreach (string id in fileIDs)
                {
                    DataRow file = FileStore.Latest(id);
                    if (file == null)
                    {
                        return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown file ID " + id);
                    }
                    string pdrw = Hierarchy.Str(file, "PDRW");
                    if (common == null)
                    {
                        common = pdrw;
                    }
                    else if (common != pdrw)
                    {
                        common = "";
                    }
                }
                folderID = common ?? "";
                return true;
            }
        }

        public bool AddLocation(string domainID, string userID, string name, ref string id, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.AddObject(0, "", name, ref id, ref err, ref msg);
            }
        }

        public bool AddCabinet(string domainID, string userID, string parentID, string name, ref string id, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.AddObject(1, parentID, name, ref id, ref err, ref msg);
            }
        }

        public bool AddDrawer(string domainID, string userID, string parentID, string name, ref string id, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.AddObject(2, parentID, name, ref id, ref err, ref msg);
            }
        }

        public bool AddFolder(string domainID, string userID, string parentID, string name, ref string id, ref int err, ref string msg)
        {
            lock (Data)
            {
                return Hierarchy.AddObject(3, parentID, name, ref id, ref err, ref msg);
            }
        }

        /// <summary>
        /// Deletes an object that holds nothing: no child and no file.
        /// </summary>
        public bool DeleteFolder(string domainID, string userID, string objectID, string reason, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = Hierarchy.FindFolder(objectID);
                if (r == null)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + objectID);
                }
                if (Hierarchy.ChildFolders(objectID).Length > 0 || Select(Files, "PDRW = " + Quote(objectID)).Length > 0)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrInvalidInput, "The " + Hierarchy.LevelNames[Hierarchy.FolderType(r)] + " " + Hierarchy.FolderPath(r) + " is not empty");
                }
                Folders.Rows.Remove(r);
                return true;
            }
        }

        /// <summary>
        /// Deletes an object with everything below it, the files included.
        /// </summary>
        public bool DeleteFolderDeep(string domainID, string userID, string objectID, string reason, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = Hierarchy.FindFolder(objectID);
                if (r == null)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + objectID);
                }
                List<DataRow> subtree = new List<DataRow>();
                Hierarchy.CollectSubtree(r, subtree);
                foreach (DataRow folder in subtree)
                {
                    DeleteRows(Files, "PDRW = " + Quote(Hierarchy.Str(folder, "ID")));
                    Folders.Rows.Remove(folder);
                }
                return true;
            }
        }

        public bool RenameFolder(string domainID, string userID, string objectID, string newName, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = Hierarchy.FindFolder(objectID);
                if (r == null)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + objectID);
                }
                if (!Hierarchy.CheckName(Hierarchy.ParentOf(r), newName, objectID, ref err, ref msg))
                {
                    return false;
                }
                r["NAME"] = newName;
                return true;
            }
        }

        /// <summary>
        /// Moves an object with everything below it into another container of the right type,
        /// but never into itself or below itself.
        /// </summary>
        public bool MoveFolder(string domainID, string userID, string sourceID, string destinationID, string reason, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow r = Hierarchy.FindFolder(sourceID);
                if (r == null)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + sourceID);
                }
                DataRow target = Hierarchy.FindFolder(destinationID);
                if (target == null)
                {
                    return Fail(ref err, ref msg, Hierarchy.ErrUnknownObject, "Unknown ID " + destinationID);
                }
                foreach (DataRow a in Hierarchy.Ancestors(target))
                {
                    if (Hierarchy.Str(a, "ID") == sourceID)
                    {
                        return Fail(ref err, ref msg, Hierarchy.ErrInvalidInput, "Cannot move " + Hierarchy.FolderPath(r) + " into itself or below it");
                    }
                }
                if (!Hierarchy.CheckParentType(Hierarchy.FolderType(r), target, ref err, ref msg) ||
                    !Hierarchy.CheckName(destinationID, Hierarchy.Str(r, "NAME"), sourceID, ref err, ref msg))
                {
                    return false;
                }
                r["PARENTID"] = destinationID;
                return true;
            }
        }

        /// <summary>
        /// Copies the object at folderPath, with the objects below it but without files, beside
        /// itself under newName.
        /// </summary>
        public bool CloneFolder(string serverURL, string domainID, string userID, string folderPath, string newName, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow source = Hierarchy.FindByPath(folderPath, ref err, ref msg);
                if (source == null || !Hierarchy.CheckName(Hierarchy.ParentOf(source), newName, null, ref err, ref msg))
                {
                    return false;
                }
                Hierarchy.CopySubtree(source, Hierarchy.ParentOf(source), newName);
                return true;
            }
        }

        /// <summary>
        /// The rules and lookups of the hierarchy, shared by the members above.
        /// </summary>
        internal static class Hierarchy
        {
            // The client's error codes, where one fits.
            internal const int ErrUnknownObject = -10;   // UnknownObjectType: no object has this ID or path
            internal const int ErrInvalidInput = -11;    // InvalidInputParm: the request breaks a rule
            internal const int ErrNameExists = -59;      // NameAlreadyExists

            // Per object type 0..3: the level name (as the client names a container) and the prefix
            // of new IDs.
            internal static readonly string[] LevelNames = { "Location", "Cabinet", "Drawer", "Folder" };
            internal static readonly string[] LevelPrefixes = { "L", "C", "D", "F" };

            // Record set layouts of the connector's loaders.
            internal const int FolderListColumns = 5;    // ID, NAME, PGD, MAXFILES, NUMFILES
            internal const int FolderChunkColumns = 2;   // ID, NAME

            internal static string Str(DataRow r, string column)
            {
                object v = r[column];
                return (v == DBNull.Value) ? "" : (string)v;
            }

            // A cell for a record set: null when empty.
            internal static object Cell(DataRow r, string column)
            {
                object v = r[column];
                return (v == DBNull.Value) ? null : v;
            }

            internal static int FolderType(DataRow r)
            {
                return Convert.ToInt32(Str(r, "TYPE"));
            }

            internal static string ParentOf(DataRow r)
            {
                return (FolderType(r) == 0) ? "" : Str(r, "PARENTID");
            }

            internal static DataRow FindFolder(string id)
            {
                DataRow[] rows = Select(Folders, "ID = " + Quote(id));
                return (rows.Length > 0) ? rows[0] : null;
            }

            // The object with this ID if its type is between lowType and highType; otherwise null
            // after setting the error.
            internal static DataRow FindFolderOfTypes(string id, int lowType, int highType, ref int err, ref string msg)
            {
                DataRow r = FindFolder(id);
                if (r == null)
                {
                    Fail(ref err, ref msg, ErrUnknownObject, "Unknown ID " + id);
                    return null;
                }
                int type = FolderType(r);
                if (type < lowType || type > highType)
                {
                    Fail(ref err, ref msg, ErrInvalidInput, id + " is a " + LevelNames[type]);
                    return null;
                }
                return r;
            }

            internal static DataRow FindFileByName(DataRow[] files, string name)
            {
                foreach (DataRow file in files)
                {
                    if (string.Equals(Str(file, "NAME"), name, StringComparison.OrdinalIgnoreCase))
                    {
                        return file;
                    }
                }
                return null;
            }

            // The children of an object; of "" the locations.
            internal static DataRow[] ChildFolders(string parentID)
            {
                if (parentID.Length == 0)
                {
                    return Select(Folders, "TYPE = '0'");
                }
                return Select(Folders, "PARENTID = " + Quote(parentID));
            }

            internal static List<DataRow> SortByName(DataRow[] rows, bool ascending)
            {
                List<DataRow> list = new List<DataRow>(rows);
                list.Sort((a, b) => string.Compare(Str(a, "NAME"), Str(b, "NAME"), StringComparison.OrdinalIgnoreCase));
                if (!ascending)
                {
                    list.Reverse();
                }
                return list;
            }

            // The object and the objects above it, up to its location; none for null.
            internal static List<DataRow> Ancestors(DataRow r)
            {
                List<DataRow> chain = new List<DataRow>();
                for (; r != null; r = FindFolder(ParentOf(r)))
                {
                    chain.Add(r);
                }
                return chain;
            }

            // "\Location\Cabinet\Drawer\Folder...", the display path.
            internal static string FolderPath(DataRow r)
            {
                string path = "";
                foreach (DataRow a in Ancestors(r))
                {
                    path = "\\" + Str(a, "NAME") + path;
                }
                return path;
            }

            // The LCDFInfo elements of the levels in the chain, Location first: each level's ID
            // and Name, from the first object of that level in the chain.
            internal static List<XElement> LevelElements(IList<DataRow> chain)
            {
                XElement[] levels = new XElement[LevelNames.Length];
                foreach (DataRow r in chain)
                {
                    int type = FolderType(r);
                    if (levels[type] == null)
                    {
                        levels[type] = new XElement(LevelNames[type], new XElement("ID", Str(r, "ID")), new XElement("Name", Str(r, "NAME")));
                    }
                }
                List<XElement> found = new List<XElement>();
                foreach (XElement level in levels)
                {
                    if (level != null)
                    {
                        found.Add(level);
                    }
                }
                return found;
            }

            // The list layout: ID, NAME, PGD, MAXFILES, NUMFILES (files in their latest revision).
            internal static object[,] FolderList(IList<DataRow> folders)
            {
                List<object[]> rows = new List<object[]>();
                foreach (DataRow r in folders)
                {
                    int numFiles = Select(Files, "PDRW = " + Quote(Str(r, "ID")) + " AND LAST = '1'").Length;
                    rows.Add(new object[] { Cell(r, "ID"), Cell(r, "NAME"), FolderPath(r), Cell(r, "MAXFILES"), numFiles.ToString() });
                }
                return RecordSet(rows, FolderListColumns);
            }

            // The children of one type of a parent, which must be of the type that holds them.
            internal static bool ListChildren(string parentID, int childType, ref object[,] recordSet, ref int err, ref string msg)
            {
                DataRow parent = FindFolder(parentID);
                if (parent == null)
                {
                    return Fail(ref err, ref msg, ErrUnknownObject, "Unknown ID " + parentID);
                }
                if (!CheckParentType(childType, parent, ref err, ref msg))
                {
                    return false;
                }
                List<DataRow> children = new List<DataRow>();
                foreach (DataRow r in ChildFolders(parentID))
                {
                    if (FolderType(r) == childType)
                    {
                        children.Add(r);
                    }
                }
                recordSet = FolderList(SortByName(children.ToArray(), true));
                return true;
            }

            // The detail layout: PARENTID, NAME, PGD, MAXFILES.
            internal static bool Details(string id, int lowType, int highType, ref object[,] recordSet, ref int err, ref string msg)
            {
                DataRow r = FindFolderOfTypes(id, lowType, highType, ref err, ref msg);
                if (r == null)
                {
                    return false;
                }
                recordSet = RecordSet(new List<object[]> { new object[] { Cell(r, "PARENTID"), Cell(r, "NAME"), FolderPath(r), Cell(r, "MAXFILES") } }, 4);
                return true;
            }

            // A cabinet goes in a location, a drawer in a cabinet, a folder in a drawer or a folder.
            internal static bool CheckParentType(int childType, DataRow parent, ref int err, ref string msg)
            {
                int parentType = FolderType(parent);
                bool ok = (childType == 3) ? (parentType == 2 || parentType == 3) : (childType > 0 && parentType == childType - 1);
                if (!ok)
                {
                    return Fail(ref err, ref msg, ErrInvalidInput, "A " + LevelNames[childType] + " cannot be in a " + LevelNames[parentType]);
                }
                return true;
            }

            // A name must not be empty nor taken by a sibling other than the object itself (exceptID).
            internal static bool CheckName(string parentID, string name, string exceptID, ref int err, ref string msg)
            {
                if (name == null || name.Trim().Length == 0)
                {
                    return Fail(ref err, ref msg, ErrInvalidInput, "A name is required");
                }
                foreach (DataRow r in ChildFolders(parentID))
                {
                    if (string.Equals(Str(r, "NAME"), name, StringComparison.OrdinalIgnoreCase) && Str(r, "ID") != exceptID)
                    {
                        return Fail(ref err, ref msg, ErrNameExists, "\"" + name + "\" already exists in " + (parentID.Length == 0 ? "the top level" : FolderPath(FindFolder(parentID))));
                    }
                }
                return true;
            }

            internal static bool AddObject(int type, string parentID, string name, ref string id, ref int err, ref string msg)
            {
                if (type > 0)
                {
                    DataRow parent = FindFolder(parentID);
                    if (parent == null)
                    {
                        return Fail(ref err, ref msg, ErrUnknownObject, "Unknown ID " + parentID);
                    }
                    if (!CheckParentType(type, parent, ref err, ref msg))
                    {
                        return false;
                    }
                }
                if (!CheckName(parentID, name, null, ref err, ref msg))
                {
                    return false;
                }
                id = NewID(LevelPrefixes[type]);
                AddRow(Folders, FolderColumns, id, type, parentID, name, "0");
                return true;
            }

            // Walks a path from the top: ids[0..3] get the location, cabinet, drawer and deepest
            // folder it passes. A last name that is no child of a drawer or folder is left in
            // fileName for the caller to find among the files; any other missing name fails.
            internal static bool ResolvePath(string path, string[] ids, ref string fileName, ref int err, ref string msg)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    ids[i] = "";
                }
                string[] names = (path ?? "").Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                if (names.Length == 0)
                {
                    return Fail(ref err, ref msg, ErrInvalidInput, "The path is empty");
                }
                string parentID = "";
                int parentType = -1;
                for (int i = 0; i < names.Length; i++)
                {
                    DataRow child = null;
                    foreach (DataRow r in ChildFolders(parentID))
                    {
                        if (string.Equals(Str(r, "NAME"), names[i], StringComparison.OrdinalIgnoreCase))
                        {
                            child = r;
                        }
                    }
                    if (child == null)
                    {
                        if (i == names.Length - 1 && parentType >= 2)
                        {
                            fileName = names[i];
                            return true;
                        }
                        return Fail(ref err, ref msg, ErrUnknownObject, "Nothing named \"" + names[i] + "\" in " +
                            (i == 0 ? "the top level" : "\\" + string.Join("\\", names, 0, i)));
                    }
                    parentID = Str(child, "ID");
                    parentType = FolderType(child);
                    ids[parentType] = parentID;
                }
                return true;
            }

            // The location, cabinet, drawer or folder at a path; null after setting the error when
            // the path names none.
            internal static DataRow FindByPath(string path, ref int err, ref string msg)
            {
                string[] ids = new string[LevelNames.Length];
                string fileName = "";
                if (!ResolvePath(path, ids, ref fileName, ref err, ref msg))
                {
                    return null;
                }
                if (fileName.Length > 0)
                {
                    Fail(ref err, ref msg, ErrUnknownObject, "No folder at " + path);
                    return null;
                }
                for (int i = ids.Length - 1; i >= 0; i--)
                {
                    if (ids[i].Length > 0)
                    {
                        return FindFolder(ids[i]);
                    }
                }
                return null;
            }

            internal static void CollectSubtree(DataRow r, List<DataRow> subtree)
            {
                subtree.Add(r);
                foreach (DataRow child in ChildFolders(Str(r, "ID")))
                {
                    CollectSubtree(child, subtree);
                }
            }

            // A copy of an object and the objects below it, without files, under parentID.
            internal static void CopySubtree(DataRow source, string parentID, string name)
            {
                int type = FolderType(source);
                string id = NewID(LevelPrefixes[type]);
                AddRow(Folders, FolderColumns, id, type, parentID, name, Cell(source, "MAXFILES"));
                foreach (DataRow child in ChildFolders(Str(source, "ID")))
                {
                    CopySubtree(child, id, Str(child, "NAME"));
                }
            }
        }
    }
}
