// Part of the server stand-in "ECMAPIRDSHelper.RDSHelper" (see RDSHelper.cs): logins and their
// sessions, domains, user IDs, the system error log, the server's clock, the outgoing mail (kept in
// an outbox, since the stand-in can't send mail) and the open/save file dialog, which has no
// screen here and asks its questions on standard output and reads the answers from standard input.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ECMAPIRDSHelper
{
    public partial class RDSHelper
    {
        // A failed login or credential check; the connector's callers turn -1 into LoginFailed.
        private const int ConnErrLogin = -1;
        private const int ConnErrNotFound = -2;
        private const int ConnErrInvalidInput = -3;

        // One row per login: the login ID is the ticket's LicenseID.
        internal static readonly string[] SessionColumns = { "LOGINID", "DOMAINID", "USERID", "SERVERNAME", "ACCOUNTNAME", "LOGINTYPE", "ISSSL", "PORT", "LOGINTIME", "LASTACTIVITY", "ACTIVE" };
        internal static readonly string[] SystemErrorColumns = { "ID", "APP", "COMPUTER", "NUMBER", "DESCRIPTION", "FIRSTTIME", "LASTTIME", "COUNT" };
        internal static readonly string[] OutboxColumns = { "ID", "DOMAINID", "USERID", "TOADDRESS", "SUBJECT", "BODY", "SENT" };
        // Account state that logins keep beside the users' own columns.
        internal static readonly string[] UserLoginColumns = { "BADLOGINS", "PWDCHANGED" };

        internal static DataTable Sessions { get { return Table("Sessions", SessionColumns); } }
        internal static DataTable SystemErrors { get { return Table("SystemErrors", SystemErrorColumns); } }
        internal static DataTable Outbox { get { return Table("Outbox", OutboxColumns); } }
        internal static DataTable UserLogins { get { Table("Users", UserColumns); return Table("Users", UserLoginColumns); } }

        public bool Login(string serverName, string accountName, string domainName, string userName, string password,
                          string loginType, ref string outputXML, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow user;
                int badLogins;
                if (!ConnCheckCredentials(domainName, userName, password, out user, out badLogins, ref err, ref msg))
                {
                    return false;
                }
                if (IsSet(user, "DISABLED"))
                {
                    return Fail(ref err, ref msg, ConnErrLogin, "The account of " + userName + " is disabled.");
                }
                DataRow session = ConnNewSession(user, serverName, accountName, loginType);
                outputXML = ConnLoginInfoXML(session);
                return true;
            }
        }

        public bool LoginUsingLoginID(string loginID, ref string newLoginID, ref string newUserID, ref string outputXML,
                                      ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow old;
                if (!ConnActiveSession(loginID, out old, ref err, ref msg))
                {
                    return false;
                }
                DataRow user = UserRow(old["USERID"].ToString());
                if (user == null || IsSet(user, "DISABLED"))
                {
                    return Fail(ref err, ref msg, ConnErrLogin, "The user of login ID " + loginID + " can no longer log in.");
                }
                DataRow session = ConnNewSession(user, old["SERVERNAME"].ToString(), old["ACCOUNTNAME"].ToString(), old["LOGINTYPE"].ToString());
                session["ISSSL"] = old["ISSSL"];
                session["PORT"] = old["PORT"];
                newLoginID = session["LOGINID"].ToString();
                newUserID = session["USERID"].ToString();
                outputXML = ConnLoginInfoXML(session);
                return true;
            }
        }

        public bool LoginUsingUserID(string domainID, string userID, ref string newUserID, ref string outputXML,
                                     ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow user = Select(Users, "ID = " + Quote(userID) + " AND DOMAINID = " + Quote(domainID)).FirstOrDefault();
                if (user == null)
                {
                    return Fail(ref err, ref msg, ConnErrLogin, "There is no user " + userID + " in domain " + domainID + ".");
                }
                if (IsSet(user, "DISABLED"))
                {
                    return Fail(ref err, ref msg, ConnErrLogin, "The account of " + user["NAME"] + " is disabled.");
                }
                Uri url;
                string serverName = Uri.TryCreate(m_serverURL, UriKind.Absolute, out url) ? url.Host : m_serverURL;
                DataRow session = ConnNewSession(user, serverName, user["NAME"].ToString(), "U");
                newUserID = session["USERID"].ToString();
                outputXML = ConnLoginInfoXML(session);
                return true;
            }
        }

        /// <summary>
        /// Ends every open session of the user, which gives the user's license back.
        /// </summary>
        public bool LogoutAndReleaseLicense(string userID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (UserRow(userID) == null)
                {
                    return Fail(ref err, ref msg, ConnErrNotFound, "Unknown user ID " + userID + ".");
                }
                DataRow[] sessions = Select(Sessions, "USERID = " + Quote(userID) + " AND ACTIVE = '1'");
                if (sessions.Length == 0)
                {
                    return Fail(ref err, ref msg, ConnErrNotFound, "User " + userID + " is not logged in.");
                }
                foreach (DataRow session in sessions)
                {
                    session["ACTIVE"] = "0";
                    session["LASTACTIVITY"] = Now();
                }
                return true;
            }
        }

        public bool GetLoginXML(string loginID, ref string loginXML, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow session;
                if (!ConnActiveSession(loginID, out session, ref err, ref msg))
                {
                    return false;
                }
                loginXML = ConnLoginInfoXML(session);
                return true;
            }
        }

        /// <summary>
        /// An unknown login ID is simply not active.
        /// </summary>
        public bool IsLoginIDActive(string loginID, ref bool isActive, ref int err, ref string msg)
        {
            lock (Data)
            {
                isActive = Select(Sessions, "LOGINID = " + Quote(loginID) + " AND ACTIVE = '1'").Length > 0;
                return true;
            }
        }

        public bool UpdateActivity(string domainID, string userID, string loginID, ref string lastActivity,
                                   ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow session;
                if (!ConnActiveSession(loginID, out session, ref err, ref msg))
                {
                    return false;
                }
                if (session["USERID"].ToString() != userID || session["DOMAINID"].ToString() != domainID)
                {
                    return Fail(ref err, ref msg, ConnErrInvalidInput, "Login ID " + loginID + " belongs to another user.");
                }
                session["LASTACTIVITY"] = Now();
                lastActivity = session["LASTACTIVITY"].ToString();
                return true;
            }
        }

        /// <summary>
        /// Checks the user's name and password and reports the account's state, with the bad login
        /// attempts since the last good one. A wrong password counts as a bad login attempt. The stand-in has no NT domains: the NT domain name is
        /// not used.
        /// </summary>
        public bool ValidateUser(string domainName, string userName, string password, string ntDomainName,
                                 ref bool mustChangePwd, ref string lastPwdChangeDate, ref int pwdExpirationDays,
                                 ref int badLoginAttempts, ref bool isDisabled, ref string fullName,
                                 ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow user;
                int badLogins;
                if (!ConnCheckCredentials(domainName, userName, password, out user, out badLogins, ref err, ref msg))
                {
                    return false;
                }
                mustChangePwd = IsSet(user, "MUSTCHANGEPWD");
                lastPwdChangeDate = user["PWDCHANGED"].ToString();
                pwdExpirationDays = ConnNumber(user, "DAYSTOEXPIRE");
                badLoginAttempts = badLogins;
                isDisabled = IsSet(user, "DISABLED");
                fullName = user["FULLNAME"].ToString();
                return true;
            }
        }

        public bool GetDomainIDForUserID(string userID, ref string domainID, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow user = UserRow(userID);
                if (user == null)
                {
                    return Fail(ref err, ref msg, ConnErrLogin, "Unknown user ID " + userID + ".");
                }
                domainID = user["DOMAINID"].ToString();
                return true;
            }
        }

        /// <summary>
        /// The name of a domain given its ID, or of the domain an object (location, cabinet,
        /// drawer, folder or file) belongs to: the stand-in keeps one repository, which belongs to
        /// the server's default domain.
        /// </summary>
        public bool GetDomainName(string id, ref string domainName, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow domain = DomainRowOf(id, "");
                if (domain == null)
                {
                    if (Hierarchy.FindFolder(id) == null && FileStore.Revisions(id).Length == 0)
                    {
                        return Fail(ref err, ref msg, ConnErrNotFound, "Unknown domain or object ID " + id + ".");
                    }
                    domain = Select(Domains, "ISDEFAULT = '1'").FirstOrDefault();
                    if (domain == null)
                    {
                        return Fail(ref err, ref msg, ConnErrNotFound, "The server has no default domain.");
                    }
                }
                domainName = domain["NAME"].ToString();
                return true;
            }
        }

        public bool GetDomainNames(bool excludeDefault, ref string[] domainNames, ref int err, ref string msg)
        {
            lock (Data)
            {
                domainNames = Domains.Rows.Cast<DataRow>()
                    .Where(r => !(excludeDefault && IsSet(r, "ISDEFAULT")))
                    .Select(r => r["NAME"].ToString())
                    .ToArray();
                return true;
            }
        }

        /// <summary>
        /// "userID;activityID": the user's ID and the login ID of the user's latest open session
        /// (empty when the user is not logged in). ParseUserID splits it again.
        /// </summary>
        public bool GetCompoundUserID(string userID, ref string compoundUserID, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (UserRow(userID) == null)
                {
                    return Fail(ref err, ref msg, ConnErrNotFound, "Unknown user ID " + userID + ".");
                }
                DataRow session = Sessions.Select("USERID = " + Quote(userID) + " AND ACTIVE = '1'", "LOGINTIME DESC").FirstOrDefault();
                compoundUserID = userID + ";" + (session == null ? "" : session["LOGINID"].ToString());
                return true;
            }
        }

        /// <summary>
        /// Splits a user ID: "userID", "DOMAIN\name", either followed by ";activityID".
        /// </summary>
        public bool ParseUserID(string userID, ref string domainName, ref string userName, ref string fullName,
                                ref string userGUID, ref string userActivityID, ref int err, ref string msg)
        {
            lock (Data)
            {
                string id = userID ?? "";
                string activity = "";
                int semicolon = id.IndexOf(';');
                if (semicolon >= 0)
                {
                    activity = id.Substring(semicolon + 1);
                    id = id.Substring(0, semicolon);
                }
                DataRow user;
                int slash = id.IndexOf('\\');
                if (slash >= 0)
                {
                    DataRow domain = DomainRowOf("", id.Substring(0, slash));
                    user = domain == null ? null : Select(Users, "DOMAINID = " + Quote(domain["ID"].ToString()) +
                        " AND NAME = " + Quote(id.Substring(slash + 1))).FirstOrDefault();
                }
                else
                {
                    user = UserRow(id);
                }
                if (user == null)
                {
                    return Fail(ref err, ref msg, ConnErrNotFound, "Unknown user " + userID + ".");
                }
                domainName = Select(Domains, "ID = " + Quote(user["DOMAINID"].ToString())).Select(d => d["NAME"].ToString()).FirstOrDefault() ?? "";
                userName = user["NAME"].ToString();
                fullName = user["FULLNAME"].ToString();
                userGUID = user["ID"].ToString();
                userActivityID = activity;
                return true;
            }
        }

        /// <summary>
        /// Logs an error: an entry of the same application, number and description is counted
        /// again; otherwise a new entry starts. The outputs describe the entry as stored. An empty
        /// time means now.
        /// </summary>
        public bool AddSystemErrorLog(string applicationName, string computerName, int errorNumber, string errorDescription,
                                      string errorTimeIn, ref bool isNewError, ref int errorID, ref string errorTimeOut,
                                      ref int errorCount, ref int err, ref string msg)
        {
            lock (Data)
            {
                string time = string.IsNullOrEmpty(errorTimeIn) ? Now() : errorTimeIn;
                DataRow entry = Select(SystemErrors, "APP = " + Quote(applicationName) +
                    " AND NUMBER = " + Quote(errorNumber.ToString(CultureInfo.InvariantCulture)) +
                    " AND DESCRIPTION = " + Quote(errorDescription)).FirstOrDefault();
                isNewError = entry == null;
                if (entry == null)
                {
                    entry = AddRow(SystemErrors, SystemErrorColumns, NewID(""), applicationName, computerName,
                        errorNumber, errorDescription, time, time, 1);
                }
                else
                {
                    entry["COMPUTER"] = computerName;
                    entry["LASTTIME"] = time;
                    entry["COUNT"] = (ConnNumber(entry, "COUNT") + 1).ToString(CultureInfo.InvariantCulture);
                }
                errorID = ConnNumber(entry, "ID");
                errorTimeOut = entry["LASTTIME"].ToString();
                errorCount = ConnNumber(entry, "COUNT");
                return true;
            }
        }

        public bool UpdateSystemErrorLogEntry(int errorID, string errorTime, int errorCount, ref int err, ref string msg)
        {
            lock (Data)
            {
                DataRow entry = Select(SystemErrors, "ID = " + Quote(errorID.ToString(CultureInfo.InvariantCulture))).FirstOrDefault();
                if (entry == null)
                {
                    return Fail(ref err, ref msg, ConnErrNotFound, "There is no system error log entry " + errorID + ".");
                }
                entry["LASTTIME"] = errorTime;
                entry["COUNT"] = errorCount.ToString(CultureInfo.InvariantCulture);
                return true;
            }
        }

        /// <summary>
        /// The server's current time in UTC, "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public bool GetServerGMTDate(string domainID, string userID, ref string gmtDate, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConnKnownUser(domainID, userID, ref err, ref msg))
                {
                    return false;
                }
                gmtDate = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                return true;
            }
        }

        /// <summary>
        /// The stand-in can't send mail: the message goes to the Outbox table, from the user.
        /// </summary>
        public bool SendBelvaRexEmail(string domainID, string userID, string toEmail, string subject, string body,
                                      ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConnKnownUser(domainID, userID, ref err, ref msg))
                {
                    return false;
                }
                if (string.IsNullOrEmpty(toEmail) || toEmail.Trim().Length == 0)
                {
                    return Fail(ref err, ref msg, ConnErrInvalidInput, "The e-mail has no recipient.");
                }
                AddRow(Outbox, OutboxColumns, NewID("M"), domainID, userID, toEmail, subject ?? "", body ?? "", Now());
                return true;
            }
        }

        /// <summary>
        /// The open (dialogType 1) or save (2) file dialog, as text: it lists the files of the
        /// folder that configXML (LCDFInfo/File/Folder/ID) names, asking for a folder first when it
        /// names none, then reads the IDs of the files to open (or the name to save as) from a line.
        /// Only names that match the file types of initXML are listed and accepted. An empty
        /// answer cancels, with empty results. The results are an LCDFInfo with one File
        /// per chosen file.
        /// </summary>
        public bool OpenDialogXML(string serverName, string domainID, string userID, int dialogType, string initXML,
                                  string configXML, ref string resultsXML, ref int err, ref string msg)
        {
            lock (Data)
            {
                if (!ConnKnownUser(domainID, userID, ref err, ref msg))
                {
                    return false;
                }
                if (dialogType != 1 && dialogType != 2)
                {
                    return Fail(ref err, ref msg, ConnErrInvalidInput, "Unknown dialog type " + dialogType + ".");
                }
                bool save = dialogType == 2;
                bool multiSelect;
                string folderID;
                List<string> patterns;
                try
                {
                    multiSelect = !save && XmlValue(initXML, "Options/EnableMultiSelect") != "0";
                    folderID = XmlValue(configXML, "LCDFInfo/File/Folder/ID");
                    patterns = ConnFileTypePatterns(initXML);
                }
                catch (XmlException e)
                {
                    return Fail(ref err, ref msg, ConnErrInvalidInput, "The dialog's settings are not valid XML: " + e.Message);
                }

                Console.WriteLine(save ? "Save file" : "Open file");
                if (folderID.Length == 0)
                {
                    foreach (DataRow f in Select(Folders, "TYPE = '3'"))
                    {
                        Console.WriteLine("  " + f["ID"] + "  " + Hierarchy.FolderPath(f));
                    }
                    folderID = UtilAsk("Folder ID: ");
                    if (folderID.Length == 0)
                    {
                        resultsXML = "";
                        return true;
                    }
                }
                DataRow folder = Select(Folders, "ID = " + Quote(folderID) + " AND TYPE = '3'").FirstOrDefault();
                if (folder == null)
                {
                    return Fail(ref err, ref msg, ConnErrNotFound, "Unknown folder ID " + folderID + ".");
                }

                Func<string, bool> matches = name => patterns.Count == 0 || patterns.Exists(p => MatchesPattern(name, p));
                DataRow[] files = Select(Files, "PDRW = " + Quote(folderID) + " AND LAST = '1'").Where(f => matches(f["NAME"].ToString())).ToArray();
                Console.WriteLine("Folder " + Hierarchy.FolderPath(folder) + ":");
                UtilPrintFiles(files);
                string answer = UtilAsk(save ? "File name to save as: " :
                    multiSelect ? "IDs of the files to open, separated by spaces: " : "ID of the file to open: ");
                if (answer.Length == 0)
                {
                    resultsXML = "";
                    return true;
                }

                XElement results = new XElement("LCDFInfo");
                if (save)
                {
                    if (!matches(answer))
                    {
                        return Fail(ref err, ref msg, ConnErrInvalidInput, answer + " is none of the dialog's file types.");
                    }
                    DataRow existing = files.FirstOrDefault(f => string.Equals(f["NAME"].ToString(), answer, StringComparison.OrdinalIgnoreCase));
                    results.Add(ConnFileElement(existing == null ? "" : existing["PBASE"].ToString(), answer,
                        existing == null ? "0" : existing["REVISNUM"].ToString(), folder));
                }
                else
                {
                    string[] ids = answer.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (!multiSelect && ids.Length > 1)
                    {
                        return Fail(ref err, ref msg, ConnErrInvalidInput, "Only one file may be chosen.");
                    }
                    foreach (string id in ids)
                    {
                        DataRow file = files.FirstOrDefault(f => f["PBASE"].ToString() == id);
                        if (file == null)
                        {
                            return Fail(ref err, ref msg, ConnErrNotFound, "There is no file " + id + " in folder " + folderID + ".");
                        }
                        results.Add(ConnFileElement(id, file["NAME"].ToString(), file["REVISNUM"].ToString(), folder));
                    }
                }
                resultsXML = results.ToString(SaveOptions.DisableFormatting);
                return true;
            }
        }

        /// <summary>
        /// Finds the user by domain and user name and checks the password. A wrong password counts
        /// as a bad login attempt; a right one gives the count so far and clears it.
        /// </summary>
        private static bool ConnCheckCredentials(string domainName, string userName, string password, out DataRow user,
                                                 out int badLogins, ref int err, ref string msg)
        {
            user = null;
            badLogins = 0;
            DataRow domain = DomainRowOf("", domainName);
            if (domain != null)
            {
                user = Select(UserLogins, "DOMAINID = " + Quote(domain["ID"].ToString()) + " AND NAME = " + Quote(userName)).FirstOrDefault();
            }
            if (user == null)
            {
                return Fail(ref err, ref msg, ConnErrLogin, "Unknown user " + domainName + "\\" + userName + ".");
            }
            if (user["PASSWORD"].ToString() != (password ?? ""))
            {
                user["BADLOGINS"] = (ConnNumber(user, "BADLOGINS") + 1).ToString(CultureInfo.InvariantCulture);
                user = null;
                return Fail(ref err, ref msg, ConnErrLogin, "Wrong password for " + domainName + "\\" + userName + ".");
            }
            badLogins = ConnNumber(user, "BADLOGINS");
            user["BADLOGINS"] = "0";
            return true;
        }

        internal bool ConnKnownUser(string domainID, string userID, ref int err, ref string msg)
        {
            if (Select(Users, "ID = " + Quote(userID) + " AND DOMAINID = " + Quote(domainID)).Length == 0)
            {
                return Fail(ref err, ref msg, ConnErrNotFound, "There is no user " + userID + " in domain " + domainID + ".");
            }
            return true;
        }

        internal static bool ConnActiveSession(string loginID, out DataRow session, ref int err, ref string msg)
        {
            session = Select(Sessions, "LOGINID = " + Quote(loginID)).FirstOrDefault();
            if (session == null)
            {
                return Fail(ref err, ref msg, ConnErrNotFound, "Unknown login ID " + loginID + ".");
            }
            if (!IsSet(session, "ACTIVE"))
            {
                return Fail(ref err, ref msg, ConnErrLogin, "Login ID " + loginID + " is no longer active.");
            }
            return true;
        }

        /// <summary>
        /// Opens a session for the user; SSL and port come from the URL this helper was
        /// initialised with.
        /// </summary>
        private DataRow ConnNewSession(DataRow user, string serverName, string accountName, string loginType)
        {
            string isSSL = "";
            string port = "";
            Uri url;
            if (Uri.TryCreate(m_serverURL, UriKind.Absolute, out url))
            {
                isSSL = url.Scheme == Uri.UriSchemeHttps ? "1" : "0";
                port = url.IsDefaultPort ? "" : url.Port.ToString(CultureInfo.InvariantCulture);
            }
            string now = Now();
            return AddRow(Sessions, SessionColumns, "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}",
                user["DOMAINID"], user["ID"], serverName ?? "", accountName ?? "",
                string.IsNullOrEmpty(loginType) ? "U" : loginType, isSSL, port, now, now, "1");
        }

        /// <summary>
        /// The login ticket of a session: a LoginInfo element.
        /// </summary>
        private static string ConnLoginInfoXML(DataRow session)
        {
            DataRow user = Select(Users, "ID = " + Quote(session["USERID"].ToString())).First();
            DataRow domain = Select(Domains, "ID = " + Quote(session["DOMAINID"].ToString())).First();
            XElement info = new XElement("LoginInfo",
                new XElement("LastLoggedIn", session["LOGINTIME"]),
                new XElement("DomainID", domain["ID"]),
                new XElement("DomainName", domain["NAME"]),
                new XElement("ServerName", session["SERVERNAME"]),
                new XElement("UserID", user["ID"]),
                new XElement("UserName", user["NAME"]),
                new XElement("Password", user["PASSWORD"]),
                new XElement("AccountName", session["ACCOUNTNAME"]),
                new XElement("LicenseID", session["LOGINID"]),
                new XElement("IsSSL", session["ISSSL"]),
                new XElement("Port", session["PORT"]),
                new XElement("LoginType", session["LOGINTYPE"]));
            return info.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// A chosen file in the dialog's results, with its folder and the folder's parents.
        /// </summary>
        private static XElement ConnFileElement(string id, string name, string version, DataRow folder)
        {
            XElement file = new XElement("File",
                new XElement("ID", id),
                new XElement("Name", name),
                new XElement("Version", version),
                new XElement("LastVersion", version));
            // Top down, so that a folder in a folder is given by the topmost folder.
            List<DataRow> chain = Hierarchy.Ancestors(folder);
            chain.Reverse();
            file.Add(Hierarchy.LevelElements(chain));
            return file;
        }

        /// <summary>
        /// The name patterns of the dialog's file types (Options/FileTypes/FileType, such as "Text
        /// (*.txt)": the patterns in the parentheses, else the whole text); "*.*" stands for any
        /// name. None when initXML gives no file type.
        /// </summary>
        private static List<string> ConnFileTypePatterns(string initXML)
        {
            List<string> patterns = new List<string>();
            if (string.IsNullOrEmpty(initXML))
            {
                return patterns;
            }
            foreach (XElement type in XElement.Parse(initXML).Elements("FileTypes").Elements("FileType"))
            {
                string text = type.Value;
                int open = text.LastIndexOf('(');
                int close = text.LastIndexOf(')');
                if (open >= 0 && close > open)
                {
                    text = text.Substring(open + 1, close - open - 1);
                }
                foreach (string p in text.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    patterns.Add(p == "*.*" ? "*" : p);
                }
            }
            return patterns;
        }

        private static int ConnNumber(DataRow row, string column)
        {
            int n;
            return int.TryParse(row[column].ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }
    }
}
