/*
 * Checks, with xUnit facts, that configuration, hold, delete-lock and file-group calls made
 * through ECM come back as stored. Each test opens its own connection with TestServer.Connect.
 * Names come from TestServer.NewName and files from TestServer.AddFile, so what a test looks up or
 * lists is new to the shared store and not left over from another test. Most tests follow one
 * order: create, read back, change, then delete and check that the item is gone.
 */
using System.Linq;
using Xunit;

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// Configurations, litigation holds, delete locks and file associations, through ECM down to
    /// the server stand-in and back.
    /// </summary>
    public class ConfigTests
    {
        // The connector's token for the delete-lock calls, which a caller of those calls passes.
        private const string FileRestrictionsMagic = "D3D148E7-8BD4-445A-A56E-5DD27D73CACC";

        [Fact]
        public void UserConfiguration_AddGetDelete()
        {
            ECM ecm = TestServer.Connect();
            string name = TestServer.NewName("UC");

            ecm.AddUserConfiguration("", name, "<DP><P>Loc/Cab</P></DP>");
            UserConfiguration uc = ecm.GetUserConfiguration("", name);
            Assert.Equal(name, uc.Name);
            Assert.Equal("<DP><P>Loc/Cab</P></DP>", uc.Value);
            // CreateDate is only checked for being filled in, since its exact text depends on when
            // the server stored the entry.
            Assert.NotEqual("", uc.CreateDate);

            ecm.DeleteUserConfiguration("", name);
            // A deleted user configuration reads back with an empty Value rather than throwing,
            // and the test relies on that to see that the delete worked.
            Assert.Equal("", ecm.GetUserConfiguration("", name).Value);
        }

        [Fact]
        public void LocalConfiguration_AddGetUpdateListDelete()
        {
            ECM ecm = TestServer.Connect();
            string name = TestServer.NewName("LC");

            ecm.AddLocalConfiguration(name, "first", enumLocalConfigurationType.Text, false);
            // Passing false here still gives the plain text, because this value was added
            // unencrypted.
            LocalConfiguration lc = ecm.GetLocalConfiguration(name, false);
            Assert.Equal("first", lc.Value);
            Assert.Equal(enumLocalConfigurationType.Text, lc.SourceType);

            // Updated to an encrypted value: stored encrypted, read back plain only on request.
            ecm.UpdateLocalConfiguration(name, "secret", enumLocalConfigurationType.Datetime, true);
            lc = ecm.GetLocalConfiguration(name, true);
            Assert.Equal("secret", lc.Value);
            Assert.Equal(enumLocalConfigurationType.Datetime, lc.SourceType);
            // Reading with false returns the stored form, which must differ from the plain value;
            // this is the check that encryption took place.
            Assert.NotEqual("secret", ecm.GetLocalConfiguration(name, false).Value);

            // LoadFromECM with no argument fills the collection with the local configurations, and
            // Cast turns its items into LocalConfiguration so Contains can test their names.
            LocalConfigurations all = new LocalConfigurations(ecm);
            all.LoadFromECM();
            Assert.Contains(all.Cast<LocalConfiguration>(), c => c.Name == name);

            ecm.DeleteLocalConfiguration(name);
            // After deletion a lookup is expected to return an object whose Name is null, not to
            // throw.
            Assert.Null(ecm.GetLocalConfiguration(name, false).Name);
        }

        [Fact]
        public void GlobalConfiguration_AddGetUpdateListDelete()
        {
            ECM ecm = TestServer.Connect();
            string name = TestServer.NewName("GC");

            // The value is given as text even for the Number type; the type is stored beside it
            // and read back as SourceType.
            ecm.AddGlobalConfiguration(name, "42", enumGlobalConfigurationType.Number, false);
            GlobalConfiguration gc = ecm.GetGlobalConfiguration(name, false);
            Assert.Equal("42", gc.Value);
            Assert.Equal(enumGlobalConfigurationType.Number, gc.SourceType);

            // One update call changes the value and the type and turns encryption on together, as
            // in the local case.
            ecm.UpdateGlobalConfiguration(name, "pa55word", enumGlobalConfigurationType.String, true);
            gc = ecm.GetGlobalConfiguration(name, true);
            Assert.Equal("pa55word", gc.Value);
            Assert.Equal(enumGlobalConfigurationType.String, gc.SourceType);
            Assert.NotEqual("pa55word", ecm.GetGlobalConfiguration(name, false).Value);

            GlobalConfigurations all = new GlobalConfigurations(ecm);
            all.LoadFromECM();
            Assert.Contains(all.Cast<GlobalConfiguration>(), c => c.Name == name);

            ecm.DeleteGlobalConfiguration(name);
            Assert.Null(ecm.GetGlobalConfiguration(name, false).Name);
        }

        [Fact]
        public void GeneralConfiguration_GetUpdateReadBack()
        {
            ECM ecm = TestServer.Connect();
            GeneralConfiguration gc = ecm.GetGeneralConfiguration("", "");
            // Empty arguments are expected to return the settings of the connected domain, which
            // the DomainID check confirms.
            Assert.Equal(ecm.ECMConnection.DomainID, gc.DomainID);

            // A unique address, a longer timeout and a flipped flag make each compared field
            // differ from what was stored, so a read-back that ignored the update would fail.
            string email = TestServer.NewName("admin") + "@lab.example";
            gc.SysAdminEmail = email;
            gc.AutoLogoutMinutes = gc.AutoLogoutMinutes + 5;
            gc.RequireReason = !gc.RequireReason;
            ecm.UpdateGeneralConfiguration(gc);

            GeneralConfiguration back = ecm.GetGeneralConfiguration("", "");
            Assert.Equal(email, back.SysAdminEmail);
            Assert.Equal(gc.AutoLogoutMinutes, back.AutoLogoutMinutes);
            Assert.Equal(gc.RequireReason, back.RequireReason);
        }

        [Fact]
        public void LitigationHold_ApplyCheckRemoveDelete()
        {
            ECM ecm = TestServer.Connect();
            // A fresh file starts with no holds, which lets the per-file list below hold exactly
            // one entry.
            FileInfo file = TestServer.AddFile(ecm, "content");
            LitigationHold hold = new LitigationHold(ecm);
            hold.Name = TestServer.NewName("Hold");
            hold.Reason = "case 12";
            hold.Initiator = "legal";
            // AddLitigationHold must give the hold object a positive ID; the later apply, remove
            // and delete calls pass that same object.
            ecm.AddLitigationHold(hold);
            Assert.True(hold.ID > 0);

            ecm.ApplyLitigationHold(file.ID, hold);
            Assert.True(ecm.IsFileUnderHold(file.ID));
            LitigationHolds forFile = new LitigationHolds(ecm);
            // LoadFromECM with a file ID lists the holds on that file only.
            forFile.LoadFromECM(file.ID);
            LitigationHold loaded = Assert.Single(forFile.Cast<LitigationHold>());
            Assert.Equal(hold.Name, loaded.Name);
            Assert.Equal("legal", loaded.Initiator);

            // IsFileUnderHold turning false shows the removal ended the only hold on the file; the
            // hold itself is deleted afterwards and must be missing from the full list.
            ecm.RemoveLitigationHold(file.ID, hold);
            Assert.False(ecm.IsFileUnderHold(file.ID));
            ecm.DeleteLitigationHold(hold);
            LitigationHolds all = new LitigationHolds(ecm);
            all.LoadFromECM();
            Assert.DoesNotContain(all.Cast<LitigationHold>(), h => h.ID == hold.ID);
        }

        [Fact]
        public void DeleteLock_SetCheckRemove()
        {
            ECM ecm = TestServer.Connect();
            FileInfo file = TestServer.AddFile(ecm, "content");

            // Each delete-lock call carries the connector's token as its first argument.
            ecm.SetFileDeleteLock(FileRestrictionsMagic, file.ID);
            Assert.True(ecm.IsFileDeleteLocked(FileRestrictionsMagic, file.ID));
            ecm.RemoveFileDeleteLock(FileRestrictionsMagic, file.ID);
            Assert.False(ecm.IsFileDeleteLocked(FileRestrictionsMagic, file.ID));
        }

        [Fact]
        public void FileAssociation_AddListRemove()
        {
            ECM ecm = TestServer.Connect();
            FileInfo first = TestServer.AddFile(ecm, "content");
            FileInfo second = TestServer.AddFile(ecm, "content");
            FileInfos both = new FileInfos(ecm);
            both.Add(first);
            both.Add(second);

            FileGroupInfo group = new FileGroupInfo(ecm);
            // AddFiles must leave the group with an ID, which the later lookups compare against.
            group.AddFiles(both);
            Assert.False(group.ID.IsEmpty());

            // Groups are also reached from a member file; a fresh file belongs only to this one
            // group.
            FileGroupInfos groups = first.GetFileGroupInfos();
            FileGroupInfo listed = Assert.Single(groups.Cast<FileGroupInfo>());
            Assert.Equal(group.ID.StringValue, listed.ID.StringValue);
            Assert.Equal(2, listed.GetFileInfos().Count);
            // FilesInFileGroup searches by GroupID, so the finder must find the same two members
            // that GetFileInfos returns.
            FileFinder finder = new FileFinder(ecm) { SrchType = enumSearchType.FilesInFileGroup, GroupID = group.ID };
            finder.DoSearch();
            Assert.Equal(2, finder.FileResults.Count);

            FileInfos again = new FileInfos(ecm);
            again.Add(second);
            // Adding a file that is already a member fails with FileAlreadyinFileGroup instead of
            // being ignored.
            ECMException dup = Assert.Throws<ECMException>(() => group.AddFiles(again));
            Assert.Equal((int)ECMErrorCode.FileAlreadyinFileGroup, dup.ECMCode);

            bool removed;
            // Removing every member is expected to report removed as true and to leave the group
            // without an ID.
            group.RemoveFiles(both, out removed);
            Assert.True(removed);
            Assert.True(group.ID.IsEmpty());
        }

        [Fact]
        public void ConfigurationRules_DuplicateAndUnknown()
        {
            ECM ecm = TestServer.Connect();
            string name = TestServer.NewName("Dup");
            ecm.AddLocalConfiguration(name, "a", enumLocalConfigurationType.Text, false);

            // AssertECMError returns the thrown ECMException, and its message must name the
            // duplicate.
            ECMException dup = TestServer.AssertECMError(() => ecm.AddLocalConfiguration(name, "b", enumLocalConfigurationType.Text, false));
            Assert.Contains(name, dup.ECMMessage);
            // Updating or deleting an unknown name throws, unlike the Get calls above, which
            // return an empty result.
            Assert.Throws<ECMException>(() => ecm.UpdateGlobalConfiguration(TestServer.NewName("None"), "x", enumGlobalConfigurationType.String, false));
            Assert.Throws<ECMException>(() => ecm.DeleteUserConfiguration("", TestServer.NewName("None")));
        }
    }
}
