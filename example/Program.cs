/*
 * Runs one example session against the ECM library, with the server, domain, user and password
 * taken from the command line. The ECM object and its connection are linked to each other, and
 * then Connect receives a LoginInfo XML string. A time stamp names a new top-level folder, which
 * gets two nested folders. A temporary file is added to the innermost folder, checked out and back
 * in, then looked up again by name for its details. Any ECMException ends the run with exit code
 * 1.
 */
using System;
using System.IO;
using FileInfo = Agilent.ECMAPI.FileInfo;
using Agilent.ECMAPI;

namespace ECMExample
{
    /// <summary>
    /// Does what a caller of the library does: connects with a login XML, lists the hierarchy,
    /// adds a folder and a file, checks the file out and in, reads its details and disconnects.
    /// Arguments: server, domain, user, password (default: localhost LAB admin admin).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Arguments are positional, so each one can only be given if all the ones before it
            // are given; with the single argument "srv", the domain, user and password fall back
            // to LAB, admin and admin.
            string server = args.Length > 0 ? args[0] : "localhost";
            string domain = args.Length > 1 ? args[1] : "LAB";
            string user = args.Length > 2 ? args[2] : "admin";
            string password = args.Length > 3 ? args[3] : "admin";
            try
            {
                ECM ecm = new ECM();
                ECMConnection connection = new ECMConnection();
                // The ECM object and the connection refer to each other, and both links are set
                // before Connect is called.
                connection.ECMInstance = ecm;
                ecm.ECMConnection = connection;
                connection.Connect("<LoginInfo><ServerName>" + server + "</ServerName><DomainName>" + domain +
                    "</DomainName><UserName>" + user + "</UserName><Password>" + password +
                    "</Password><AccountName>" + user + "</AccountName></LoginInfo>");
                Console.WriteLine("Connected to " + connection.ServerURL + " as " + connection.UserName + " (" + connection.UserID + ")");

                // Runs started in the same second produce the same folder and directory names.
                string stamp = DateTime.Now.ToString("yyyyMMdd-HHmmss");
                // Each AddFolder call takes the ID of the folder created just before it as its
                // parent, giving location, cabinet and drawer; the first call passes null for the
                // parent.
                FolderInfo location = ecm.AddFolder(null, "Lab " + stamp);
                FolderInfo cabinet = ecm.AddFolder(location.ID, "Instruments");
                FolderInfo drawer = ecm.AddFolder(cabinet.ID, "Results");
                Console.WriteLine("Added " + drawer.ID.StringValue + " under " + location.Name);

                ecm.ClearFolderInfos();
                foreach (FolderInfo root in ecm.GetFolderInfos())
                {
                    Console.WriteLine("Location " + root.Name);
                }

                string work = Path.Combine(Path.GetTempPath(), "ecm-example-" + stamp);
                Directory.CreateDirectory(work);
                // This name must match the one passed to GetFileID further down.
                string local = Path.Combine(work, "result.txt");
                File.WriteAllText(local, "first result");
                FileInfo file = ecm.AddFile(local, drawer.ID);
                Console.WriteLine("Added file " + file.ID.StringValue);

                // The checkout goes into the same work directory that holds the local file, and
                // that file is rewritten before the check-in, which also names work.
                ecm.CheckoutFile(file.ID, work, false, true, false);
                File.WriteAllText(local, "second result");
                ecm.CheckinFile(file.ID, "new measurement", false, work);

                FileInfo details = new FileInfo(ecm);
                details.ID = ecm.GetFileID(drawer.ID, "result.txt");
                details.GetDetails();
                Console.WriteLine("File " + details.OriginalName + ", revision " + details.RevisionNumber +
                    ", " + details.FileSize + " bytes, path " + ecm.GetFullPathFromID(details.ID));

                connection.Disconnect();
                Console.WriteLine("Disconnected");
                // On success the process exits with 0; only ECMException is caught, so any other
                // exception leaves Main uncaught.
                return 0;
            }
            catch (ECMException e)
            {
                Console.WriteLine("Error " + e.ECMCode + ": " + e.ECMMessage);
                return 1;
            }
        }
    }
}
