/*
 * Drives the console dialogs by scripting their answers. TestServer.Dialog runs an action with the
 * given lines as input and returns what it printed, so each test lists the answers in the order
 * the dialog asks for them. The login tests build an unconnected ECMConnection and let a dialog
 * log it in; the others start from TestServer.Connect. Session timing is read from the
 * LastActivity element of the connection's login XML, which is why some tests sleep past whole
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// The login component, the search dialog, the litigation hold UI and the folder picker, through
    /// ECM and ECMConnection down to their stand-ins and the server stand-in. The dialogs read their
    /// answers from Console.In.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Server, domain, user name and password, in the order the login dialog asks for them; the
        /// wrong-password test below changes only the last.
        /// </summary>
        private static readonly string[] AdminAnswers = { "localhost", "LAB", "admin", "admin" };

        private static ECMConnection ConnectDialog(int timeoutSeconds)
        {
            ECMConnection connection = TestServer.NewConnection();
            // The timeout is handed to the dialog login; what the dialog printed is not needed
            // here.
            TestServer.Dialog(() => connection.ConnectDialog(timeoutSeconds), AdminAnswers);
            return connection;
        }

        private static string LastActivity(ECMConnection connection)
        {
            // LastActivity is compared as text, so callers rely on its format sorting in time
            // order.
            return (string)XElement.Parse(connection.LoginXML).Element("LastActivity");
        }

        [Fact]
        public void ConnectDialogLogsIn()
        {
            ECMConnection connection = TestServer.NewConnection();

            // The printed prompts must include Password, showing that the dialog asked for it.
            string output = TestServer.Dialog(() => connection.ConnectDialog(0), AdminAnswers);

            Assert.Contains("Password", output);
            Assert.True(connection.Connected);
            Assert.Equal("admin", connection.UserName);
            Assert.Equal("LAB", connection.DomainName);
            // The new login ID must be active on the server, not only marked connected locally.
            Assert.True(connection.ECMInstance.IsLoginIDActive(connection.LoginID));
        }

        [Fact]
        public void ConnectUsingConfigFileThenDisconnect()
        {
            string file = Path.Combine(Path.GetTempPath(), "login-" + Guid.NewGuid() + ".dat");
            try
            {
                ECMConnection first = TestServer.NewConnection();
                // With true the login dialog runs on the scripted answers, and the login file must
                // exist afterwards.
                TestServer.Dialog(() => first.ConnectUsingConfigFile(0, file, true), AdminAnswers);
                Assert.True(first.Connected);
                Assert.True(File.Exists(file));

                ECMConnection second = TestServer.NewConnection();
                // No answers are given and nothing may be printed: with false the second
                // connection is expected to log in from the file without prompting.
                string output = TestServer.Dialog(() => second.ConnectUsingConfigFile(0, file, false));
                Assert.Equal("", output);
                Assert.True(second.Connected);
                // Each login made from the file gets its own login ID.
                Assert.NotEqual(first.LoginID, second.LoginID);

                string logoutXML;
                // Logging out through the file returns a ticket naming the ended login with a
                // LoggedOut element, and only that session ends; the first login stays active.
                second.DisconnectUsingConfigFile(file, out logoutXML);

                XElement ticket = XElement.Parse(logoutXML);
                Assert.Equal(second.LoginID, (string)ticket.Element("LicenseID"));
                Assert.NotNull(ticket.Element("LoggedOut"));
                Assert.False(second.Connected);
                Assert.False(first.ECMInstance.IsLoginIDActive(second.LoginID));
                Assert.True(first.ECMInstance.IsLoginIDActive(first.LoginID));
            }
            finally
            {
                // The login file is removed even when an assertion fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void DefaultLoginFileWithoutTMPIsNotFound()
        {
            string tmp = Environment.GetEnvironmentVariable("TMP");
            // Setting TMP to null removes the variable from the process, so the default login file
            // cannot be located.
            Environment.SetEnvironmentVariable("TMP", null);
            try
            {
                ECMException e = Assert.Throws<ECMException>(() => TestServer.NewConnection().ConnectUsingConfigFile(0, "", true));
                Assert.Equal((int)ECMErrorCode.FileNotFound, e.ECMCode);
            }
            finally
            {
                // TMP is process-wide, so it is restored for the tests that follow.
                Environment.SetEnvironmentVariable("TMP", tmp);
            }
        }

        [Fact]
        public void UpdateActivityAndKeepAliveThread()
        {
            ECMConnection connection = ConnectDialog(0);
            string loggedIn = LastActivity(connection);
            // Sleeping past one second makes the next activity time differ from the login time,
            // since the ticket keeps whole seconds.
            Thread.Sleep(1100);

            connection.UpdateActivity();
            string updated = LastActivity(connection);
            // The updated time must sort after the login time.
            Assert.True(string.CompareOrdinal(updated, loggedIn) > 0);

            HashSet<string> seen = new HashSet<string>();
            // With an interval of 1 the thread is expected to refresh the activity more than once
            // within the polling window.
            connection.StartUpdateActivityThread(1);
            try
            {
                // Polls every 100 ms for at most about 10 s and stops once two distinct new times
                // are seen; a value equal to the last manual update is ignored.
                for (int i = 0; i < 100 && seen.Count < 2; i++)
                {
                    Thread.Sleep(100);
                    string now = LastActivity(connection);
                    if (now != updated)
                    {
                        seen.Add(now);
                    }
                }
            }
            finally
            {
                // Stopping the thread in finally ends its background updates even if the polling
                // loop throws.
                connection.StopUpdateActivityThread(true);
            }
            // Two new times need at least two refreshes in different seconds, and the session must
            // still be active afterwards.
            Assert.True(seen.Count >= 2);
            Assert.True(connection.IsLoginIDActive());
        }

        [Fact]
        public void DisconnectEndsSessionOfLoginComponent()
        {
            ECMConnection connection = ConnectDialog(0);
            string loginID = connection.LoginID;

            // A session started by the login dialog must also end on the server when the
            // connection disconnects.
            connection.Disconnect();

            Assert.False(connection.Connected);
            Assert.False(connection.ECMInstance.IsLoginIDActive(loginID));
        }

        [Fact]
        public void HasUserTimedOutAfterIdleTime()
        {
            // The ticket's times are whole seconds: a time-out of 2 s leaves a margin.
            ECMConnection connection = ConnectDialog(2);
            ECM ecm = connection.ECMInstance;
            // Just after login the ticket is not timed out; after 3.2 s idle it must be.
            Assert.False(ecm.HasUserTimedOut(connection.LoginXML));

            Thread.Sleep(3200);
            Assert.True(ecm.HasUserTimedOut(connection.LoginXML));
        }

        [Fact]
        public void SearchDialogPreparesFileFinder()
        {
            ECM ecm = TestServer.Connect();
            // AddTree returns the created folders; the fourth one is used as the search folder.
            FolderInfo folder = TestServer.AddTree(ecm)[3];
            // A GUID without dashes gives a word that only the report file's name contains.
            string word = Guid.NewGuid().ToString("N");
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("report", "report-" + word + ".txt"), folder.ID);
            ecm.AddFile(TestServer.NewLocalFile("other"), folder.ID);
            SearchXML search = new SearchXML();
            bool cancelled = true;

            // Answer 2 picks quick search from the numbered list and the word becomes the
            // expression. The empty folder answer falls back to the folder passed in.
            TestServer.Dialog(() => ecm.SearchDialog(folder.ID, search, ref cancelled), "2", word, "");

            Assert.False(cancelled);
            Assert.Equal(enumSearchType.QuickSearch, search.SearchType);
            Assert.Equal(folder.ID.StringValue, search.FolderID);
            FileFinder finder = new FileFinder(ecm);
            // InitFromSearchXML carries the dialog's type, expression and folder into the finder,
            // which must then find the report file and not the other one.
            finder.InitFromSearchXML(search);
            finder.DoSearch();
            FileInfo found = Assert.Single(finder.FileResults.Cast<FileInfo>());
            Assert.Equal(file.ID.StringValue, found.ID.StringValue);
        }

        [Fact]
        public void HoldDialogsApplyAndRemove()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "held");
            LitigationHold hold = new LitigationHold(ecm);
            hold.Name = TestServer.NewName("Hold");
            hold.Reason = "case 7";
            ecm.AddLitigationHold(hold);

            // The hold is chosen by typing its ID, and the dialog must list it by name.
            string output = TestServer.Dialog(() => ecm.ShowApplyHoldDialog(file.ID), hold.ID.ToString());
            Assert.Contains(hold.Name, output);
            Assert.True(ecm.IsFileUnderHold(file.ID));

            // Removal takes an array of file IDs and is answered with the same hold ID.
            TestServer.Dialog(() => ecm.ShowRemoveHoldDialog(new[] { file.ID }), hold.ID.ToString());
            Assert.False(ecm.IsFileUnderHold(file.ID));
        }

        [Fact]
        public void FolderPickerDialogThreeForms()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo[] tree = TestServer.AddTree(ecm);
            ECMObjectID picked = null;

            // First form: the picker is answered with a folder ID.
            TestServer.Dialog(() => picked = ecm.FolderPickerDialog(3), tree[3].ID.StringValue);
            Assert.Equal(tree[3].ID.StringValue, picked.StringValue);

            // Second form: the picker is answered with a path. The folder passed second is
            // expected to be marked with an asterisk, and tree[0] must not appear in the output.
            string output = TestServer.Dialog(() => picked = ecm.FolderPickerDialog(-1, tree[3].ID, tree[1].ID), tree[2].Path);
            Assert.Equal(tree[2].ID.StringValue, picked.StringValue);
            Assert.Contains("* " + tree[3].ID.StringValue, output);
            Assert.DoesNotContain(tree[0].ID.StringValue, output);

            // Third form: the picker takes a path string instead of an ID and is answered with the
            // path of tree[1].
            TestServer.Dialog(() => picked = ecm.FolderPickerDialog(1, "", tree[0].Path), tree[1].Path);
            Assert.Equal(tree[1].ID.StringValue, picked.StringValue);
        }

        [Fact]
        public void CancelledDialogsChangeNothing()
        {
            ECMConnection connection = TestServer.NewConnection();
            // An empty answer at the first prompt cancels the login.
            TestServer.Dialog(() => connection.ConnectDialog(0), "");
            Assert.False(connection.Connected);

            ECM ecm = TestServer.Connect();
            SearchXML search = new SearchXML();
            bool cancelled = false;
            // An empty search type makes the dialog clear the search XML and still return success,
            // which ECM must report as cancelled.
            TestServer.Dialog(() => ecm.SearchDialog(null, search, ref cancelled), "");
            Assert.True(cancelled);
            Assert.Equal("", search.OriginalXML);

            // picked starts out non-null, so the null check shows that the cancelled picker
            // returned null.
            ECMObjectID picked = new ECMObjectID("x");
            TestServer.Dialog(() => picked = ecm.FolderPickerDialog(3), "");
            Assert.Null(picked);
        }

        [Fact]
        public void WrongPasswordInLoginDialogIsRefused()
        {
            ECMConnection connection = TestServer.NewConnection();

            // The login failure from the dialog surfaces as an ECMException whose message mentions
            // the password, in any letter case.
            ECMException e = TestServer.AssertECMError(() =>
                TestServer.Dialog(() => connection.ConnectDialog(0), "localhost", "LAB", "admin", "wrong"));

            Assert.Contains("password", e.ECMMessage, StringComparison.OrdinalIgnoreCase);
            Assert.False(connection.Connected);
        }
    }
}
