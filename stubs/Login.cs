// Stand-in for the outside COM component "BelvaRexLogin.Login", the login component that
// BelvaRexLoginWrapper creates by ProgID. It is no copy of that component: it logs in on the server
// stand-in (ECMAPIRDSHelper.RDSHelper), whose session gives the login ticket (a LoginInfo element),
// and adds to the ticket the idle time-out and the time of the last activity. The login dialog has no
// screen here: it asks its questions on standard output and reads the answers from standard input.
// A configuration file holds the ticket of the last login made with it.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using ECMAPIRDSHelper;

namespace BelvaRexLogin
{
    public class Login
    {
        private const int ErrNotFound = -2;
        private const int ErrInvalidInput = -3;
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        // The idle time-out in seconds that goes into the tickets of the next logins; 0 = none.
        private int m_timeoutSeconds = 0;

        public void SetTimeout(int timeoutSeconds)
        {
            m_timeoutSeconds = Math.Max(0, timeoutSeconds);
        }

        /// <summary>
        /// Logs in with the login saved in configFile when it holds one; otherwise asks for server,
        /// domain, user and password, if showDialog allows the dialog. An empty answer cancels:
        /// false with err 0. After a login with a configuration file, the ticket is saved there.
        /// </summary>
        public bool LoginDialog(string configFile, bool showDialog, ref string loginXML, ref int err, ref string msg)
        {
            loginXML = "";
            string file = configFile ?? "";
            XElement saved = file.Length > 0 ? LoginReadSaved(file) : null;

            string server;
            string domain;
            string user;
            string password;
            string account;
            string loginType;
            if (saved != null)
            {
                server = LoginServerURL(saved);
                domain = (string)saved.Element("DomainName");
                user = (string)saved.Element("UserName");
                password = (string)saved.Element("Password") ?? "";
                account = (string)saved.Element("AccountName") ?? user;
                loginType = (string)saved.Element("LoginType") ?? "";
            }
            else if (!showDialog)
            {
                return RDSHelper.Fail(ref err, ref msg, ErrNotFound,
                    "There is no saved login in " + (file.Length > 0 ? file : "the configuration file") + ".");
            }
            else
            {
                Console.WriteLine("Log in");
                server = RDSHelper.UtilAsk("Server: ");
                domain = server.Length == 0 ? "" : RDSHelper.UtilAsk("Domain: ");
                user = domain.Length == 0 ? "" : RDSHelper.UtilAsk("User name: ");
                if (user.Length == 0)
                {
                    return false;
                }
                Console.Write("Password: ");
                password = Console.ReadLine();
                if (password == null)
                {
                    return false;
                }
                account = user;
                loginType = "U";
            }

            string url = server.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                server.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? server : "http://" + server;
            Uri uri;
            string serverName = Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Host : server;

            RDSHelper helper = new RDSHelper();
            string serverXML = "";
            if (!helper.Initialize(url, false, ref err, ref msg) ||
                !helper.Login(serverName, account, domain, user, password, loginType, ref serverXML, ref err, ref msg))
            {
                return false;
            }
            XElement ticket = XElement.Parse(serverXML);
            ticket.Add(new XElement("Timeout", m_timeoutSeconds.ToString(CultureInfo.InvariantCulture)),
                       new XElement("LastActivity", (string)ticket.Element("LastLoggedIn")));
            loginXML = ticket.ToString(SaveOptions.DisableFormatting);
            if (file.Length > 0)
            {
                File.WriteAllText(file, loginXML);
            }
            return true;
        }

        /// <summary>
        /// Ends the ticket's session on the server; loginXML receives the ticket with the time of
        /// the logout.
        /// </summary>
        public bool LogoutAndReleaseLicense(ref string loginXML, ref int err, ref string msg)
        {
            XElement ticket = LoginParseTicket(loginXML, ref err, ref msg);
            if (ticket == null || !LoginEndSession(ticket, ref err, ref msg))
            {
                return false;
            }
            loginXML = ticket.ToString(SaveOptions.DisableFormatting);
            return true;
        }

        /// <summary>
        /// Ends the session of the login saved in configFile; loginXML receives its ticket with the
        /// time of the logout.
        /// </summary>
        public bool LogoutConfig(string configFile, ref string loginXML, ref int err, ref string msg)
        {
            XElement ticket = string.IsNullOrEmpty(configFile) ? null : LoginReadSaved(configFile);
            if (ticket == null)
            {
                return RDSHelper.Fail(ref err, ref msg, ErrNotFound,
                    "There is no saved login in " + (string.IsNullOrEmpty(configFile) ? "the configuration file" : configFile) + ".");
            }
            if (!LoginEndSession(ticket, ref err, ref msg))
            {
                return false;
            }
            loginXML = ticket.ToString(SaveOptions.DisableFormatting);
            return true;
        }

        /// <summary>
        /// True when the ticket's time-out has passed since its last activity (its login, when it
        /// has no activity yet). A ticket without a time-out never times out.
        /// </summary>
        public bool HasUserTimedOut(string loginXML)
        {
            XElement ticket = XElement.Parse(loginXML);
            int timeout;
            if (!int.TryParse((string)ticket.Element("Timeout"), NumberStyles.Integer, CultureInfo.InvariantCulture, out timeout) ||
                timeout <= 0)
            {
                return false;
            }
            string last = (string)ticket.Element("LastActivity") ?? (string)ticket.Element("LastLoggedIn");
            DateTime lastActivity = DateTime.ParseExact(last ?? "", TimeFormat, CultureInfo.InvariantCulture);
            return (DateTime.Now - lastActivity).TotalSeconds > timeout;
        }

        /// <summary>
        /// Puts the server's time of the session's last activity (serverXML, the answer of the
        /// server's UpdateActivity) into the ticket.
        /// </summary>
        public bool SetActivityTime(ref string loginXML, string serverXML, ref int err, ref string msg)
        {
            XElement ticket = LoginParseTicket(loginXML, ref err, ref msg);
            if (ticket == null)
            {
                return false;
            }
            DateTime time;
            if (!DateTime.TryParseExact((serverXML ?? "").Trim(), TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return RDSHelper.Fail(ref err, ref msg, ErrInvalidInput, "The server's answer is no activity time: " + serverXML);
            }
            ticket.SetElementValue("LastActivity", time.ToString(TimeFormat, CultureInfo.InvariantCulture));
            loginXML = ticket.ToString(SaveOptions.DisableFormatting);
            return true;
        }

        /// <summary>
        /// Ends the session of the ticket's LicenseID on the server and notes the time in the
        /// ticket.
        /// </summary>
        private static bool LoginEndSession(XElement ticket, ref int err, ref string msg)
        {
            lock (RDSHelper.Data)
            {
                DataRow session;
                if (!RDSHelper.ConnActiveSession((string)ticket.Element("LicenseID") ?? "", out session, ref err, ref msg))
                {
                    return false;
                }
                string now = RDSHelper.Now();
                session["ACTIVE"] = "0";
                session["LASTACTIVITY"] = now;
                ticket.SetElementValue("LoggedOut", now);
                return true;
            }
        }

        private static XElement LoginParseTicket(string loginXML, ref int err, ref string msg)
        {
            try
            {
                XElement ticket = XElement.Parse(loginXML ?? "");
                if (ticket.Name == "LoginInfo")
                {
                    return ticket;
                }
            }
            catch (XmlException)
            {
            }
            RDSHelper.Fail(ref err, ref msg, ErrInvalidInput, "The login ticket is not a LoginInfo.");
            return null;
        }

        /// <summary>
        /// The ticket saved in the file, when it names a server, domain and user; otherwise null.
        /// </summary>
        private static XElement LoginReadSaved(string file)
        {
            if (!File.Exists(file))
            {
                return null;
            }
            int err = 0;
            string msg = "";
            XElement ticket = LoginParseTicket(File.ReadAllText(file), ref err, ref msg);
            if (ticket == null || string.IsNullOrEmpty((string)ticket.Element("ServerName")) ||
                string.IsNullOrEmpty((string)ticket.Element("DomainName")) || string.IsNullOrEmpty((string)ticket.Element("UserName")))
            {
                return null;
            }
            return ticket;
        }

        // The server of a saved ticket as a URL, with its SSL flag and port.
        private static string LoginServerURL(XElement ticket)
        {
            string isSSL = ((string)ticket.Element("IsSSL") ?? "").ToLowerInvariant();
            string port = (string)ticket.Element("Port") ?? "";
            return (isSSL == "1" || isSSL == "yes" ? "https://" : "http://") + (string)ticket.Element("ServerName") +
                (port.Length > 0 ? ":" + port : "");
        }
    }
}
