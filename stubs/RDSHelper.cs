// Stand-in for the outside COM component "ECMAPIRDSHelper.RDSHelper", the document server's
// helper that the connector RDSHelperWrapper (and ECMUtilityWrapper) create by ProgID. It is no
// copy of that component: it keeps the server's data in memory, in one DataSet shared by every
// instance in the process, starting from RDSHelperData.xml (one domain, one administrator), and
// computes every answer from what it holds. Each member returns a bool and fills the by-ref error
// code and message; list results are record sets, object[column, row].
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ECMAPIRDSHelper
{
    public partial class RDSHelper
    {
        // The server's data; every public member locks it while it works.
        internal static readonly DataSet Data = LoadData();
        private static int s_nextID = 1000;

        // Shared layouts. Folders holds locations (TYPE 0), cabinets (1), drawers (2) and
        // folders (3); Files holds one row per file revision, in the 26-column layout of the
        // connector's file loader first, then its own columns.
        internal static readonly string[] DomainColumns = { "ID", "NAME", "ISDEFAULT" };
        internal static readonly string[] UserColumns = { "ID", "DOMAINID", "NAME", "PASSWORD", "FULLNAME", "TITLE", "DESCRIPTION", "EMAIL", "CANCHANGEPWD", "MUSTCHANGEPWD", "DAYSTOEXPIRE", "DISABLED", "ISADMIN" };
        internal static readonly string[] FolderColumns = { "ID", "TYPE", "PARENTID", "NAME", "MAXFILES" };
        internal static readonly string[] FileRecordColumns = { "CREADATE", "MODIDATE", "FILESIZE", "PERMLOCK", "PBASE", "NAME", "REVISNUM", "MAXREVIS", "HASREVIS", "HASSIGN", "NUMBASIG", "CHECKSUM", "COMMENT", "CLIENTDIR", "CLIENTPC", "REASON", "JOBDATE", "USERINFO", "READONLY", "STATE", "PDRW", "OWNER", "OWNER_LOGIN", "LAST", "MD5CHECKSUM", "DISPLAYNAME" };

        internal static DataTable Domains { get { return Table("Domains", DomainColumns); } }
        internal static DataTable Users { get { return Table("Users", UserColumns); } }
        internal static DataTable Folders { get { return Table("Folders", FolderColumns); } }
        // The content of each revision, base64, beside its record.
        internal const string ContentColumn = "CONTENT";
        // The own ID of an older revision; the newest answers to the file's ID (PBASE).
        internal const string RevisionIDColumn = "REVID";
        internal static readonly string[] SignatureColumns = { "FILEID", "SIGNDATE", "USERID", "LOCATION", "REASON", "TITLE" };

        internal static DataTable Files { get { Table("Files", FileRecordColumns); return Table("Files", ContentColumn, RevisionIDColumn); } }
        internal static DataTable Signatures { get { return Table("Signatures", SignatureColumns); } }

        private string m_serverURL = "";

        public bool Initialize(string serverURL, bool serverSide, ref int err, ref string msg)
        {
            lock (Data)
            {
                m_serverURL = serverURL;
                return true;
            }
        }

        private static DataSet LoadData()
        {
            DataSet ds = new DataSet("RDSHelperData");
            // CodeBase, not Location: a shadow copy of this DLL has no data file beside it.
            string dir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            ds.ReadXml(Path.Combine(dir, "RDSHelperData.xml"));
            return ds;
        }

        /// <summary>
        /// The table of that name, created or widened so that it has these columns. Every value
        /// is kept as a string; flags are "1" or "0".
        /// </summary>
        internal static DataTable Table(string name, params string[] columns)
        {
            DataTable t = Data.Tables[name];
            if (t == null)
            {
                t = Data.Tables.Add(name);
            }
            foreach (string c in columns)
            {
                if (!t.Columns.Contains(c))
                {
                    t.Columns.Add(c, typeof(string));
                }
            }
            return t;
        }

        /// <summary>
        /// Adds a row holding the values in the order of the columns given.
        /// </summary>
        internal static DataRow AddRow(DataTable t, string[] columns, params object[] values)
        {
            DataRow r = t.NewRow();
            for (int i = 0; i < columns.Length; i++)
            {
                r[columns[i]] = values[i] == null ? (object)DBNull.Value : Convert.ToString(values[i]);
            }
            t.Rows.Add(r);
            return r;
        }

        /// <summary>
        /// A new object ID, unique in this server's lifetime: the prefix and a number.
        /// </summary>
        internal static string NewID(string prefix)
        {
            s_nextID++;
            return prefix + s_nextID;
        }

        /// <summary>
        /// The rows that match a filter expression on the table, such as "ID = 'L1001'". Values
        /// go through Quote.
        /// </summary>
        internal static DataRow[] Select(DataTable t, string filter)
        {
            return t.Select(filter);
        }

        /// <summary>
        /// A string as a literal of a filter expression.
        /// </summary>
        internal static string Quote(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// A record set, object[column, row], of these columns of the rows; DBNull becomes null.
        /// </summary>
        internal static object[,] RecordSet(IList<DataRow> rows, params string[] columns)
        {
            object[,] rs = new object[columns.Length, rows.Count];
            for (int r = 0; r < rows.Count; r++)
            {
                for (int c = 0; c < columns.Length; c++)
                {
                    object v = rows[r].Table.Columns.Contains(columns[c]) ? rows[r][columns[c]] : null;
                    rs[c, r] = (v == DBNull.Value) ? null : v;
                }
            }
            return rs;
        }

        /// <summary>
        /// A record set of rows given as value arrays.
        /// </summary>
        internal static object[,] RecordSet(IList<object[]> rows, int columns)
        {
            object[,] rs = new object[columns, rows.Count];
            for (int r = 0; r < rows.Count; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    rs[c, r] = rows[r][c];
                }
            }
            return rs;
        }

        /// <summary>
        /// Sets the error outputs and returns false, for "return Fail(...)".
        /// </summary>
        internal static bool Fail(ref int err, ref string msg, int code, string text)
        {
            err = code;
            msg = text;
            return false;
        }

        internal static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        // Routines that several areas share.

        internal static string Flag(bool value)
        {
            return value ? "1" : "0";
        }

        /// <summary>
        /// Whether the flag in that column of the row is set ("1").
        /// </summary>
        internal static bool IsSet(DataRow row, string column)
        {
            return row[column].ToString() == "1";
        }

        /// <summary>
        /// The values of the columns of the row (DBNull as null), first in an array of width
        /// values.
        /// </summary>
        internal static object[] RowValues(DataRow row, string[] columns, int width)
        {
            object[] values = new object[width];
            for (int c = 0; c < columns.Length; c++)
            {
                object v = row[columns[c]];
                values[c] = (v == DBNull.Value) ? null : v;
            }
            return values;
        }

        /// <summary>
        /// Removes the rows from their table (not only marks them deleted).
        /// </summary>
        internal static void DeleteRows(IEnumerable<DataRow> rows)
        {
            foreach (DataRow r in rows)
            {
                r.Table.Rows.Remove(r);
            }
        }

        /// <summary>
        /// Deletes the rows that match and tells how many there were.
        /// </summary>
        internal static int DeleteRows(DataTable t, string filter)
        {
            DataRow[] rows = Select(t, filter);
            DeleteRows(rows);
            return rows.Length;
        }

        internal static DataRow UserRow(string userID)
        {
            DataRow[] rows = Select(Users, "ID = " + Quote(userID));
            return rows.Length > 0 ? rows[0] : null;
        }

        /// <summary>
        /// The user's name, or the ID when the server does not know it.
        /// </summary>
        internal static string UserName(string userID)
        {
            DataRow user = UserRow(userID);
            return user == null ? userID : Convert.ToString(user["NAME"]);
        }

        /// <summary>
        /// The rows from the 1-based start, at most size of them (all for size 0 or less); next
        /// is the index after them, or 0 when none are left. A start below 1 is past the end.
        /// </summary>
        internal static List<T> ChunkOf<T>(List<T> rows, int startIndex, int chunkSize, ref int nextIndex)
        {
            List<T> chunk = new List<T>();
            nextIndex = 0;
            if (startIndex < 1)
            {
                return chunk;
            }
            int end = (chunkSize > 0) ? Math.Min(rows.Count, startIndex - 1 + chunkSize) : rows.Count;
            for (int i = startIndex - 1; i < end; i++)
            {
                chunk.Add(rows[i]);
            }
            if (end < rows.Count)
            {
                nextIndex = end + 1;
            }
            return chunk;
        }

        /// <summary>
        /// The text of the node at that path in the XML, or "" when the XML or the node is missing.
        /// </summary>
        internal static string XmlValue(string xml, string path)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return "";
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNode node = doc.SelectSingleNode(path);
            return node == null ? "" : node.InnerText.Trim();
        }

        internal static XmlElement AddXmlElement(XmlElement parent, string name, string text)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            if (text != null)
            {
                e.InnerText = text;
            }
            parent.AppendChild(e);
            return e;
        }
    }
}
