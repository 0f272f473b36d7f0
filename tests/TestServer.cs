using System;
using System.IO;
using Xunit;

// The server stand-in keeps one set of data per process, and dialog tests set Console.In: the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// Starts the library as a caller does: an ECM, a connection, and a login with the
    /// administrator of the server stand-in's data file (stubs/RDSHelperData.xml). Also the
    /// helpers the tests share.
    /// </summary>
    internal static class TestServer
    {
        internal const string LoginXML = "<LoginInfo><ServerName>localhost</ServerName><DomainName>LAB</DomainName>" +
            "<UserName>admin</UserName><Password>admin</Password><AccountName>admin</AccountName></LoginInfo>";

        internal static ECM Connect()
        {
            ECMConnection connection = NewConnection();
            connection.Connect(LoginXML);
            return connection.ECMInstance;
        }

        // A connection of a new ECM, not connected yet.
        internal static ECMConnection NewConnection()
        {
            ECM ecm = new ECM();
            ECMConnection connection = new ECMConnection();
            connection.ECMInstance = ecm;
            ecm.ECMConnection = connection;
            return connection;
        }

        // A unique name, short enough for a user name.
        internal static string NewName(string prefix)
        {
            return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        // A new location with a cabinet "Cab", a drawer "Drw" and a folder "Fld"; returns them in
        // that order.
        internal static FolderInfo[] AddTree(ECM ecm)
        {
            FolderInfo[] tree = new FolderInfo[4];
            tree[0] = ecm.AddFolder(null, NewName("Lab"));
            tree[1] = ecm.AddFolder(tree[0].ID, "Cab");
            tree[2] = ecm.AddFolder(tree[1].ID, "Drw");
            tree[3] = ecm.AddFolder(tree[2].ID, "Fld");
            return tree;
        }

        // A new file with this content, in the folder of a new tree.
        internal static FileInfo AddFile(ECM ecm, string text)
        {
            return ecm.AddFile(NewLocalFile(text), AddTree(ecm)[3].ID);
        }

        // A new active system UDK of this data type.
        internal static SystemUDK NewSystemUDK(ECM ecm, enumSystemUDKDataType dataType)
        {
            SystemUDK udk = new SystemUDK(ecm) { AttributeName = NewName("Key"), DataType = dataType, IsActive = true };
            ecm.AddSystemUDK(udk);
            return udk;
        }

        // A file object filled by GetDetails.
        internal static FileInfo FileDetails(ECM ecm, ECMObjectID id)
        {
            FileInfo info = new FileInfo(ecm);
            info.ID.StringValue = id.StringValue;
            info.GetDetails();
            return info;
        }

        // A new local folder under the temp folder.
        internal static string NewLocalFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), NewName("ECMAPI.Tests"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // A local file with this content in a new local folder, named name or a new name.
        internal static string NewLocalFile(string text, string name = null)
        {
            string path = Path.Combine(NewLocalFolder(), name ?? NewName("doc") + ".txt");
            File.WriteAllText(path, text);
            return path;
        }

        // Runs a dialog with these answers, one a line, on standard input; returns what it wrote.
        internal static string Dialog(Action action, params string[] answers)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                Console.SetIn(new StringReader(string.Join("\n", answers) + "\n"));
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

        // The action fails with an ECMException that carries a code and a message; returns it.
        internal static ECMException AssertECMError(Action action)
        {
            ECMException e = Assert.Throws<ECMException>(action);
            Assert.NotEqual(0, e.ECMCode);
            Assert.False(string.IsNullOrEmpty(e.ECMMessage));
            return e;
        }
    }
}
