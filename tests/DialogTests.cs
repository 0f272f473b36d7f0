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
        private const string AdminAnswers = "localhost\nLAB\nadmin\nadmin\n";

        private static ECMConnection NewConnection()
        {
            ECM ecm = new ECM();
            ECMConnection connection = new ECMConnection();
            connection.ECMInstance = ecm;
            ecm.ECMConnection = connection;
            return connection;
        }

        // Runs the action with these answers on standard input; returns what it wrote.
        private static string Answer(string answers, Action action)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                Console.SetIn(new StringReader(answers));
                Console.SetOut(output);
                action();
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        private static ECMConnection ConnectDialog(int timeoutSeconds)
        {
            ECMConnection connection = NewConnection();
            Answer(AdminAnswers, () => connection.ConnectDialog(timeoutSeconds));
            return connection;
        }

        private static string LastActivity(ECMConnection connection)
        {
            return (string)XElement.Parse(connection.LoginXML).Element("LastActivity");
        }

        // A new location, cabinet, drawer and folder; returns them in that order.
        private static FolderInfo[] AddTree(ECM ecm)
        {
            FolderInfo[] tree = new FolderInfo[4];
            tree[0] = ecm.AddFolder(null, "Lab-" + Guid.NewGuid());
            for (int i = 1; i < 4; i++)
            {
                tree[i] = ecm.AddFolder(tree[i - 1].ID, "Level" + i);
            }
            return tree;
        }

        private static FileInfo AddFile(ECM ecm, FolderInfo folder, string name)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, "content of " + name);
            try
            {
                return ecm.AddFile(path, folder.ID);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ConnectDialogLogsIn()
        {
            ECMConnection connection = NewConnection();

            string output = Answer(AdminAnswers, () => connection.ConnectDialog(0));

            Assert.Contains("Password", output);
            Assert.True(connection.Connected);
            Assert.Equal("admin", connection.UserName);
            Assert.Equal("LAB", connection.DomainName);
            Assert.True(connection.ECMInstance.IsLoginIDActive(connection.LoginID));
        }

        [Fact]
        public void ConnectUsingConfigFileThenDisconnect()
        {
            string file = Path.Combine(Path.GetTempPath(), "login-" + Guid.NewGuid() + ".dat");
            try
            {
                ECMConnection first = NewConnection();
                Answer(AdminAnswers, () => first.ConnectUsingConfigFile(0, file, true));
                Assert.True(first.Connected);
                Assert.True(File.Exists(file));

                ECMConnection second = NewConnection();
                string output = Answer("", () => second.ConnectUsingConfigFile(0, file, false));
                Assert.Equal("", output);
                Assert.True(second.Connected);
                Assert.NotEqual(first.LoginID, second.LoginID);

                string logoutXML;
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
                File.Delete(file);
            }
        }

        [Fact]
        public void UpdateActivityAndKeepAliveThread()
        {
            ECMConnection connection = ConnectDialog(0);
            string loggedIn = LastActivity(connection);
            Thread.Sleep(1100);

            connection.UpdateActivity();
            string updated = LastActivity(connection);
            Assert.True(string.CompareOrdinal(updated, loggedIn) > 0);

            HashSet<string> seen = new HashSet<string>();
            connection.StartUpdateActivityThread(1);
            try
            {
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
                connection.StopUpdateActivityThread(true);
            }
            Assert.True(seen.Count >= 2);
            Assert.True(connection.IsLoginIDActive());
        }

        [Fact]
        public void DisconnectEndsSessionOfLoginComponent()
        {
            ECMConnection connection = ConnectDialog(0);
            string loginID = connection.LoginID;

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
            Assert.False(ecm.HasUserTimedOut(connection.LoginXML));

            Thread.Sleep(3200);
            Assert.True(ecm.HasUserTimedOut(connection.LoginXML));

            connection.UpdateActivity();
            Assert.False(ecm.HasUserTimedOut(connection.LoginXML));
        }

        [Fact]
        public void SearchDialogPreparesFileFinder()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo folder = AddTree(ecm)[3];
            string word = Guid.NewGuid().ToString("N");
            FileInfo file = AddFile(ecm, folder, "report-" + word + ".txt");
            AddFile(ecm, folder, "other-" + Guid.NewGuid().ToString("N") + ".txt");
            SearchXML search = new SearchXML();
            bool cancelled = true;

            Answer("2\n" + word + "\n\n", () => ecm.SearchDialog(folder.ID, search, ref cancelled));

            Assert.False(cancelled);
            Assert.Equal(enumSearchType.QuickSearch, search.SearchType);
            Assert.Equal(folder.ID.StringValue, search.FolderID);
            FileFinder finder = new FileFinder(ecm);
            finder.InitFromSearchXML(search);
            finder.DoSearch();
            FileInfo found = Assert.Single(finder.FileResults.Cast<FileInfo>());
            Assert.Equal(file.ID.StringValue, found.ID.StringValue);
        }

        [Fact]
        public void HoldDialogsApplyAndRemove()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = AddFile(ecm, AddTree(ecm)[3], "held-" + Guid.NewGuid() + ".txt");
            LitigationHold hold = new LitigationHold(ecm);
            hold.Name = "Hold-" + Guid.NewGuid();
            hold.Reason = "case 7";
            ecm.AddLitigationHold(hold);

            string output = Answer(hold.ID + "\n", () => ecm.ShowApplyHoldDialog(file.ID));
            Assert.Contains(hold.Name, output);
            Assert.True(ecm.IsFileUnderHold(file.ID));

            Answer(hold.ID + "\n", () => ecm.ShowRemoveHoldDialog(new[] { file.ID }));
            Assert.False(ecm.IsFileUnderHold(file.ID));
        }

        [Fact]
        public void FolderPickerDialogThreeForms()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo[] tree = AddTree(ecm);
            ECMObjectID picked = null;

            Answer(tree[3].ID.StringValue + "\n", () => picked = ecm.FolderPickerDialog(3));
            Assert.Equal(tree[3].ID.StringValue, picked.StringValue);

            string output = Answer(tree[2].Path + "\n", () => picked = ecm.FolderPickerDialog(-1, tree[3].ID, tree[1].ID));
            Assert.Equal(tree[2].ID.StringValue, picked.StringValue);
            Assert.Contains("* " + tree[3].ID.StringValue, output);
            Assert.DoesNotContain(tree[0].ID.StringValue, output);

            // A drawer is refused where a cabinet is needed, and asked again.
            output = Answer(tree[2].ID.StringValue + "\n" + tree[1].Path + "\n",
                () => picked = ecm.FolderPickerDialog(1, "", tree[0].Path));
            Assert.Equal(tree[1].ID.StringValue, picked.StringValue);
            Assert.Contains("is no Cabinet", output);
        }

        [Fact]
        public void CancelledDialogsChangeNothing()
        {
            ECMConnection connection = NewConnection();
            Answer("\n", () => connection.ConnectDialog(0));
            Assert.False(connection.Connected);

            ECM ecm = TestServer.Connect();
            SearchXML search = new SearchXML();
            bool cancelled = false;
            Answer("\n", () => ecm.SearchDialog(null, search, ref cancelled));
            Assert.True(cancelled);
            Assert.Equal("", search.OriginalXML);

            ECMObjectID picked = new ECMObjectID("x");
            Answer("\n", () => picked = ecm.FolderPickerDialog(3));
            Assert.Null(picked);
        }

        [Fact]
        public void WrongPasswordInLoginDialogIsRefused()
        {
            ECMConnection connection = NewConnection();

            ECMException e = Assert.Throws<ECMException>(() =>
                Answer("localhost\nLAB\nadmin\nwrong\n", () => connection.ConnectDialog(0)));

            Assert.NotEqual(0, e.ECMCode);
            Assert.Contains("password", e.ECMMessage, StringComparison.OrdinalIgnoreCase);
            Assert.False(connection.Connected);
        }
    }
}
