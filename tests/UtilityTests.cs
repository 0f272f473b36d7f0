using System.IO;
using Xunit;

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// The utility jobs (retrieval, links, rekey) and the dialogs, through ECM, ECMUtilityWrapper
    /// and the server stand-in. A dialog gets its answers on standard input.
    /// </summary>
    public class UtilityTests
    {
        // The file's one key, read afresh (a FileInfo keeps the keys it loaded first).
        private static string KeyValue(ECM ecm, FileInfo file)
        {
            // A new UserDefinedKeys is loaded from the server, so keys that a FileInfo cached
            // earlier cannot hide a change.
            UserDefinedKeys keys = new UserDefinedKeys(ecm);
            keys.LoadFromECM(file.ID);
            // Each test here attaches exactly one system UDK to the folder, so any other count
            // means a key was added or lost.
            Assert.Equal(1, keys.Count);
            return keys[0].Value;
        }

        [Fact]
        public void RetrieveFilesWritesTheNewestRevisions()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            string local = TestServer.NewLocalFile("revision zero");
            // The same local path is uploaded twice into the same drawer, and the second call
            // returns the file whose newest content is "revision one".
            ecm.AddFile(local, drawer.ID);
            File.WriteAllText(local, "revision one");
            FileInfo first = ecm.AddFile(local, drawer.ID);
            FileInfo second = ecm.AddFile(TestServer.NewLocalFile("second"), drawer.ID);
            string target = TestServer.NewLocalFolder();

            // With both flags false, the file lands directly in the target folder under its
            // original name.
            ecm.RetrieveFile(first.ID, target, false, false);
            Assert.Equal("revision one", File.ReadAllText(Path.Combine(target, first.OriginalName)));

            // With both flags true, the files land below the target in a copy of the drawer's
            // server path.
            ecm.RetrieveFiles(new ECMObjectID[] { first.ID, second.ID }, target, true, true);
            // The server path uses backslashes and is appended to the target without a separator,
            // so it must begin with one; backslashes become the local separator.
            string below = target + ecm.GetFullPathFromID(drawer.ID).Replace('\\', Path.DirectorySeparatorChar);
            Assert.Equal("revision one", File.ReadAllText(Path.Combine(below, first.OriginalName)));
            Assert.Equal("second", File.ReadAllText(Path.Combine(below, second.OriginalName)));
        }

        [Fact]
        public void RetrieveAllFilesFromFolderTakesTheFoldersBelow()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo[] tree = TestServer.AddTree(ecm);
            FolderInfo drawer = tree[2];
            FolderInfo sub = tree[3];
            FileInfo top = ecm.AddFile(TestServer.NewLocalFile("in the drawer"), drawer.ID);
            FileInfo inner = ecm.AddFile(TestServer.NewLocalFile("in the folder"), sub.ID);
            string target = TestServer.NewLocalFolder();

            // The contents of the sub-folder are retrieved too, into a local directory named after
            // that folder.
            ecm.RetrieveAllFilesFromFolder(drawer.ID, target, true, false);

            string below = target + ecm.GetFullPathFromID(drawer.ID).Replace('\\', Path.DirectorySeparatorChar);
            Assert.Equal("in the drawer", File.ReadAllText(Path.Combine(below, top.OriginalName)));
            Assert.Equal("in the folder", File.ReadAllText(Path.Combine(below, sub.Name, inner.OriginalName)));
        }

        [Fact]
        public void FileLinksComeFromTheServerURL()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            FileInfo one = ecm.AddFile(TestServer.NewLocalFile("one"), drawer.ID);
            FileInfo two = ecm.AddFile(TestServer.NewLocalFile("two"), drawer.ID);
            ECMObjectID[] ids = { one.ID, two.ID };
            // Trimming the slash lets the prefix check work whether ServerURL ends in "/" or not.
            string server = ecm.ECMConnection.ServerURL.TrimEnd('/');

            // Plain links start with the server URL and contain the file's ID.
            string[] plain = ecm.GetFilesLinks(ids, false, "", true);
            Assert.StartsWith(server + "/", plain[0]);
            Assert.Contains(one.ID.StringValue, plain[0]);

            // Secure links with an expiry date use a download key instead, one per file.
            string[] secure = ecm.GetFilesLinks(ids, true, "2030-01-31", false);
            Assert.Equal(2, secure.Length);
            Assert.All(secure, link => Assert.StartsWith(server + "/download?key=", link));
            // Two different links show that each file gets its own key.
            Assert.NotEqual(secure[0], secure[1]);

            // With no answers, the dialog only prints the plain links.
            string shown = TestServer.Dialog(() => ecm.GetFilesLinksDialog(ids));
            Assert.Contains(plain[0], shown);
            Assert.Contains(plain[1], shown);
        }

        [Fact]
        public void RekeyAppliesFolderDefaultsAndTheDialogStoresAnswers()
        {
            ECM ecm = TestServer.Connect();
            SystemUDK udk = TestServer.NewSystemUDK(ecm, enumSystemUDKDataType.String);
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            // Attaching the UDK to the drawer lets it carry a default value for that key.
            ecm.AddAttributeToFolder(drawer.ID, udk.AttributeID);
            UserDefinedKeyDefaults defaults = new UserDefinedKeyDefaults(ecm);
            defaults.LoadFromECM(drawer.ID);
            // The attached UDK is the drawer's only key, so index 0 is the one to set.
            defaults[0].Value = "Batch-1";
            drawer.SaveUserDefinedKeyDefaultsToECM(defaults);
            // Both files are added after the default is saved.
            FileInfo one = ecm.AddFile(TestServer.NewLocalFile("one"), drawer.ID);
            FileInfo two = ecm.AddFile(TestServer.NewLocalFile("two"), drawer.ID);

            // Rekeying the drawer ID applies the drawer's defaults to the files in it.
            ecm.Rekey(new ECMObjectID[] { drawer.ID });
            Assert.Equal("Batch-1", KeyValue(ecm, one));
            Assert.Equal("Batch-1", KeyValue(ecm, two));

            // The dialog lists the key by name and stores the answer for this file only, so the
            // other file keeps "Batch-1".
            string shown = TestServer.Dialog(() => ecm.RekeyItemDialog(one.ID), "Batch-2");
            Assert.Contains(udk.AttributeName, shown);
            Assert.Equal("Batch-2", KeyValue(ecm, one));
            Assert.Equal("Batch-1", KeyValue(ecm, two));
        }

        [Fact]
        public void AddFilesDialogsAddTheLocalFiles()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            string a = TestServer.NewLocalFile("a");
            string b = TestServer.NewLocalFile("b");
            string c = TestServer.NewLocalFile("c");

            FileInfos picked = null;
            // Answers are two paths, an empty line that ends the picking, then the upload reason.
            TestServer.Dialog(() => picked = ecm.AddFilesDialog(drawer.ID), a, b, "", "first batch");
            Assert.Equal(2, picked.Count);
            Assert.Equal(Path.GetFileName(a), picked[0].OriginalName);
            // The second file carries the reason too, so one reason applies to every picked file.
            Assert.Equal("first batch", picked[1].UploadReason);

            FileInfos given = null;
            // The paths are given, so the only answer is the upload reason.
            TestServer.Dialog(() => given = ecm.AddFilesDialogNoPicker(new string[] { c }, drawer.ID), "second batch");
            Assert.Equal(1, given.Count);
            Assert.Equal("second batch", given[0].UploadReason);
            // Two files from the first dialog plus one from the second.
            Assert.Equal(3, drawer.GetFileInfos().Count);
        }

        [Fact]
        public void CheckoutAndCheckinDialogsStoreANewRevision()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "revision zero");
            string work = TestServer.NewLocalFolder();

            // "y" confirms the checkout, which writes the file into work under its original name.
            TestServer.Dialog(() => ecm.CheckoutFileDialog(file.ID, work), "y");
            string copy = Path.Combine(work, file.OriginalName);
            Assert.Equal("revision zero", File.ReadAllText(copy));
            File.WriteAllText(copy, "revision one");
            // Check-in reads the edited copy from where checkout put it.
            TestServer.Dialog(() => ecm.CheckinFileDialog(file.ID), "edited");

            FileInfo after = TestServer.FileDetails(ecm, file.ID);
            // The first upload is revision 0, so one check-in gives 1.
            Assert.Equal(1, after.RevisionNumber);
            Assert.Equal("edited", after.UploadReason);
            // NotCheckedOut shows that the check-in released the checkout.
            Assert.Equal(enumUndoCheckoutStatus.NotCheckedOut, ecm.UndoCheckoutFile(file.ID));
        }

        [Fact]
        public void RetrieveDialogsAskForTheLocalFolder()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("stored"), drawer.ID);
            string chosen = TestServer.NewLocalFolder();
            string local = Path.Combine(chosen, file.OriginalName);

            string target = "";
            // The chosen folder is written back through the ref parameter.
            TestServer.Dialog(() => ecm.RetrieveFileDialog(file.ID, ref target), chosen);
            Assert.Equal(chosen, target);
            Assert.Equal("stored", File.ReadAllText(local));

            // An existing local file is kept when the user says no.
            File.WriteAllText(local, "edited locally");
            // The second answer replies to the prompt about overwriting the existing local file.
            TestServer.Dialog(() => ecm.RetrieveAllFilesFromFolderDialog(drawer.ID, ""), chosen, "n");
            Assert.Equal("edited locally", File.ReadAllText(local));
            TestServer.Dialog(() => ecm.RetrieveAllFilesFromFolderDialog(drawer.ID, ""), chosen, "y");
            Assert.Equal("stored", File.ReadAllText(local));
        }

        [Fact]
        public void MoveDialogsMoveFilesAndFolders()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            FolderInfo folder = ecm.AddFolder(drawer.ID, TestServer.NewName("Fld"));
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("moving"), drawer.ID);
            FolderInfo other = TestServer.AddTree(ecm)[2];

            // An empty ID goes in by ref, and the dialog writes the chosen target into it.
            ECMObjectID fileTarget = new ECMObjectID("");
            // The answer is the target folder's ID string.
            TestServer.Dialog(() => ecm.MoveFileDialog(file.ID, ref fileTarget), folder.ID.StringValue);
            Assert.Equal(folder.ID.StringValue, fileTarget.StringValue);
            Assert.Equal(folder.ID.StringValue, TestServer.FileDetails(ecm, file.ID).FolderID.StringValue);

            ECMObjectID folderTarget = new ECMObjectID("");
            // The dialog echoes the full path of the chosen target.
            string shown = TestServer.Dialog(() => ecm.MoveFolderDialog(folder.ID, ref folderTarget), other.ID.StringValue);
            Assert.Contains(ecm.GetFullPathFromID(other.ID), shown);
            Assert.Equal(other.ID.StringValue, folderTarget.StringValue);
            // Server paths join with a backslash, so the moved folder sits directly under the
            // target.
            Assert.Equal(ecm.GetFullPathFromID(other.ID) + "\\" + folder.Name, ecm.GetFullPathFromID(folder.ID));
        }

        [Fact]
        public void CloneDialogCopiesTheFolderUnderTheNewName()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo[] tree = TestServer.AddTree(ecm);
            FolderInfo drawer = tree[2];
            FolderInfo folder = tree[3];
            string copyName = TestServer.NewName("Copy");

            string newName = "";
            ECMObjectID copy = null;
            // The answer is the new name, returned by ref along with the ID of the copy.
            TestServer.Dialog(() => copy = ecm.CloneDialog(folder.ID, ref newName), copyName);

            Assert.Equal(copyName, newName);
            Assert.NotEqual(folder.ID.StringValue, copy.StringValue);
            // The copy is placed beside the original, under the same drawer.
            Assert.Equal(ecm.GetFullPathFromID(drawer.ID) + "\\" + copyName, ecm.GetFullPathFromID(copy));
        }

        [Fact]
        public void PropertiesDialogsShowTheObjects()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("props"), drawer.ID);

            string fileShown = TestServer.Dialog(() => ecm.FilePropertiesDialog(file.ID));
            Assert.Contains(file.OriginalName, fileShown);
            Assert.Contains(ecm.GetFullPathFromID(drawer.ID), fileShown);

            string folderShown = TestServer.Dialog(() => ecm.FolderPropertiesDialog(drawer.ID));
            Assert.Contains(ecm.GetFullPathFromID(drawer.ID), folderShown);
            // The exact spacing is checked; the drawer's sub-folder "Fld" does not count, so only
            // the file added above is reported.
            Assert.Contains("Files:     1", folderShown);
        }

        [Fact]
        public void ESigDialogReturnsTheSigner()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "to sign");
            string user = null, location = null, reason = null;

            // Answers are the user name, password, location and reason.
            string shown = TestServer.Dialog(() => ecm.ShowESigDialog(file.ID, out user, out location, out reason),
                "admin", "admin", "Lab 3", "Approved");

            Assert.Contains(file.OriginalName, shown);
            // The returned user is the connection's UserID, not the typed text.
            Assert.Equal(ecm.ECMConnection.UserID, user);
            Assert.Equal("Lab 3", location);
            Assert.Equal("Approved", reason);

            // The next upload with a new signature records the dialog's.
            ecm.UploadFileFromTemp(TestServer.NewLocalFile("signed"), file.OriginalName, "C:\\data", "labuser", file.FolderID, "upload", true);
            ElectronicSignature signature = TestServer.FileDetails(ecm, file.ID).GetElectronicSignatures()[0];
            Assert.Equal("Lab 3", signature.Location);
            Assert.Equal("Approved", signature.Reason);
        }

        [Fact]
        public void SelectFilesDialogReturnsTheChosenFiles()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo folder = TestServer.AddTree(ecm)[3];
            FileInfo one = ecm.AddFile(TestServer.NewLocalFile("one"), folder.ID);
            FileInfo two = ecm.AddFile(TestServer.NewLocalFile("two"), folder.ID);

            FileInfos chosen = null;
            // IDs are answered on one line, separated by a space.
            TestServer.Dialog(() => chosen = ecm.SelectFilesDialog(enumSelectFilesDialogType.Open, folder.ID, "", true, false, false),
                two.ID.StringValue + " " + one.ID.StringValue);

            Assert.Equal(2, chosen.Count);
            // The result follows the order of the answer, not the order of the folder.
            Assert.Equal(two.ID.StringValue, chosen[0].ID.StringValue);
            Assert.Equal(one.OriginalName, chosen[1].OriginalName);

            // With a file-type filter, a .txt file is neither listed nor accepted.
            FileInfo csv = ecm.AddFile(TestServer.NewLocalFile("a,b", TestServer.NewName("data") + ".csv"), folder.ID);
            // Assert.Throws runs inside the dialog, so the listing is still captured when the .txt
            // choice is refused.
            string shown = TestServer.Dialog(() => Assert.Throws<ECMException>(() =>
                ecm.SelectFilesDialog(enumSelectFilesDialogType.Open, folder.ID, "CSV (*.csv)", true, false, false)), one.ID.StringValue);
            Assert.Contains(csv.OriginalName, shown);
            Assert.DoesNotContain(one.OriginalName, shown);
        }

        [Fact]
        public void CancelledDialogsChangeNothing()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo[] tree = TestServer.AddTree(ecm);
            FolderInfo drawer = tree[2];
            FolderInfo folder = tree[3];
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("kept"), drawer.ID);
            string path = ecm.GetFullPathFromID(folder.ID);
            string local = TestServer.NewLocalFile("not added");

            // Starting non-null makes the Assert.Null below prove that a cancel returns null.
            FileInfos added = new FileInfos(ecm);
            TestServer.Dialog(() => added = ecm.AddFilesDialog(drawer.ID), "");
            Assert.Null(added);
            TestServer.Dialog(() => added = ecm.AddFilesDialogNoPicker(new string[] { local }, drawer.ID), "");
            Assert.Null(added);
            // The file added at setup is still the drawer's only file.
            Assert.Equal(1, drawer.GetFileInfos().Count);

            string work = TestServer.NewLocalFolder();
            // "n" declines the checkout, so nothing is written and nothing stays checked out.
            TestServer.Dialog(() => ecm.CheckoutFileDialog(file.ID, work), "n");
            Assert.Empty(Directory.GetFiles(work));
            Assert.Equal(enumUndoCheckoutStatus.NotCheckedOut, ecm.UndoCheckoutFile(file.ID));

            string target = work;
            // Cancelling resets target to "" even though it came in non-empty.
            TestServer.Dialog(() => ecm.RetrieveFileDialog(file.ID, ref target), "");
            Assert.Equal("", target);
            Assert.Empty(Directory.GetFiles(work));

            ECMObjectID moveTo = new ECMObjectID("");
            TestServer.Dialog(() => ecm.MoveFileDialog(file.ID, ref moveTo), "");
            Assert.Equal(drawer.ID.StringValue, TestServer.FileDetails(ecm, file.ID).FolderID.StringValue);
            // moveTo is reused; after the cancelled file move it is passed again for the folder.
            TestServer.Dialog(() => ecm.MoveFolderDialog(folder.ID, ref moveTo), "");
            Assert.Equal(path, ecm.GetFullPathFromID(folder.ID));

            string newName = "";
            ECMObjectID copy = new ECMObjectID("");
            // Cancelling the clone returns null, and the drawer still holds only its one folder.
            TestServer.Dialog(() => copy = ecm.CloneDialog(folder.ID, ref newName), "");
            Assert.Null(copy);
            Assert.Equal(1, drawer.GetFolderInfos().Count);
        }

        [Fact]
        public void RetrievalNeedsAnExistingFolder()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "stored");
            string missing = Path.Combine(TestServer.NewLocalFolder(), "missing");

            // The target folder does not exist, so the call fails with InvalidLocalFolder.
            ECMException e = Assert.Throws<ECMException>(() => ecm.RetrieveFiles(new ECMObjectID[] { file.ID }, missing, false, true));
            Assert.Equal((int)ECMErrorCode.InvalidLocalFolder, e.ECMCode);
            // The failing call must not create the missing folder.
            Assert.False(Directory.Exists(missing));
        }
    }
}
