/*
 * Exercises ECM's file operations end to end. Each test connects with TestServer.Connect and
 * either builds its own tree with TestServer.AddTree, taking element 2 as the drawer, or adds a
 * single file with TestServer.AddFile. It writes local content with TestServer.NewLocalFile, calls
 * ECM, then reads state back through FolderInfo.GetFileInfos, TestServer.FileDetails or ECM's
 * query methods. Revision tests depend on the order check-out, local edit, check-in: the check-in
 * uploads whatever was edited in the work folder that the check-out filled.
 */
using System.IO;
using Xunit;

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// The file jobs through ECM, the connector and the server stand-in: adding, check-out and
    /// check-in, undo, delete, move, details and revisions, flags, expiry, the download queue and
    /// cache, secure links and the metadata export.
    /// </summary>
    public class FileTests
    {
        [Fact]
        public void AddFileStoresContentAndListsItInItsDrawer()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            string local = TestServer.NewLocalFile("first content");

            // The returned FileInfo is compared with the local file's name and byte length, and
            // with the drawer it was added to.
            FileInfo file = ecm.AddFile(local, drawer.ID);

            Assert.Equal(Path.GetFileName(local), file.OriginalName);
            Assert.Equal(new System.IO.FileInfo(local).Length, file.FileSize);
            Assert.Equal(drawer.ID.StringValue, file.FolderID.StringValue);
            Assert.True(file.LatestRevision);
            // A freshly added file starts at revision 0 and counts as latest; one check-in later
            // it reports revision 1.
            Assert.Equal(0, file.RevisionNumber);
            // Only requires that a checksum was filled in as nonzero, since its value depends on
            // the content.
            Assert.NotEqual(0, file.CheckSum);
            // The drawer is new to this test, so its listing must hold exactly the one file just
            // added.
            FileInfos files = drawer.GetFileInfos();
            Assert.Equal(1, files.Count);
            Assert.Equal(file.ID.StringValue, files[0].ID.StringValue);
        }

        [Fact]
        public void FilesComeInChunksByName()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            string dir = TestServer.NewLocalFolder();
            // Files are added in the order b, a, c, so the chunk order checked below can only come
            // from sorting by name, not from insertion order.
            foreach (string name in new string[] { "b.txt", "a.txt", "c.txt" })
            {
                File.WriteAllText(Path.Combine(dir, name), name);
                ecm.AddFile(Path.Combine(dir, name), drawer.ID);
            }

            // A FileInfos built directly must be given its folder and chunk size before the first
            // LoadNextChunk.
            FileInfos files = new FileInfos(ecm);
            files.FolderID = drawer.ID;
            files.ChunkSize = 2;
            // With three files and ChunkSize 2 the first load yields a.txt and b.txt; the second
            // replaces the contents with c.txt alone, so Count is 1 rather than 3.
            files.LoadNextChunk();
            Assert.Equal(new string[] { "a.txt", "b.txt" }, new string[] { files[0].OriginalName, files[1].OriginalName });
            files.LoadNextChunk();
            Assert.Equal(1, files.Count);
            Assert.Equal("c.txt", files[0].OriginalName);
        }

        [Fact]
        public void CheckoutThenCheckinStoresANewRevision()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            string local = TestServer.NewLocalFile("revision zero");
            FileInfo file = ecm.AddFile(local, drawer.ID);
            string work = TestServer.NewLocalFolder();

            // With the last argument false the checkout writes the content into work under
            // OriginalName; UndoCheckoutReleasesTheFile passes true and finds no copy there.
            ecm.CheckoutFile(file.ID, work, false, true, false);
            string copy = Path.Combine(work, file.OriginalName);
            Assert.Equal("revision zero", File.ReadAllText(copy));
            File.WriteAllText(copy, "revision one, longer");
            // The edited copy in work is what gets uploaded; with revisions allowed this stores
            // revision 1.
            ecm.CheckinFile(file.ID, "edited", false, "");

            // The ID returned by AddFile now reports revision 1 with the new length and the
            // check-in reason.
            FileInfo after = TestServer.FileDetails(ecm, file.ID);
            Assert.Equal(1, after.RevisionNumber);
            Assert.Equal("revision one, longer".Length, after.FileSize);
            Assert.Equal("edited", after.UploadReason);
            // Versions 0 and 1 are both counted, so one check-in gives 2.
            Assert.Equal(2, ecm.GetNumberOfFileRevisions(drawer.ID, file.OriginalName));
            // Path is the drawer's full path, a backslash and the file name. Version 1 resolves to
            // the original ID, so that ID follows the latest revision, while version 0 resolves to
            // a different ID holding the old content.
            string path = ecm.GetFullPathFromID(drawer.ID) + "\\" + file.OriginalName;
            Assert.Equal(file.ID.StringValue, ecm.GetFileIDFromPathAndVersion(path, 1).StringValue);
            FileInfo first = TestServer.FileDetails(ecm, ecm.GetFileIDFromPathAndVersion(path, 0));
            Assert.NotEqual(file.ID.StringValue, first.ID.StringValue);
            Assert.Equal(0, first.RevisionNumber);
            Assert.False(first.LatestRevision);
            Assert.Equal("revision zero".Length, first.FileSize);
            // The check-in ended the checkout, so undoing now reports NotCheckedOut rather than
            // Successful.
            Assert.Equal(enumUndoCheckoutStatus.NotCheckedOut, ecm.UndoCheckoutFile(file.ID));
        }

        [Fact]
        public void UndoCheckoutReleasesTheFile()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "undo");
            string work = TestServer.NewLocalFolder();

            // With the last argument true no local copy is written, as the next assert shows.
            ecm.CheckoutFile(file.ID, work, false, true, true);
            Assert.False(File.Exists(Path.Combine(work, file.OriginalName)));
            // A first undo succeeds and a second reports NotCheckedOut, so the status tells
            // whether anything was released.
            Assert.Equal(enumUndoCheckoutStatus.Successful, ecm.UndoCheckoutFile(file.ID));
            Assert.Equal(enumUndoCheckoutStatus.NotCheckedOut, ecm.UndoCheckoutFile(file.ID));
            // After a fresh checkout, the batch undo returns one status for the single ID given.
            ecm.CheckoutFile(file.ID, work, false, true, false);
            Assert.Equal(new enumUndoCheckoutStatus[] { enumUndoCheckoutStatus.Successful },
                ecm.UndoCheckoutFiles(new ECMObjectID[] { file.ID }));
        }

        [Fact]
        public void DeleteFilesRemovesThem()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            FileInfo one = ecm.AddFile(TestServer.NewLocalFile("one"), drawer.ID);
            FileInfo two = ecm.AddFile(TestServer.NewLocalFile("two"), drawer.ID);
            FileInfo three = ecm.AddFile(TestServer.NewLocalFile("three"), drawer.ID);

            ecm.DeleteFile(one.ID, "not needed");
            ecm.DeleteFiles(new ECMObjectID[] { two.ID, three.ID }, "not needed");

            // Deleted files can no longer be looked up and FileDetails throws; file two is covered
            // by the empty drawer listing below.
            Assert.Throws<ECMException>(() => TestServer.FileDetails(ecm, one.ID));
            Assert.Throws<ECMException>(() => TestServer.FileDetails(ecm, three.ID));
            Assert.Equal(0, drawer.GetFileInfos().Count);
        }

        [Fact]
        public void MoveFileChangesItsFolder()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            FolderInfo target = ecm.AddFolder(drawer.ID, TestServer.NewName("Target"));
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("moving"), drawer.ID);

            ecm.MoveFile(file.ID, target.ID, true, "reorganised");

            // The file's own record, the target's listing and the emptied drawer must all agree on
            // the new folder.
            Assert.Equal(target.ID.StringValue, TestServer.FileDetails(ecm, file.ID).FolderID.StringValue);
            Assert.Equal(1, target.GetFileInfos().Count);
            Assert.Equal(0, drawer.GetFileInfos().Count);
        }

        [Fact]
        public void FlagsAndExpiryDateAreKept()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("flags"), drawer.ID);

            // Read-only and the revisions flag are set separately and read back through
            // FileDetails. IsFileReadOnly reaches the same flag by folder and file name rather
            // than by ID.
            ecm.SetFileReadOnly(file.ID, true);
            ecm.AllowFileRevisions(file.ID, false);
            FileInfo after = TestServer.FileDetails(ecm, file.ID);
            Assert.True(after.ReadOnly);
            Assert.False(after.CanHaveRevisions);
            Assert.True(ecm.IsFileReadOnly(drawer.ID, file.OriginalName));

            // The expiry is a timestamp string returned exactly as stored; setting an empty string
            // through the batch call clears it, so the getter then returns an empty string.
            ecm.SetExpiryDateForFile(file.ID, "2031-05-17T08:30:00");
            Assert.Equal("2031-05-17T08:30:00", ecm.GetExpiryDateForFile(file.ID));
            ecm.SetExpiryDateForFiles(new ECMObjectID[] { file.ID }, "");
            Assert.Equal("", ecm.GetExpiryDateForFile(file.ID));
        }

        [Fact]
        public void CheckinWithoutRevisionsReplacesTheContent()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("old"), drawer.ID);
            // Revisions are switched off before checkout, so the check-in below overwrites
            // revision 0 in place instead of adding revision 1.
            ecm.AllowFileRevisions(file.ID, false);
            string work = TestServer.NewLocalFolder();

            ecm.CheckoutFile(file.ID, work, false, true, false);
            File.WriteAllText(Path.Combine(work, file.OriginalName), "replaced");
            // After this check-in the working copy is gone from work, as the last assert checks.
            ecm.CheckinFile(file.ID, "", true, "");

            FileInfo after = TestServer.FileDetails(ecm, file.ID);
            Assert.Equal(0, after.RevisionNumber);
            Assert.Equal("replaced".Length, after.FileSize);
            Assert.False(File.Exists(Path.Combine(work, file.OriginalName)));
        }

        [Fact]
        public void QueuedFilesReachTheGroupCache()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("queued"), drawer.ID);
            // This second file is in the drawer listing that is queued as a batch further down.
            ecm.AddFile(TestServer.NewLocalFile("queued too"), drawer.ID);

            string group;
            // Queuing returns a group name that the status calls take. The asserts expect the
            // group to be processed and the file cached as soon as these calls return, without any
            // waiting.
            ecm.AddFileToFileDownloadQueue(file.ID, out group);
            bool processed;
            ecm.AreFilesProcessed(group, out processed);
            Assert.True(processed);
            bool ready;
            ecm.IsFileReadyForView(group, out ready);
            Assert.True(ready);
            bool inCache;
            string fileError;
            ecm.IsFileInCacheForGroup(file.ID, group, out inCache, out fileError);
            Assert.True(inCache);
            Assert.Equal("", fileError);

            // A new revision makes the cached copy stale; updating the cache drops it.
            string work = TestServer.NewLocalFolder();
            ecm.CheckoutFile(file.ID, work, false, true, false);
            File.WriteAllText(Path.Combine(work, file.OriginalName), "queued, changed");
            ecm.CheckinFile(file.ID, "", false, "");
            // After the new revision the cached copy no longer counts; this lookup passes an empty
            // group instead of the one from the queue.
            ecm.IsFileInCacheForGroup(file.ID, "", out inCache, out fileError);
            Assert.False(inCache);
            // Updating the cache alone does not bring the file back; it reports false until the
            // file is queued again.
            ecm.UpdateFileInCache(file.ID, out inCache);
            Assert.False(inCache);

            string group2;
            // Queuing the whole drawer listing yields a group different from the first. Once it is
            // processed, the updated file counts as cached again.
            ecm.AddFilesToFileDownloadQueue(drawer.GetFileInfos(), out group2);
            Assert.NotEqual(group, group2);
            ecm.AreFilesProcessed(group2, out processed);
            Assert.True(processed);
            ecm.UpdateFileInCache(file.ID, out inCache);
            Assert.True(inCache);
        }

        [Fact]
        public void SecureDownloadGivesAFreshLinkEachTime()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "secure");

            string url1;
            string url2;
            // Two calls for the same file must give different URLs.
            ecm.GetSecureFileDownload(file.ID, out url1);
            ecm.GetSecureFileDownload(file.ID, out url2);

            // TrimEnd plus one slash builds the expected prefix whether or not ServerURL ends in a
            // slash.
            Assert.StartsWith(ecm.ECMConnection.ServerURL.TrimEnd('/') + "/", url1);
            Assert.NotEqual(url1, url2);
        }

        [Fact]
        public void MetadataExportCarriesTheFileRecord()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "metadata");

            // The string export and the file export must produce identical text.
            string xml = ecm.ExportFileMetadataToXMLString(file.ID);
            string target = Path.Combine(TestServer.NewLocalFolder(), "meta.xml");
            ecm.ExportFileMetadataToXMLFile(file.ID, target);
            Assert.Equal(xml, File.ReadAllText(target));

            // The file carries a single key set; the loop keeps the NAME key, which must hold the
            // original file name as a String.
            FileKeySets sets = file.GetFileKeySets();
            Assert.Equal(1, sets.Count);
            FileKey name = null;
            foreach (FileKey key in sets[0])
            {
                if (key.Name == "NAME")
                {
                    name = key;
                }
            }
            Assert.Equal(file.OriginalName, name.Value);
            Assert.Equal(enumFileKeyDataType.String, name.DataType);
        }

        [Fact]
        public void UploadFromTempAddsRevisionsAndSignatures()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo drawer = TestServer.AddTree(ecm)[2];
            string temp = TestServer.NewLocalFile("uploaded");
            string finalName = TestServer.NewName("final") + ".txt";

            bool isNew;
            // Before the upload the final name is unknown in the drawer, so isNew is true and no
            // checksum can match.
            Assert.False(ecm.DoesFileCheckSumMatch(temp, finalName, drawer.ID, out isNew));
            Assert.True(isNew);
            // Arguments are the temp file, the final name, a source directory, an OS user, the
            // drawer, a reason and a flag. This upload passes true, the later one false.
            ecm.UploadFileFromTemp(temp, finalName, "C:\\data", "labuser", drawer.ID, "signed", true);
            // The same temp content now matches the stored file, and isNew turns false.
            Assert.True(ecm.DoesFileCheckSumMatch(temp, finalName, drawer.ID, out isNew));
            Assert.False(isNew);

            File.WriteAllText(temp, "uploaded again");
            // Uploading changed content under the same final name adds revision 1 of one file
            // rather than a second file. NumSignatures stays 1, matching the one upload flagged
            // true.
            ecm.UploadFileFromTemp(temp, finalName, "C:\\data", "labuser", drawer.ID, "second", false);
            FileInfos files = drawer.GetFileInfos();
            Assert.Equal(1, files.Count);
            Assert.Equal(finalName, files[0].OriginalName);
            Assert.Equal(1, files[0].RevisionNumber);
            Assert.Equal(1, files[0].NumSignatures);
            Assert.Equal("labuser", files[0].OSOwnerAtUpload);
        }

        [Fact]
        public void ChangedLocalFileDoesNotMatchTheChecksum()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "rules");

            bool isNew;
            // Different content against a name that already exists gives no match, and isNew stays
            // false because the name is taken.
            Assert.False(ecm.DoesFileCheckSumMatch(TestServer.NewLocalFile("other"), file.OriginalName, file.FolderID, out isNew));
            Assert.False(isNew);
        }
    }
}
