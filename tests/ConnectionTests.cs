/*
 * Tests login, sessions, domains and the server's miscellaneous calls, mostly through a connection
 * from TestServer.Connect on the LAB domain. Failures show up in two ways. ECM turns a failed
 * server call into an ECMException that carries the server's code and message. A connector taken
 * from GetValidatedECMInterfaceForMethod returns false and fills ref code and message instead.
 * MissingHelperProbe lets one test connect inside a separate application domain and bring the
 * resulting code and message back across the domain boundary.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// Connection, login, domains and the miscellaneous server calls, through ECM and
    /// ECMConnection down to the server stand-in.
    /// </summary>
    public class ConnectionTests
    {
        [Fact]
        public void ConnectAndDisconnect()
        {
            ECM ecm = TestServer.Connect();
            ECMConnection connection = ecm.ECMConnection;
            string loginID = connection.LoginID;
            Assert.True(connection.Connected);
            Assert.Equal("LAB", connection.DomainName);
            Assert.NotEqual("", connection.UserID);
            Assert.True(ecm.IsLoginIDActive(loginID));

            // Disconnect must also end the session on the server, so the login ID read beforehand
            // must stop being active.
            connection.Disconnect();

            Assert.False(connection.Connected);
            Assert.False(ecm.IsLoginIDActive(loginID));
        }

        [Fact]
        public void Domains()
        {
            ECM ecm = TestServer.Connect();
            string url = ecm.ECMConnection.ServerURL;

            // The default domain, the name for the connection's domain ID and the unfiltered list
            // must all agree on LAB.
            Assert.Equal("LAB", ecm.GetDefaultDomainName(url));
            Assert.Equal("LAB", ecm.GetDomainName(url, new ECMObjectID(ecm.ECMConnection.DomainID)));
            Assert.Contains("LAB", ecm.GetDomainNames(url, false));
            // With the flag set to true the list must leave LAB out; only that difference is
            // checked.
            Assert.DoesNotContain("LAB", ecm.GetDomainNames(url, true));
        }

        [Fact]
        public void ConnectUsingExistingLoginID()
        {
            ECMConnection first = TestServer.Connect().ECMConnection;
            ECMConnection second = TestServer.NewConnection();

            // The second connection is created without logging in and then joins through the first
            // one's login ID.
            second.ConnectUsingExistingLoginID(first.ServerURL, first.LoginID);

            Assert.True(second.Connected);
            Assert.Equal(first.UserID, second.UserID);
            Assert.Equal("admin", second.UserName);
            // The joined session gets a login ID of its own while keeping the same user.
            Assert.NotEqual(first.LoginID, second.LoginID);
            Assert.True(second.IsLoginIDActive());
        }

        [Fact]
        public void ConnectUsingExistingUserID()
        {
            ECMConnection first = TestServer.Connect().ECMConnection;
            ECMConnection second = TestServer.NewConnection();

            // Joining by user ID needs no login ID; the new session takes that user's domain and
            // name.
            second.ConnectUsingExistingUserID(first.ServerURL, first.UserID);

            Assert.True(second.Connected);
            Assert.Equal(first.DomainID, second.DomainID);
            Assert.Equal("admin", second.UserName);
            Assert.True(second.IsLoginIDActive());
        }

        [Fact]
        public void LoginXMLOfActiveLoginID()
        {
            ECM ecm = TestServer.Connect();
            string loginID = ecm.ECMConnection.LoginID;

            string xml;
            ecm.GetLoginXML(loginID, out xml);

            // The login XML is one element whose LicenseID child holds the login ID, next to
            // UserID and DomainName.
            XElement info = XElement.Parse(xml);
            Assert.Equal(loginID, (string)info.Element("LicenseID"));
            Assert.Equal(ecm.ECMConnection.UserID, (string)info.Element("UserID"));
            Assert.Equal("LAB", (string)info.Element("DomainName"));
        }

        [Fact]
        public void ValidateUserCountsBadAttempts()
        {
            ECM ecm = TestServer.Connect();
            // A new user with a known password keeps the bad-attempt count free of attempts made
            // by other tests.
            UserInfo user = new UserInfo(ecm) { UserName = TestServer.NewName("u"), FullName = "Test User", Password = "secret1" };
            ecm.AddUser(user);
            bool mustChange, disabled;
            string lastChange, fullName;
            int expiryDays, badAttempts;

            // The wrong password throws. The correct one afterwards succeeds and still reports
            // that one bad attempt, so a successful login does not zero the count it reports.
            Assert.Throws<ECMException>(() => ecm.ValidateUser("LAB", user.UserName, "wrong", "", out mustChange,
                out lastChange, out expiryDays, out badAttempts, out disabled, out fullName));
            ecm.ValidateUser("LAB", user.UserName, "secret1", "", out mustChange, out lastChange, out expiryDays,
                out badAttempts, out disabled, out fullName);

            Assert.Equal("Test User", fullName);
            Assert.Equal(1, badAttempts);
            Assert.False(disabled);
            Assert.NotEqual("", lastChange);
        }

        [Fact]
        public void ParseUserID()
        {
            ECM ecm = TestServer.Connect();
            string domainName, userName, fullName, userGUID, activityID;

            // The literal reads LAB\admin;note: the domain comes before the backslash, the user
            // name before the semicolon and the activity ID after it. The full name and the user
            // GUID must match the stored admin user.
            ecm.ParseUserID("LAB\\admin;note", out domainName, out userName, out fullName, out userGUID, out activityID);

            Assert.Equal("LAB", domainName);
            Assert.Equal("admin", userName);
            Assert.Equal("Administrator", fullName);
            Assert.Equal(ecm.ECMConnection.UserID, userGUID);
            Assert.Equal("note", activityID);
        }

        [Fact]
        public void SystemErrorLogAddThenUpdate()
        {
            ECM ecm = TestServer.Connect();
            // A new application name per run keeps this entry from matching one logged earlier, so
            // the first add must be new.
            string app = "App-" + Guid.NewGuid();
            bool isNew;
            int id, id2, count;
            string time;

            // The first add starts the entry at a count of 1 and returns its ID.
            ecm.AddSystemErrorLogEntry(app, "PC1", 42, "disk full", "2024-01-01 10:00:00", out isNew, out id, out time, out count);
            Assert.True(isNew);
            Assert.True(id > 0);
            Assert.Equal(1, count);

            // The count is set to 5, then the same application, machine, code and message are
            // added again. The add must update that entry: same ID, isNew false, count 5 + 1 = 6,
            // and the later time.
            ecm.UpdateSystemErrorLogEntry(id, "2024-01-02 10:00:00", 5);
            ecm.AddSystemErrorLogEntry(app, "PC1", 42, "disk full", "2024-01-03 10:00:00", out isNew, out id2, out time, out count);

            Assert.False(isNew);
            Assert.Equal(id, id2);
            Assert.Equal(6, count);
            Assert.Equal("2024-01-03 10:00:00", time);
        }

        [Fact]
        public void ServerGMTDate()
        {
            ECM ecm = TestServer.Connect();

            // The server's date must be in exactly this pattern under the invariant culture, or
            // ParseExact throws.
            DateTime date = DateTime.ParseExact(ecm.GetServerGMTDate(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

            // The value is compared with UtcNow, not local time, since the call returns GMT; the
            // one-minute margin covers the round trip.
            Assert.True(Math.Abs((DateTime.UtcNow - date).TotalMinutes) < 1);
        }

        [Fact]
        public void SendEmail()
        {
            ECM ecm = TestServer.Connect();

            ecm.SendBelvaRexEmail("lab@example.com", "Report " + Guid.NewGuid(), "The report is ready.");

            // An empty recipient is refused with InvalidInputParm.
            ECMException e = Assert.Throws<ECMException>(() => ecm.SendBelvaRexEmail("", "Report", "The report is ready."));
            Assert.Equal((int)ECMErrorCode.InvalidInputParm, e.ECMCode);
        }

        [Fact]
        public void SelectFilesDialogXMLOpensChosenFile()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "sample");
            // The dialog configuration points at the new file's folder, so the list the dialog
            // shows holds that file.
            string config = "<LCDFInfo><File><Folder><ID>" + file.FolderID.StringValue + "</ID></Folder></File></LCDFInfo>";
            string results = "";

            // Dialog feeds the file ID as the only answer and returns what the dialog printed.
            string output = TestServer.Dialog(() => ecm.SelectFilesDialogXML(enumSelectFilesDialogType.Open, "", config, ref results),
                file.ID.StringValue);

            Assert.Contains(file.OriginalName, output);
            // results receives XML with a File element for the chosen file, holding its ID and
            // Name.
            XElement chosen = XElement.Parse(results).Elements("File").Single();
            Assert.Equal(file.ID.StringValue, (string)chosen.Element("ID"));
            Assert.Equal(file.OriginalName, (string)chosen.Element("Name"));
        }

        [Fact]
        public void WrongTokenIsRefused()
        {
            ECM ecm = TestServer.Connect();
            // The validated connector is called directly, not through ECM, so a failure comes back
            // as a false return and ref values instead of an ECMException.
            IECMInterface connector = ecm.GetValidatedECMInterfaceForMethod("GetServerGMTDate");
            string date;
            int code = 0;
            string message = "";

            // The text wrong is passed where the connector's token belongs and must be refused.
            bool ok = connector.GetServerGMTDate("wrong", ecm.ECMConnection.DomainID, ecm.ECMConnection.UserID,
                out date, ref code, ref message);

            Assert.False(ok);
            Assert.Equal((int)ECMErrorCode.UNKNOWN_ERROR, code);
            Assert.NotEqual("", message);
        }

        /// <summary>
        /// Runs in an application domain whose folder lacks the stand-in's assembly, so the
        /// connector can't create its helper: it refuses to be initialised for the connection,
        /// with FailedToCreateCOMWrapper.
        /// </summary>
        [Fact]
        public void MissingHelperIsRefused()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            // A unique temporary folder keeps the copies from clashing with a folder left by
            // another run.
            string dir = Path.Combine(Path.GetTempPath(), "NoHelper-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(baseDir, "*.dll"))
            {
                // Every assembly but ECMStubs.dll is copied, so the new domain can load the tested
                // code but not the helper's assembly.
                if (Path.GetFileName(f) != "ECMStubs.dll")
                {
                    File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
                }
            }
            // ApplicationBase makes the new domain load assemblies from the copy folder instead of
            // the test folder.
            AppDomain domain = AppDomain.CreateDomain("NoHelper", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                // MissingHelperProbe derives from MarshalByRefObject, so this returns a proxy and
                // Connect runs inside the new domain.
                MissingHelperProbe probe = (MissingHelperProbe)domain.CreateInstanceAndUnwrap(
                    typeof(MissingHelperProbe).Assembly.FullName, typeof(MissingHelperProbe).FullName);
                int code = 0;
                string message = "";

                // The ref arguments carry the code and message back across the domain boundary.
                probe.Connect(TestServer.LoginXML, ref code, ref message);

                Assert.Equal((int)ECMErrorCode.FailedToCreateCOMWrapper, code);
                Assert.NotEqual("", message);
            }
            finally
            {
                // The domain is unloaded before the folder is deleted, so its loaded copies no
                // longer hold the files.
                AppDomain.Unload(domain);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FailedCallsCarryTheServersCodeAndMessage()
        {
            ECM ecm = TestServer.Connect();
            string xml;
            // A new GUID in braces gives a login ID the server has never issued.
            string loginID = "{" + Guid.NewGuid() + "}";

            ECMException e = Assert.Throws<ECMException>(() => ecm.GetLoginXML(loginID, out xml));

            Assert.Equal(-2, e.ECMCode); // the server stand-in's "not found"
            Assert.Contains(loginID, e.ECMMessage);
        }

        [Fact]
        public void WrongPasswordFailsLogin()
        {
            ECMConnection connection = TestServer.NewConnection();

            // Replace only changes the text if LoginXML holds exactly this Password element;
            // otherwise the XML stays the same and the login would succeed.
            ECMException e = Assert.Throws<ECMException>(() => connection.Connect(TestServer.LoginXML.Replace(
                "<Password>admin</Password>", "<Password>wrong</Password>")));

            Assert.Equal((int)ECMErrorCode.LoginFailed, e.ECMCode);
            // A failed login must leave the connection unconnected.
            Assert.False(connection.Connected);
        }
    }

    /// <summary>
    /// Connects in another application domain and hands back the error code and message.
    /// </summary>
    public class MissingHelperProbe : MarshalByRefObject
    {
        /// <summary>
        /// Only an ECMException is caught and copied out; a successful connect leaves code and
        /// message as they were passed in.
        /// </summary>
        public void Connect(string loginXML, ref int code, ref string message)
        {
            try
            {
                TestServer.NewConnection().Connect(loginXML);
            }
            catch (ECMException e)
            {
                code = e.ECMCode;
                message = e.ECMMessage;
            }
        }
    }
}
