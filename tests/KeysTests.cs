/*
 * Exercises user-defined keys and their neighbouring records. System UDKs are created with
 * TestServer.NewSystemUDK, then attached to files through UserDefinedKeys or to folders through
 * AddAttributeToFolder and UserDefinedKeyDefaults. Each change is saved and then checked by
 * loading a fresh collection. Search, the activity log and the file activity log are paged with
 * ChunkSize and NextChunkIndex, the index reading 0 once the last chunk is in. The remaining tests
 * read the signature of an upload, walk the meta data tree from base to attribute, and check the
 * errors raised for unknown keys, files and folders.
 */
using System.Xml;
using Xunit;

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// User-defined keys, system UDKs, search, activity log, electronic signatures and meta data,
    /// through ECM down to the server stand-in and back.
    /// </summary>
    public class KeysTests
    {
        [Fact]
        public void SystemUDKsAreAddedUpdatedListedAndDeleted()
        {
            ECM ecm = TestServer.Connect();
            SystemUDK udk = TestServer.NewSystemUDK(ecm, enumSystemUDKDataType.Number);
            // A nonzero AttributeID shows the server assigned one on creation.
            Assert.NotEqual(0, udk.AttributeID);

            udk.AttributeName = TestServer.NewName("Renamed");
            udk.KeyFormat = "0.00";
            udk.Required = true;
            // The name has changed, so the update is read back from a newly loaded list by the
            // unchanged AttributeID.
            ecm.UpdateSystemUDK(udk);
            SystemUDKs all = new SystemUDKs(ecm);
            all.LoadFromECM();
            SystemUDK listed = all.FindByID(udk.AttributeID);
            Assert.Equal(udk.AttributeName, listed.AttributeName);
            Assert.Equal(enumSystemUDKDataType.Number, listed.DataType);
            Assert.Equal("0.00", listed.KeyFormat);
            Assert.True(listed.Required);
            Assert.True(listed.IsActive);

            // After deletion a fresh list lacks the ID, and FindByID returns null rather than
            // throwing.
            ecm.DeleteSystemUDK(udk, "no longer used");
            all = new SystemUDKs(ecm);
            all.LoadFromECM();
            Assert.Null(all.FindByID(udk.AttributeID));
        }

        [Fact]
        public void FileUDKsAreSetAndReadBack()
        {
            ECM ecm = TestServer.Connect();
            SystemUDK sample = TestServer.NewSystemUDK(ecm, enumSystemUDKDataType.String);
            SystemUDK volume = TestServer.NewSystemUDK(ecm, enumSystemUDKDataType.Number);
            FileInfo file = TestServer.AddFile(ecm, "udk");

            // A new file starts with no keys; keys added to the loaded collection are stored only
            // when SaveToECM is called for the file.
            UserDefinedKeys keys = file.GetUserDefinedKeys();
            Assert.Equal(0, keys.Count);
            keys.Add(new UserDefinedKey(ecm) { Key = volume.AttributeName, Value = "2.5", DataType = enumUserDefinedKeyDataType.Number });
            keys.Add(new UserDefinedKey(ecm) { Key = sample.AttributeName, Value = "S-17", DataType = enumUserDefinedKeyDataType.String });
            keys.SaveToECM(file.ID);

            UserDefinedKeys read = new UserDefinedKeys(ecm);
            read.LoadFromECM(file.ID);
            Assert.Equal(2, read.Count);
            // The order of loaded keys is not relied on, so the string key is picked out by name
            // first.
            UserDefinedKey first = read[0].Key == sample.AttributeName ? read[0] : read[1];
            Assert.Equal("S-17", first.Value);
            Assert.Equal(enumUserDefinedKeyDataType.String, first.DataType);
        }

        [Fact]
        public void FolderUDKDefaultsFollowAttributesAndSaves()
        {
            ECM ecm = TestServer.Connect();
            SystemUDK udk = TestServer.NewSystemUDK(ecm, enumSystemUDKDataType.Datetime);
            FolderInfo folder = TestServer.AddTree(ecm)[3];

            // Attaching the attribute is what makes a default appear for the folder, typed
            // Datetime after the UDK.
            ecm.AddAttributeToFolder(folder.ID, udk.AttributeID);
            UserDefinedKeyDefaults defaults = new UserDefinedKeyDefaults(ecm);
            defaults.LoadFromECM(folder.ID);
            Assert.Equal(1, defaults.Count);
            Assert.Equal(udk.AttributeName, defaults[0].Key);
            Assert.Equal(enumUserDefinedKeyDataType.Datetime, defaults[0].DataType);

            defaults[0].Value = "2024-01-31";
            // Defaults are saved through the folder object and then read back into a new
            // collection.
            folder.SaveUserDefinedKeyDefaultsToECM(defaults);
            UserDefinedKeyDefaults read = new UserDefinedKeyDefaults(ecm);
            read.LoadFromECM(folder.ID);
            Assert.Equal("2024-01-31", read[0].Value);

            // Removing the attribute from the folder removes its default as well.
            ecm.RemoveAttributeFromFolder(folder.ID, udk.AttributeID);
            read = new UserDefinedKeyDefaults(ecm);
            read.LoadFromECM(folder.ID);
            Assert.Equal(0, read.Count);
        }

        [Fact]
        public void SearchFindsFilesByNameInChunks()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo folder = TestServer.AddTree(ecm)[3];
            string tag = TestServer.NewName("Report");
            // The second argument sets the local file name, so two files carry the tag and the
            // third does not.
            ecm.AddFile(TestServer.NewLocalFile("B", tag + "-B.txt"), folder.ID);
            ecm.AddFile(TestServer.NewLocalFile("A", tag + "-A.txt"), folder.ID);
            ecm.AddFile(TestServer.NewLocalFile("other"), folder.ID);

            // QuickSearch with a wildcard, one row per chunk and GetCount true. RowCount reports
            // both matches while FileResults holds only the first, A before B by name.
            FileFinder finder = new FileFinder(ecm);
            finder.SrchType = enumSearchType.QuickSearch;
            finder.SearchExpression = tag + "-*";
            finder.ChunkSize = 1;
            finder.GetCount = true;
            finder.DoSearch();
            Assert.Equal(2, finder.RowCount);
            Assert.Equal(1, finder.FileResults.Count);
            Assert.Equal(tag + "-A.txt", finder.FileResults[0].OriginalName);
            Assert.Equal(folder.ID.StringValue, finder.FileResults[0].FolderID.StringValue);
            Assert.Equal(enumAsyncSearchStatusCode.Complete, finder.SearchStatus.StatusCode);

            // The next chunk comes from the results kept under the search's GUID.
            finder.SrchType = enumSearchType.GetResults;
            // GetResults continues the finder's stored search; StartIndex 2 brings the second
            // match, B.
            finder.StartIndex = 2;
            finder.DoSearch();
            Assert.Equal(1, finder.FileResults.Count);
            Assert.Equal(tag + "-B.txt", finder.FileResults[0].OriginalName);
        }

        [Fact]
        public void ActivityLogEntriesAreAddedAndSearchedInChunks()
        {
            ECM ecm = TestServer.Connect();
            string tag = TestServer.NewName("Calibrated");
            ActivityLog log = new ActivityLog(ecm, enumActivityLogType.AuditTrail);
            // All three entries share the tag, so the wildcard description search below finds
            // exactly them.
            for (int i = 1; i <= 3; i++)
            {
                log.AddEntry(tag + " " + i, "routine", enumLogActivityType.Instrument, "PC-7", "Tests", "OBJ-" + tag, enumLogObjectType.None);
            }

            log.ChunkSize = 2;
            // The same call is repeated to page through the results. The log keeps NextChunkIndex
            // between calls: 3 after the first two of three entries, and 0 after the last one.
            ActivityLogEntries first = log.Search("", "", "", "", tag + "*", "", false, false, false, false, true);
            Assert.Equal(2, first.Count);
            Assert.Equal(3, log.NextChunkIndex);
            Assert.Equal(tag + " 1", first[0].Description);
            // User is the connected account, not a value passed to AddEntry.
            Assert.Equal("admin", first[0].User);
            Assert.Equal("PC-7", first[0].ComputerName);
            Assert.Equal(enumLogActivityType.Instrument, first[0].LogActivityType);

            ActivityLogEntries second = log.Search("", "", "", "", tag + "*", "", false, false, false, false, true);
            Assert.Equal(1, second.Count);
            Assert.Equal(tag + " 3", second[0].Description);
            Assert.Equal(0, log.NextChunkIndex);

            // The system log holds none of them.
            ActivityLog systemLog = new ActivityLog(ecm, enumActivityLogType.SystemLog);
            systemLog.ChunkSize = 0;
            // The system log is searched by the object ID under which the audit entries were
            // written, and yields none.
            Assert.Equal(0, systemLog.Search("OBJ-" + tag, "", "", "", "", "", false, false, false, false, false).Count);
        }

        [Fact]
        public void FileActivityLogIsLoadedWholeAndInChunks()
        {
            ECM ecm = TestServer.Connect();
            // The ID is a fresh name, not a stored file; the entries only refer to it as their
            // object.
            ECMObjectID fileID = new ECMObjectID(TestServer.NewName("FILE"));
            ActivityLog log = new ActivityLog(ecm, enumActivityLogType.AuditTrail);
            log.AddEntry("viewed", "", enumLogActivityType.File, "PC-1", "Tests", fileID.StringValue, enumLogObjectType.File);
            log.AddEntry("printed", "", enumLogActivityType.File, "PC-1", "Tests", fileID.StringValue, enumLogObjectType.File);

            FileActivityLogEntries entries = new FileActivityLogEntries(ecm);
            entries.LoadFromECM(fileID);
            Assert.Equal(2, entries.Count);
            Assert.Equal(enumLogObjectType.File, entries[0].LogObjectType);

            entries.ChunkSize = 1;
            // After the whole load the index is reset to -1 with chunk size 1. The next two loads
            // then give viewed and printed one at a time, each replacing the contents, and leave
            // the index at 0.
            entries.NextChunkIndex = -1;
            entries.LoadNextChunk();
            Assert.Equal("viewed", entries[0].Description);
            entries.LoadNextChunk();
            Assert.Equal("printed", entries[0].Description);
            Assert.Equal(0, entries.NextChunkIndex);
        }

        [Fact]
        public void SignatureOfAnUploadIsListed()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo folder = TestServer.AddTree(ecm)[3];
            string local = TestServer.NewLocalFile("signed");
            // The temp file's own folder is passed as the source directory. The true flag with
            // reason approved produces the single signature listed below, which must have a date
            // set.
            ecm.UploadFileFromTemp(local, "signed.txt", System.IO.Path.GetDirectoryName(local), "tester", folder.ID, "approved", true);

            FileFinder finder = new FileFinder(ecm);
            finder.SrchType = enumSearchType.GetFolderFiles;
            finder.FolderID = folder.ID;
            finder.DoSearch();
            Assert.Equal(1, finder.FileResults.Count);
            ElectronicSignatures signatures = finder.FileResults[0].GetElectronicSignatures();
            Assert.Equal(1, signatures.Count);
            Assert.Equal("approved", signatures[0].Reason);
            Assert.False(string.IsNullOrEmpty(signatures[0].SignatureDate));
        }

        [Fact]
        public void MetaDataTreeAndAttributesXML()
        {
            ECM ecm = TestServer.Connect();
            // The tree descends base, category, attribute; a base named Sample is expected with
            // one category holding one attribute.
            MetaBases bases = new MetaBases(ecm);
            bases.LoadFromECM();
            MetaBase sample = null;
            foreach (MetaBase b in bases)
            {
                if (b.Name == "Sample") sample = b;
            }
            Assert.NotNull(sample);
            Assert.Equal("Sample data", sample.TypeName);
            MetaCategories categories = sample.GetMetaCategories();
            Assert.Equal(1, categories.Count);
            MetaAttributes attributes = categories[0].GetMetaAttributes();
            Assert.Equal(1, attributes.Count);
            Assert.Equal("Sample ID", attributes[0].Name);
            MetaAttribute attributeCopy = new MetaAttribute();
            // An attribute written with SaveToXML loads into a new MetaAttribute with the same
            // name.
            attributeCopy.LoadFromXML(attributes[0].SaveToXML());
            Assert.Equal("Sample ID", attributeCopy.Name);

            XmlDocument xml = new XmlDocument();
            // With true each attribute carries its category and synonyms; with false no Synonyms
            // node appears anywhere.
            xml.LoadXml(ecm.GetAllMetaAttributesAsXML(true));
            XmlNode sampleID = xml.SelectSingleNode("//MetaAttribute[Name='Sample ID']");
            Assert.Equal("Sample information", sampleID.SelectSingleNode("Category").InnerText);
            Assert.Equal("Sample Name", sampleID.SelectSingleNode("Synonyms/Synonym").InnerText);
            xml.LoadXml(ecm.GetAllMetaAttributesAsXML(false));
            Assert.Null(xml.SelectSingleNode("//Synonyms"));
        }

        [Fact]
        public void UDKsNeedKnownKeysFilesAndFolders()
        {
            ECM ecm = TestServer.Connect();
            SystemUDK udk = TestServer.NewSystemUDK(ecm, enumSystemUDKDataType.String);
            FolderInfo folder = TestServer.AddTree(ecm)[3];
            FileInfo file = ecm.AddFile(TestServer.NewLocalFile("rules"), folder.ID);

            // An unknown key name is refused by the check before saving.
            UserDefinedKeys keys = new UserDefinedKeys(ecm);
            keys.Add(new UserDefinedKey(ecm) { Key = TestServer.NewName("NoSuchKey"), Value = "x", DataType = enumUserDefinedKeyDataType.String });
            ECMException e = Assert.Throws<ECMException>(() => keys.SaveToECM(file.ID));
            // The failure must carry the specific code for a missing system UDK, compared as an
            // int.
            Assert.Equal((int)ECMErrorCode.UDKCantFindNamedSUDK, e.ECMCode);

            // Loading keys for an unknown file, or defaults for an unknown folder, both end in an
            // ECM error.
            TestServer.AssertECMError(() => new UserDefinedKeys(ecm).LoadFromECM(new ECMObjectID(TestServer.NewName("NOFILE"))));
            TestServer.AssertECMError(() => new UserDefinedKeyDefaults(ecm).LoadFromECM(new ECMObjectID(TestServer.NewName("NOFOLDER"))));

            ecm.AddAttributeToFolder(folder.ID, udk.AttributeID);
            // Attaching the same attribute twice, or removing it twice, fails on the second call.
            TestServer.AssertECMError(() => ecm.AddAttributeToFolder(folder.ID, udk.AttributeID));
            ecm.RemoveAttributeFromFolder(folder.ID, udk.AttributeID);
            TestServer.AssertECMError(() => ecm.RemoveAttributeFromFolder(folder.ID, udk.AttributeID));
        }
    }
}
