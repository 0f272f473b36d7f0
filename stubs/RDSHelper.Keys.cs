// Part of the server stand-in "ECMAPIRDSHelper.RDSHelper" (see RDSHelper.cs): user-defined keys
// of files and folders, system UDKs, the file search, the activity log, electronic signatures
// and the meta data tree. It computes every answer from the shared data.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace ECMAPIRDSHelper
{
    public partial class RDSHelper
    {
        // System UDKs are the server's user-defined attributes. The keys of a file and the
        // defaults of a folder refer to them by attribute ID, so a renamed attribute shows its
        // new name everywhere.
        internal static readonly string[] SystemUDKColumns = { "ID", "NAME", "DATATYPE", "KEYFORMAT", "REQUIRED", "ISACTIVE", "CUSTOMDATA", "ISCUSTOM" };
        internal static readonly string[] FileUDKColumns = { "FILEID", "ATTRIBUTEID", "VALUE", "DATATYPE" };
        internal static readonly string[] FolderUDKDefaultColumns = { "FOLDERID", "ATTRIBUTEID", "VALUE", "DATATYPE" };
        // LOGTYPE 1 is the audit trail, 2 the system log.
        internal static readonly string[] ActivityLogColumns = { "ID", "LOGDATE", "USERNAME", "DESCRIPTION", "REASON", "ACTIVITYTYPE", "OBJECTTYPE", "COMPUTER", "APPLICATION", "OBJECTID", "LOGTYPE" };
        // The results of each search, kept under its GUID in result order: KIND "D" a folder,
        // "F" a file revision.
        internal static readonly string[] SearchResultColumns = { "GUID", "SEARCHTYPE", "KIND", "ID", "REVISNUM" };
        // The meta data tree (bases > categories > attributes) comes from the data file.
        internal static readonly string[] MetaBaseColumns = { "ID", "NAME", "TYPE", "TYPENAME" };
        internal static readonly string[] MetaCategoryColumns = { "ID", "BASEID", "NAME" };
        internal static readonly string[] MetaAttributeColumns = { "ID", "CATEGORYID", "NAME", "DATATYPE" };
        internal static readonly string[] MetaSynonymColumns = { "ATTRIBUTEID", "NAME" };

        internal static DataTable SystemUDKs { get { return Table("SystemUDKs", SystemUDKColumns); } }
        internal static DataTable FileUDKs { get { return Table("FileUDKs", FileUDKColumns); } }
        internal static DataTable FolderUDKDefaults { get { return Table("FolderUDKDefaults", FolderUDKDefaultColumns); } }
        internal static DataTable ActivityLog { get { return Table("ActivityLog", ActivityLogColumns); } }
        internal static DataTable SearchResults { get { return Table("SearchResults", SearchResultColumns); } }
        internal static DataTable MetaBases { get { return Table("MetaBases", MetaBaseColumns); } }
        internal static DataTable MetaCategories { get { return Table("MetaCategories", MetaCategoryColumns); } }
        internal static DataTable MetaAttributes { get { return Table("MetaAttributes", MetaAttributeColumns); } }
        internal static DataTable MetaSynonyms { get { return Table("MetaSynonyms", MetaSynonymColumns); } }

        // This server keeps its files and its activity log in one table each, table number 1;
        // the metatable numbers of searches and log chunks refer to it.
        private const int SingleMetatable = 1;

        private static readonly string[] KeyColumns = { "KEY", "VALUE", "DATATYPE" };
        private static readonly string[] LogEntryColumns = { "LOGDATE", "USERNAME", "DESCRIPTION", "REASON", "ACTIVITYTYPE", "OBJECTTYPE", "COMPUTER", "APPLICATION", "OBJECTID" };

        #region User-defined keys

        public bool GetUserDefinedKeysByFileID(string domainID, string userID, string fileID,
                                               ref object keys, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (FileStore.Revisions(fileID).Length == 0)
                {
                    return Fail(ref err, ref msg, -1101, "No file has the ID " + fileID);
                }
                keys = KeyRecordSet(Select(FileUDKs, "FILEID = " + Quote(fileID)));
                return true;
            }
        }

        public bool SetFileUDKs(string domainID, string userID, string fileID, string[] keys,
                                string[] values, int[] dataTypes, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (FileStore.Revisions(fileID).Length == 0)
                {
                    return Fail(ref err, ref msg, -1101, "No file has the ID " + fileID);
                }
                List<DataRow> attributes;
                if (!FindAttributes(keys, out attributes, ref err, ref msg))
                {
                    return false;
                }
                DeleteRows(FileUDKs, "FILEID = " + Quote(fileID));
                for (int i = 0; i < attributes.Count; i++)
                {
                    AddRow(FileUDKs, FileUDKColumns, fileID, attributes[i]["ID"], values[i], dataTypes[i]);
                }
                return true;
            }
        }

        public bool GetUDKDefaultsForFolder(string domainID, string userID, string folderID,
                                            ref object keys, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Hierarchy.FindFolder(folderID) == null)
                {
                    return Fail(ref err, ref msg, -1102, "No folder has the ID " + folderID);
                }
                keys = KeyRecordSet(Select(FolderUDKDefaults, "FOLDERID = " + Quote(folderID)));
                return true;
            }
        }

        public bool SetUserDefinedKeyDefaultsForFolder(string domainID, string userID, string folderID, string[] keys,
                                                       string[] values, int[] dataTypes, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Hierarchy.FindFolder(folderID) == null)
                {
                    return Fail(ref err, ref msg, -1102, "No folder has the ID " + folderID);
                }
                List<DataRow> attributes;
                if (!FindAttributes(keys, out attributes, ref err, ref msg))
                {
                    return false;
                }
                DeleteRows(FolderUDKDefaults, "FOLDERID = " + Quote(folderID));
                for (int i = 0; i < attributes.Count; i++)
                {
                    AddRow(FolderUDKDefaults, FolderUDKDefaultColumns, folderID, attributes[i]["ID"], values[i], dataTypes[i]);
                }
                return true;
            }
        }

        /// <summary>
        /// Assigns a system UDK to a folder: it joins the folder's key defaults with an empty
        /// value.
        /// </summary>
        public bool AddAttributeToFolder(string domainID, string userID, string folderID, int attributeID,
                                         ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Hierarchy.FindFolder(folderID) == null)
                {
                    return Fail(ref err, ref msg, -1102, "No folder has the ID " + folderID);
                }
                DataRow[] attribute = Select(SystemUDKs, "ID = " + Quote(attributeID.ToString()));
                if (attribute.Length == 0)
                {
                    return Fail(ref err, ref msg, -1103, "No system UDK has the ID " + attributeID);
                }
                if (Select(FolderUDKDefaults, "FOLDERID = " + Quote(folderID) + " AND ATTRIBUTEID = " + Quote(attributeID.ToString())).Length > 0)
                {
                    return Fail(ref err, ref msg, -1104, "The attribute " + attributeID + " is already assigned to the folder " + folderID);
                }
                AddRow(FolderUDKDefaults, FolderUDKDefaultColumns, folderID, attributeID, "", KeyTypeOfAttribute(attribute[0]));
                return true;
            }
        }

        public bool RemoveAttributeFromFolder(string domainID, string userID, string folderID, int attributeID,
                                              ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Hierarchy.FindFolder(folderID) == null)
                {
                    return Fail(ref err, ref msg, -1102, "No folder has the ID " + folderID);
                }
                if (DeleteRows(FolderUDKDefaults, "FOLDERID = " + Quote(folderID) + " AND ATTRIBUTEID = " + Quote(attributeID.ToString())) == 0)
                {
                    return Fail(ref err, ref msg, -1105, "The attribute " + attributeID + " is not assigned to the folder " + folderID);
                }
                return true;
            }
        }

        /// <summary>
        /// The system UDK rows named by the keys, in the same order; an unknown name fails.
        /// </summary>
        private static bool FindAttributes(string[] keys, out List<DataRow> attributes, ref int err, ref string msg)
        {
            attributes = new List<DataRow>();
            foreach (string key in keys)
            {
                DataRow[] rows = Select(SystemUDKs, "NAME = " + Quote(key));
                if (rows.Length == 0)
                {
                    return Fail(ref err, ref msg, -1106, "No system UDK is named " + key);
                }
                attributes.Add(rows[0]);
            }
            return true;
        }

        /// <summary>
        /// Key rows as [KEY, VALUE, DATATYPE], the key being the attribute's current name, in key
        /// order.
        /// </summary>
        private static object[,] KeyRecordSet(DataRow[] keyRows)
        {
            List<object[]> rows = new List<object[]>();
            foreach (DataRow r in keyRows)
            {
                string name = AttributeName(r["ATTRIBUTEID"].ToString());
                if (name != null)
                {
                    rows.Add(new object[] { name, r["VALUE"].ToString(), r["DATATYPE"].ToString() });
                }
            }
            rows.Sort((a, b) => string.CompareOrdinal((string)a[0], (string)b[0]));
            return RecordSet(rows, KeyColumns.Length);
        }

        /// <summary>
        /// The current name of the system UDK, or null when none has that ID.
        /// </summary>
        private static string AttributeName(string attributeID)
        {
            DataRow[] rows = Select(SystemUDKs, "ID = " + Quote(attributeID));
            return rows.Length > 0 ? rows[0]["NAME"].ToString() : null;
        }

        /// <summary>
        /// The key data type (String 0, Number 1, Datetime 3, Unknown 100) of a system UDK's data
        /// type (String 0, Number 1, Boolean 2, Datetime 3, Comment 4, Custom 5).
        /// </summary>
        private static int KeyTypeOfAttribute(DataRow attribute)
        {
            switch (attribute["DATATYPE"].ToString())
            {
                case "0":
                case "4":
                    return 0;
                case "1":
                    return 1;
                case "3":
                    return 3;
                default:
                    return 100;
            }
        }

        #endregion

        #region System UDKs

        public bool GetSystemUDKs(string domainID, string userID, ref object systemUDKs, ref int err, ref string msg)
        {
            lock (Data)
            {
                systemUDKs = RecordSet(Select(SystemUDKs, ""), SystemUDKColumns);
                return true;
            }
        }

        public bool AddSystemUDK(string domainID, string userID, string name, int dataType, string keyFormat,
                                 bool required, bool isActive, string customData, bool isCustom,
                                 ref int newID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Select(SystemUDKs, "NAME = " + Quote(name)).Length > 0)
                {
                    return Fail(ref err, ref msg, -1107, "A system UDK named " + name + " already exists");
                }
                newID = Convert.ToInt32(NewID(""));
                AddRow(SystemUDKs, SystemUDKColumns, newID, name, dataType, keyFormat,
                       Flag(required), Flag(isActive), customData, Flag(isCustom));
                return true;
            }
        }

        public bool UpdateSystemUDK(string domainID, string userID, int attributeID, string name, int dataType,
                                    string keyFormat, bool required, bool isActive, string customData, bool isCustom,
                                    ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow[] rows = Select(SystemUDKs, "ID = " + Quote(attributeID.ToString()));
                if (rows.Length == 0)
                {
                    return Fail(ref err, ref msg, -1103, "No system UDK has the ID " + attributeID);
                }
                if (Select(SystemUDKs, "NAME = " + Quote(name) + " AND ID <> " + Quote(attributeID.ToString())).Length > 0)
                {
                    return Fail(ref err, ref msg, -1107, "A system UDK named " + name + " already exists");
                }
                DataRow r = rows[0];
                r["NAME"] = name;
                r["DATATYPE"] = dataType.ToString();
                r["KEYFORMAT"] = keyFormat ?? "";
                r["REQUIRED"] = Flag(required);
                r["ISACTIVE"] = Flag(isActive);
                r["CUSTOMDATA"] = customData ?? "";
                r["ISCUSTOM"] = Flag(isCustom);
                return true;
            }
        }

        /// <summary>
        /// Deletes the attribute with the keys and folder defaults that use it, and records the
        /// deletion and its reason in the audit trail.
        /// </summary>
        public bool DeleteSystemUDK(string domainID, string userID, int attributeID, string reason,
                                    ref int err, ref string msg)
        {
            lock (Data)
            {
                string id = attributeID.ToString();
                DataRow[] rows = Select(SystemUDKs, "ID = " + Quote(id));
                if (rows.Length == 0)
                {
                    return Fail(ref err, ref msg, -1103, "No system UDK has the ID " + attributeID);
                }
                string name = rows[0]["NAME"].ToString();
                SystemUDKs.Rows.Remove(rows[0]);
                DeleteRows(FileUDKs, "ATTRIBUTEID = " + Quote(id));
                DeleteRows(FolderUDKDefaults, "ATTRIBUTEID = " + Quote(id));
                // Activity type 3 (system), object type 0 (none), log type 1 (audit trail).
                AddLogRow(userID, "System UDK " + name + " deleted", reason, 3, "", "", id, 0, 1);
                return true;
            }
        }

        #endregion

        #region Activity log

        public bool AddActivityLogEntry(string domainID, string userID, string description, string reason,
                                        int activityID, string computerName, string application, string objectID,
                                        int objectType, int logType, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (logType != 1 && logType != 2)
                {
                    return Fail(ref err, ref msg, -1111, "Unknown log type " + logType);
                }
                AddLogRow(userID, description, reason, activityID, computerName, application, objectID, objectType, logType);
                return true;
            }
        }

        public bool GetActivityLogEntries(string domainID, string userID, int logType, string objectID,
                                          string fromDatetime, string toDatetime, string user, string description,
                                          string reason, bool files, bool folders, bool system, bool scheduler,
                                          bool instrument, ref object entries, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> rows;
                if (!QueryLog(logType, objectID, fromDatetime, toDatetime, user, description, reason,
                              files, folders, system, scheduler, instrument, out rows, ref err, ref msg))
                {
                    return false;
                }
                entries = RecordSet(rows, LogEntryColumns);
                return true;
            }
        }

        public bool GetActivityLogEntriesChunk(string domainID, string userID, int logType, string objectID,
                                               string fromDatetime, string toDatetime, string user, string description,
                                               string reason, bool files, bool folders, bool system, bool scheduler,
                                               bool instrument, int startIndex, int chunkSize, ref object entries,
                                               ref int nextIndex, ref int metatableNumber, ref int lastMetatableNumber,
                                               ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> rows;
                if (!QueryLog(logType, objectID, fromDatetime, toDatetime, user, description, reason,
                              files, folders, system, scheduler, instrument, out rows, ref err, ref msg))
                {
                    return false;
                }
                entries = RecordSet(ChunkOf(rows, startIndex, chunkSize, ref nextIndex), LogEntryColumns);
                metatableNumber = SingleMetatable;
                lastMetatableNumber = SingleMetatable;
                return true;
            }
        }

        public bool GetActivityLogByFileID(string domainID, string userID, string fileID,
                                           ref object entries, ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> rows;
                if (!QueryLog(0, fileID, "", "", "", "", "", false, false, false, false, false, out rows, ref err, ref msg))
                {
                    return false;
                }
                entries = RecordSet(rows, LogEntryColumns);
                return true;
            }
        }

        public bool GetActivityLogByFileIDChunk(string domainID, string userID, string fileID, int startIndex,
                                                int chunkSize, ref object entries, ref int nextIndex,
                                                ref int metatableNumber, ref int lastMetatableNumber,
                                                ref int err, ref string msg)
        {
            lock (Data)
            {
                List<DataRow> rows;
                if (!QueryLog(0, fileID, "", "", "", "", "", false, false, false, false, false, out rows, ref err, ref msg))
                {
                    return false;
                }
                entries = RecordSet(ChunkOf(rows, startIndex, chunkSize, ref nextIndex), LogEntryColumns);
                metatableNumber = SingleMetatable;
                lastMetatableNumber = SingleMetatable;
                return true;
            }
        }

        private static void AddLogRow(string userID, string description, string reason, int activityID,
                                      string computerName, string application, string objectID, int objectType, int logType)
        {
            AddRow(ActivityLog, ActivityLogColumns, NewID("AL"), Now(), UserName(userID), description,
                   reason, activityID, objectType, computerName, application, objectID, logType);
        }

        /// <summary>
        /// The log entries, oldest first, that pass every filter given: a log type of 0 and empty
        /// texts filter nothing; user, description and reason are patterns (see MatchesPattern); with any
        /// of the source flags set, only entries of the activity types flagged.
        /// </summary>
        private static bool QueryLog(int logType, string objectID, string fromDatetime, string toDatetime,
                                     string user, string description, string reason, bool files, bool folders,
                                     bool system, bool scheduler, bool instrument, out List<DataRow> rows,
                                     ref int err, ref string msg)
        {
            rows = new List<DataRow>();
            DateTime from, to;
            if (!ParseDateBound(fromDatetime, false, out from) || !ParseDateBound(toDatetime, true, out to))
            {
                return Fail(ref err, ref msg, -1112, "A date of the log search is not a date: " + fromDatetime + " " + toDatetime);
            }
            // Activity types: 1 file, 2 folder, 3 system, 4 scheduler, 6 instrument.
            List<string> types = new List<string>();
            if (files) types.Add("1");
            if (folders) types.Add("2");
            if (system) types.Add("3");
            if (scheduler) types.Add("4");
            if (instrument) types.Add("6");
            foreach (DataRow r in ActivityLog.Rows)
            {
                DateTime when = DateTime.ParseExact(r["LOGDATE"].ToString(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                if ((logType != 0 && r["LOGTYPE"].ToString() != logType.ToString())
                    || (!string.IsNullOrEmpty(objectID) && r["OBJECTID"].ToString() != objectID)
                    || when < from || when >= to
                    || !MatchesPattern(r["USERNAME"].ToString(), user)
                    || !MatchesPattern(r["DESCRIPTION"].ToString(), description)
                    || !MatchesPattern(r["REASON"].ToString(), reason)
                    || (types.Count > 0 && !types.Contains(r["ACTIVITYTYPE"].ToString())))
                {
                    continue;
                }
                rows.Add(r);
            }
            return true;
        }

        /// <summary>
        /// A date bound: empty means none; a date without a time as an upper bound takes in that
        /// whole day. False when the text is no date.
        /// </summary>
        private static bool ParseDateBound(string text, bool upper, out DateTime bound)
        {
            bound = upper ? DateTime.MaxValue : DateTime.MinValue;
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }
            if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out bound))
            {
                return false;
            }
            if (upper)
            {
                bound = (bound == bound.Date && text.Trim().Length <= 10) ? bound.AddDays(1) : bound.AddSeconds(1);
            }
            return true;
        }

        /// <summary>
        /// Whether the text matches the pattern, ignoring case: * stands for any characters and ?
        /// for one; a pattern without them matches any text containing it. An empty pattern
        /// matches everything.
        /// </summary>
        private static bool MatchesPattern(string text, string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return true;
            }
            if (pattern.IndexOfAny(new char[] { '*', '?' }) < 0)
            {
                return text.IndexOf(pattern, StringComparison.OrdinalIgnoreCase) >= 0;
            }
            string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        #endregion

        #region Electronic signatures

        /// <summary>
        /// The file's signatures, oldest first, as [SIGNDATE, USER, LOCATION, REASON, TITLE]; the
        /// user is shown by name when the server knows the ID.
        /// </summary>
        public bool GetElectronicSignaturesByFileID(string domainID, string userID, string fileID,
                                                    ref object signatures, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (FileStore.Revisions(fileID).Length == 0)
                {
                    return Fail(ref err, ref msg, -1101, "No file has the ID " + fileID);
                }
                List<object[]> rows = new List<object[]>();
                foreach (DataRow r in Select(Signatures, "FILEID = " + Quote(fileID)))
                {
                    rows.Add(new object[] { r["SIGNDATE"].ToString(), UserName(r["USERID"].ToString()),
                                            r["LOCATION"].ToString(), r["REASON"].ToString(), r["TITLE"].ToString() });
                }
                rows.Sort((a, b) => string.CompareOrdinal((string)a[0], (string)b[0]));
                signatures = RecordSet(rows, 5);
                return true;
            }
        }

        #endregion

        #region Meta data

        public bool GetMetaBases(string domainID, string userID, ref object metaBases, ref int err, ref string msg)
        {
            lock (Data)
            {
                metaBases = RecordSet(Select(MetaBases, ""), MetaBaseColumns);
                return true;
            }
        }

        public bool GetMetaCategories(string domainID, string userID, int metaBaseID, ref object metaCategories,
                                      ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Select(MetaBases, "ID = " + Quote(metaBaseID.ToString())).Length == 0)
                {
                    return Fail(ref err, ref msg, -1121, "No meta base has the ID " + metaBaseID);
                }
                metaCategories = RecordSet(Select(MetaCategories, "BASEID = " + Quote(metaBaseID.ToString())), "ID", "NAME");
                return true;
            }
        }

        public bool GetMetaAttributes(string domainID, string userID, int metaCategoryID, ref object metaAttributes,
                                      ref int err, ref string msg)
        {
            lock (Data)
            {
                if (Select(MetaCategories, "ID = " + Quote(metaCategoryID.ToString())).Length == 0)
                {
                    return Fail(ref err, ref msg, -1122, "No meta category has the ID " + metaCategoryID);
                }
                metaAttributes = RecordSet(Select(MetaAttributes, "CATEGORYID = " + Quote(metaCategoryID.ToString())), "ID", "NAME", "DATATYPE");
                return true;
            }
        }

        /// <summary>
        /// Every meta attribute as XML: &lt;MetaDataAttributes&gt; holding one &lt;MetaAttribute&gt;
        /// per attribute with ID, Name, Datatype, CategoryID, Category, BaseID, Base and, when
        /// asked for, &lt;Synonyms&gt; with a &lt;Synonym&gt; per synonym.
        /// </summary>
        public bool GetMetaDataAttributes(string domainID, bool includeSynonyms, ref string outputXML,
                                          ref int err, ref string msg)
        {
            lock (Data)
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("MetaDataAttributes");
                doc.AppendChild(root);
                foreach (DataRow a in MetaAttributes.Rows)
                {
                    DataRow category = Select(MetaCategories, "ID = " + Quote(a["CATEGORYID"].ToString()))[0];
                    DataRow metaBase = Select(MetaBases, "ID = " + Quote(category["BASEID"].ToString()))[0];
                    XmlElement e = doc.CreateElement("MetaAttribute");
                    root.AppendChild(e);
                    AddXmlElement(e, "ID", a["ID"].ToString());
                    AddXmlElement(e, "Name", a["NAME"].ToString());
                    AddXmlElement(e, "Datatype", a["DATATYPE"].ToString());
                    AddXmlElement(e, "CategoryID", category["ID"].ToString());
                    AddXmlElement(e, "Category", category["NAME"].ToString());
                    AddXmlElement(e, "BaseID", metaBase["ID"].ToString());
                    AddXmlElement(e, "Base", metaBase["NAME"].ToString());
                    if (includeSynonyms)
                    {
                        XmlElement synonyms = AddXmlElement(e, "Synonyms", null);
                        foreach (DataRow s in Select(MetaSynonyms, "ATTRIBUTEID = " + Quote(a["ID"].ToString())))
                        {
                            AddXmlElement(synonyms, "Synonym", s["NAME"].ToString());
                        }
                    }
                }
                outputXML = doc.OuterXml;
                return true;
            }
        }

        #endregion

        #region Search

        /// <summary>
        /// Runs a search and keeps its results under a new GUID (search type 5 reads the results
        /// of an earlier search again). Types: 1 the subfolders and files of a folder; 2 files by
        /// name; 3 files by name or key value; 4 files by name or "Key=pattern" terms; 5 the
        /// results of the search searchGUID; 7 the files of the file group groupID; 8 the
        /// revisions of a file. Type 6 (by record retention class) is refused: no file has a
        /// retention class here. Types 2 to 4 take an
        /// expression of terms (patterns, see MatchesPattern) with AND, OR and parentheses (AND binds
        /// closer; terms side by side are ANDed), and look in the folder's tree when a folder is
        /// given. The file type filter, dates (on the modified date) and sort apply to files.
        /// Results come back from the 1-based start, chunkSize of them (0 all): folders as [ID,
        /// NAME], files in the 26-column file layout plus the folder name; rowCount is the total
        /// when getCount is set, else the number returned.
        /// </summary>
        public bool DoSearch(string domainID, string userID, int searchType, string searchExpression, string folderID,
                             string[] filetypeFilter, string[] sortColumns, bool sortAscending, int startIndex,
                             int chunkSize, bool getCount, bool getFoldersOnly, string startDate, string endDate,
                             string fileID, string searchGUID, string groupID, string recordRetentionClass,
                             ref object folderResults, ref object fileResults,
                             ref int rowCount, ref string newSearchGUID, ref int originalSearchType,
                             ref int metatableNumber, ref int lastMetatableNumber, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (startIndex < 1)
                {
                    return Fail(ref err, ref msg, -1131, "The start index of a search begins at 1, not " + startIndex);
                }
                // Each result as its kind and its row.
                List<KeyValuePair<string, DataRow>> results = new List<KeyValuePair<string, DataRow>>();
                if (searchType == 5)
                {
                    DataRow[] stored = Select(SearchResults, "GUID = " + Quote(searchGUID));
                    if (stored.Length == 0)
                    {
                        return Fail(ref err, ref msg, -1132, "No search has the GUID " + searchGUID);
                    }
                    foreach (DataRow s in stored)
                    {
                        DataRow[] rows = (s["KIND"].ToString() == "D")
                            ? Select(Folders, "ID = " + Quote(s["ID"].ToString()))
                            : Select(Files, "PBASE = " + Quote(s["ID"].ToString()) + " AND REVISNUM = " + Quote(s["REVISNUM"].ToString()));
                        if (rows.Length > 0)
                        {
                            results.Add(new KeyValuePair<string, DataRow>(s["KIND"].ToString(), rows[0]));
                        }
                    }
                    newSearchGUID = searchGUID;
                    originalSearchType = Convert.ToInt32(stored[0]["SEARCHTYPE"]);
                }
                else
                {
                    List<DataRow> folders = new List<DataRow>();
                    List<DataRow> files = new List<DataRow>();
                    if (!FindSearchRows(searchType, searchExpression, folderID, getFoldersOnly, fileID, groupID, folders, files, ref err, ref msg)
                        || !FilterAndSortFiles(files, filetypeFilter, startDate, endDate, sortColumns, sortAscending, ref err, ref msg))
                    {
                        return false;
                    }
                    folders.Sort((a, b) => CompareCells(a["NAME"], b["NAME"]) * (sortAscending ? 1 : -1));
                    newSearchGUID = Guid.NewGuid().ToString("B").ToUpper();
                    originalSearchType = searchType;
                    foreach (DataRow f in folders)
                    {
                        results.Add(new KeyValuePair<string, DataRow>("D", f));
                        AddRow(SearchResults, SearchResultColumns, newSearchGUID, searchType, "D", f["ID"], null);
                    }
                    foreach (DataRow f in files)
                    {
                        results.Add(new KeyValuePair<string, DataRow>("F", f));
                        AddRow(SearchResults, SearchResultColumns, newSearchGUID, searchType, "F", f["PBASE"], f["REVISNUM"]);
                    }
                }

                int next = 0;
                List<KeyValuePair<string, DataRow>> chunk = ChunkOf(results, startIndex, chunkSize, ref next);
                List<object[]> folderRows = new List<object[]>();
                List<object[]> fileRows = new List<object[]>();
                foreach (KeyValuePair<string, DataRow> r in chunk)
                {
                    if (r.Key == "D")
                    {
                        folderRows.Add(new object[] { r.Value["ID"].ToString(), r.Value["NAME"].ToString() });
                    }
                    else
                    {
                        object[] row = RowValues(r.Value, FileRecordColumns, FileRecordColumns.Length + 1);
                        DataRow folder = Hierarchy.FindFolder(r.Value["PDRW"].ToString());
                        row[FileRecordColumns.Length] = (folder != null) ? folder["NAME"].ToString() : null;
                        fileRows.Add(row);
                    }
                }
                folderResults = RecordSet(folderRows, Hierarchy.FolderChunkColumns);
                fileResults = RecordSet(fileRows, FileRecordColumns.Length + 1);
                rowCount = getCount ? results.Count : chunk.Count;
                metatableNumber = SingleMetatable;
                lastMetatableNumber = SingleMetatable;
                return true;
            }
        }

        /// <summary>
        /// The folders and files a search of types 1 to 4, 7 and 8 finds, before filters.
        /// </summary>
        private static bool FindSearchRows(int searchType, string searchExpression, string folderID, bool getFoldersOnly,
                                           string fileID, string groupID, List<DataRow> folders, List<DataRow> files,
                                           ref int err, ref string msg)
        {
            bool hasFolder = !string.IsNullOrEmpty(folderID);
            if (hasFolder && Hierarchy.FindFolder(folderID) == null)
            {
                return Fail(ref err, ref msg, -1102, "No folder has the ID " + folderID);
            }
            switch (searchType)
            {
                case 1:
                    if (!hasFolder)
                    {
                        return Fail(ref err, ref msg, -1133, "A folder search needs a folder ID");
                    }
                    folders.AddRange(Select(Folders, "PARENTID = " + Quote(folderID)));
                    if (!getFoldersOnly)
                    {
                        files.AddRange(Select(Files, "PDRW = " + Quote(folderID) + " AND LAST = '1'"));
                    }
                    return true;
                case 2:
                case 3:
                case 4:
                    SearchTerm expression;
                    if (!SearchTerm.TryParse(searchExpression, out expression))
                    {
                        return Fail(ref err, ref msg, -1134, "The search expression cannot be read: " + searchExpression);
                    }
                    HashSet<string> tree = hasFolder ? FolderTree(folderID) : null;
                    foreach (DataRow f in Select(Files, "LAST = '1'"))
                    {
                        if ((tree == null || tree.Contains(f["PDRW"].ToString()))
                            && (expression == null || expression.Matches(term => TermMatches(searchType, term, f))))
                        {
                            files.Add(f);
                        }
                    }
                    return true;
                case 7:
                    if (Select(FileGroups, "ID = " + Quote(groupID)).Length == 0)
                    {
                        return Fail(ref err, ref msg, -1138, "No file group has the ID " + groupID);
                    }
                    foreach (DataRow m in Select(FileGroupMembers, "GROUPID = " + Quote(groupID)))
                    {
                        DataRow latest = FileStore.Latest(m["FILEID"].ToString());
                        if (latest != null)
                        {
                            files.Add(latest);
                        }
                    }
                    return true;
                case 8:
                    DataRow[] revisions = FileStore.Revisions(fileID);
                    if (revisions.Length == 0)
                    {
                        return Fail(ref err, ref msg, -1101, "No file has the ID " + fileID);
                    }
                    files.AddRange(revisions);
                    return true;
                default:
                    return Fail(ref err, ref msg, -1135, "This server does not run searches of type " + searchType);
            }
        }

        /// <summary>
        /// Whether a term of a search of type 2 to 4 matches the file.
        /// </summary>
        private static bool TermMatches(int searchType, string term, DataRow file)
        {
            string fileID = file["PBASE"].ToString();
            int equals = term.IndexOf('=');
            if (searchType == 4 && equals > 0)
            {
                string key = term.Substring(0, equals).Trim();
                string pattern = term.Substring(equals + 1).Trim();
                foreach (DataRow k in Select(FileUDKs, "FILEID = " + Quote(fileID)))
                {
                    if (string.Equals(AttributeName(k["ATTRIBUTEID"].ToString()), key, StringComparison.OrdinalIgnoreCase)
                        && pattern.Length > 0 && MatchesPattern(k["VALUE"].ToString(), pattern))
                    {
                        return true;
                    }
                }
                return false;
            }
            if (MatchesPattern(file["NAME"].ToString(), term))
            {
                return true;
            }
            if (searchType == 3)
            {
                foreach (DataRow k in Select(FileUDKs, "FILEID = " + Quote(fileID)))
                {
                    if (MatchesPattern(k["VALUE"].ToString(), term))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The folder and every folder below it.
        /// </summary>
        private static HashSet<string> FolderTree(string folderID)
        {
            HashSet<string> tree = new HashSet<string>();
            Queue<string> todo = new Queue<string>();
            todo.Enqueue(folderID);
            while (todo.Count > 0)
            {
                string id = todo.Dequeue();
                if (tree.Add(id))
                {
                    foreach (DataRow child in Select(Folders, "PARENTID = " + Quote(id)))
                    {
                        todo.Enqueue(child["ID"].ToString());
                    }
                }
            }
            return tree;
        }

        /// <summary>
        /// Keeps the files whose name ends in one of the types and whose modified (else created)
        /// date lies in the date range, and sorts them by the columns (NAME when none).
        /// </summary>
        private static bool FilterAndSortFiles(List<DataRow> files, string[] filetypeFilter, string startDate, string endDate,
                                               string[] sortColumns, bool sortAscending, ref int err, ref string msg)
        {
            DateTime from, to;
            if (!ParseDateBound(startDate, false, out from) || !ParseDateBound(endDate, true, out to))
            {
                return Fail(ref err, ref msg, -1136, "A date of the search is not a date: " + startDate + " " + endDate);
            }
            bool hasDates = !string.IsNullOrEmpty(startDate) || !string.IsNullOrEmpty(endDate);
            List<string> columns = new List<string>();
            foreach (string s in (sortColumns != null && sortColumns.Length > 0) ? sortColumns : new string[] { "NAME" })
            {
                string column = Array.Find(FileRecordColumns, c => string.Equals(c, s.Trim(), StringComparison.OrdinalIgnoreCase));
                if (column == null)
                {
                    return Fail(ref err, ref msg, -1137, "Search results cannot be sorted by " + s);
                }
                columns.Add(column);
            }

            files.RemoveAll(f =>
            {
                string name = f["NAME"].ToString();
                if (filetypeFilter != null && filetypeFilter.Length > 0
                    && !Array.Exists(filetypeFilter, t => name.EndsWith(t, StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
                if (hasDates)
                {
                    string date = f["MODIDATE"].ToString();
                    if (date.Length == 0)
                    {
                        date = f["CREADATE"].ToString();
                    }
                    DateTime when;
                    if (!DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out when) || when < from || when >= to)
                    {
                        return true;
                    }
                }
                return false;
            });

            files.Sort((a, b) =>
            {
                foreach (string c in columns)
                {
                    int order = CompareCells(a[c], b[c]);
                    if (order != 0)
                    {
                        return sortAscending ? order : -order;
                    }
                }
                return 0;
            });
            return true;
        }

        /// <summary>
        /// Compares two cells as numbers when both are, else as text ignoring case.
        /// </summary>
        private static int CompareCells(object a, object b)
        {
            string sa = Convert.ToString(a);
            string sb = Convert.ToString(b);
            double da, db;
            if (double.TryParse(sa, NumberStyles.Float, CultureInfo.InvariantCulture, out da)
                && double.TryParse(sb, NumberStyles.Float, CultureInfo.InvariantCulture, out db))
            {
                return da.CompareTo(db);
            }
            return string.Compare(sa, sb, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A parsed search expression: a term, or the AND or OR of its parts.
        /// </summary>
        private class SearchTerm
        {
            private string m_term;
            private bool m_isOr;
            private List<SearchTerm> m_parts = new List<SearchTerm>();

            internal bool Matches(Func<string, bool> termMatches)
            {
                if (m_term != null)
                {
                    return termMatches(m_term);
                }
                foreach (SearchTerm part in m_parts)
                {
                    if (part.Matches(termMatches) == m_isOr)
                    {
                        return m_isOr;
                    }
                }
                return !m_isOr;
            }

            /// <summary>
            /// Parses the expression; null for an empty one. False when it is malformed.
            /// </summary>
            internal static bool TryParse(string expression, out SearchTerm result)
            {
                result = null;
                List<string> tokens = Tokenize(expression ?? "");
                if (tokens == null)
                {
                    return false;
                }
                if (tokens.Count == 0)
                {
                    return true;
                }
                int pos = 0;
                result = ParseOr(tokens, ref pos);
                return result != null && pos == tokens.Count;
            }

            /// <summary>
            /// Words, quoted strings (as one term) and parentheses; null when a quote is open.
            /// </summary>
            private static List<string> Tokenize(string s)
            {
                List<string> tokens = new List<string>();
                int i = 0;
                while (i < s.Length)
                {
                    char ch = s[i];
                    if (char.IsWhiteSpace(ch))
                    {
                        i++;
                    }
                    else if (ch == '(' || ch == ')')
                    {
                        tokens.Add(ch.ToString());
                        i++;
                    }
                    else if (ch == '"')
                    {
                        int end = s.IndexOf('"', i + 1);
                        if (end < 0)
                        {
                            return null;
                        }
                        tokens.Add("\"" + s.Substring(i + 1, end - i - 1));
                        i = end + 1;
                    }
                    else
                    {
                        StringBuilder word = new StringBuilder();
                        while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '(' && s[i] != ')' && s[i] != '"')
                        {
                            word.Append(s[i]);
                            i++;
                        }
                        tokens.Add(word.ToString());
                    }
                }
                return tokens;
            }

            private static bool IsOperator(string token, string op)
            {
                return string.Equals(token, op, StringComparison.OrdinalIgnoreCase);
            }

            private static SearchTerm ParseOr(List<string> tokens, ref int pos)
            {
                SearchTerm node = new SearchTerm { m_isOr = true };
                while (true)
                {
                    SearchTerm part = ParseAnd(tokens, ref pos);
                    if (part == null)
                    {
                        return null;
                    }
                    node.m_parts.Add(part);
                    if (pos >= tokens.Count || !IsOperator(tokens[pos], "OR"))
                    {
                        return node;
                    }
                    pos++;
                }
            }

            private static SearchTerm ParseAnd(List<string> tokens, ref int pos)
            {
                SearchTerm node = new SearchTerm { m_isOr = false };
                while (pos < tokens.Count && tokens[pos] != ")" && !IsOperator(tokens[pos], "OR"))
                {
                    if (IsOperator(tokens[pos], "AND"))
                    {
                        if (node.m_parts.Count == 0)
                        {
                            return null;
                        }
                        pos++;
                    }
                    SearchTerm part = ParsePrimary(tokens, ref pos);
                    if (part == null)
                    {
                        return null;
                    }
                    node.m_parts.Add(part);
                }
                return node.m_parts.Count > 0 ? node : null;
            }

            private static SearchTerm ParsePrimary(List<string> tokens, ref int pos)
            {
                if (pos >= tokens.Count)
                {
                    return null;
                }
                string token = tokens[pos++];
                if (token == "(")
                {
                    SearchTerm inner = ParseOr(tokens, ref pos);
                    if (inner == null || pos >= tokens.Count || tokens[pos] != ")")
                    {
                        return null;
                    }
                    pos++;
                    return inner;
                }
                if (token == ")" || IsOperator(token, "AND") || IsOperator(token, "OR"))
                {
                    return null;
                }
                return new SearchTerm { m_term = token.StartsWith("\"") ? token.Substring(1) : token };
            }
        }

        #endregion
    }
}
