/*
 * Covers browsing and changing the hierarchy of location, cabinet, drawer and folder. Each test
 * builds a tree with TestServer.AddTree: element 0 is the location, element 2 its drawer Drw and
 * element 3 the folder Fld, with path \location\Cab\Drw\Fld. The tree is then read back by listing
 * children, by ID through the Details helper, or by path. Chunked browsing is driven either by ECM
 * defaults or by a FolderInfos given a size and order. NextChunkIndex names the next item to fetch
 * and is 0 once nothing is left.
 */
using System;
using System.Linq;
using Xunit;

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// The hierarchy of locations, cabinets, drawers and folders: browsing, paths and IDs, and
    /// folder changes, through ECM down to the server stand-in.
    /// </summary>
    public class HierarchyTests
    {
        // A folder object filled by GetDetails.
        private static FolderInfo Details(ECM ecm, ECMObjectID id)
        {
            // Only the ID string is copied into a blank FolderInfo; GetDetails fills in Name,
            // ParentID and Path from the server.
            FolderInfo info = new FolderInfo(ecm);
            info.ID.StringValue = id.StringValue;
            info.GetDetails();
            return info;
        }

        private static string[] Names(FolderInfos infos)
        {
            // Names come back in the collection's own order, which the asserts compare exactly.
            return infos.Cast<FolderInfo>().Select(f => f.Name).ToArray();
        }

        [Fact]
        public void BrowseLevelsAndDetails()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo[] tree = TestServer.AddTree(ecm);
            string name = tree[0].Name;
            FolderInfo folder = tree[3];

            Assert.Equal(@"\" + name + @"\Cab\Drw\Fld", folder.Path);
            // Levels count from the location at 0, so Fld is level 3 and Drw level 2.
            Assert.Equal(3, folder.GetFolderLevel());

            ecm.ClearFolderInfos();
            // Single requires exactly one location with this test's name and exactly one child at
            // each level below it.
            FolderInfo location = ecm.GetFolderInfos().Cast<FolderInfo>().Single(f => f.Name == name);
            FolderInfo cabinet = location.GetFolderInfos().Cast<FolderInfo>().Single();
            FolderInfo drawer = cabinet.GetFolderInfos().Cast<FolderInfo>().Single();
            Assert.Equal(@"\" + name + @"\Cab\Drw", drawer.Path);
            Assert.Equal(new[] { "Fld" }, Names(drawer.GetFolderInfos()));

            FolderInfo details = Details(ecm, drawer.ID);
            Assert.Equal("Drw", details.Name);
            Assert.Equal(cabinet.ID.StringValue, details.ParentID.StringValue);
            Assert.Equal(2, details.GetFolderLevel());
        }

        [Fact]
        public void FolderListsItsSubFolders()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo folder = Details(ecm, TestServer.AddTree(ecm)[3].ID);
            ecm.AddFolder(folder.ID, "Sub");

            Assert.Equal(new[] { "Sub" }, Names(folder.GetFolderInfos()));
        }

        [Fact]
        public void BrowseInChunks()
        {
            ECM ecm = TestServer.Connect();
            // With chunking on by default and size 2, a drawer holding a, c and Fld returns a and
            // c first, which shows name order. NextChunkIndex 3 points at the third item and drops
            // to 0 after the last chunk.
            ecm.ChunkFoldersByDefault = true;
            ecm.ChunkSizeFoldersDefault = 2;
            FolderInfo drawer = Details(ecm, TestServer.AddTree(ecm)[2].ID);
            ecm.AddFolder(drawer.ID, "c");
            ecm.AddFolder(drawer.ID, "a");

            FolderInfos chunk = drawer.GetFolderInfos();
            Assert.Equal(new[] { "a", "c" }, Names(chunk));
            Assert.Equal(3, chunk.NextChunkIndex);
            chunk.LoadNextChunk();
            Assert.Equal(new[] { "Fld" }, Names(chunk));
            Assert.Equal(0, chunk.NextChunkIndex);

            // The top level, the last name first.
            string last = "~Lab-" + Guid.NewGuid();
            ecm.AddFolder(null, last);
            FolderInfos top = new FolderInfos(ecm);
            top.ChunkSize = 1;
            top.ChunkFetchOrder = enumChunkFetchOrder.Descending;
            top.LoadNextChunk();
            Assert.Equal(new[] { last }, Names(top));
            Assert.Equal(2, top.NextChunkIndex);
        }

        [Fact]
        public void PathsAndIDsRoundTrip()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo folder = TestServer.AddTree(ecm)[3];
            FolderInfo sub = ecm.AddFolder(folder.ID, "Sub");

            Assert.Equal(folder.Path + @"\Sub", ecm.GetFullPathFromID(sub.ID));
            Assert.Equal(sub.ID.StringValue, ecm.GetObjectIDFromPath(sub.Path).StringValue);
            // Cutting the folder's path at its last backslash gives the drawer's path, which must
            // resolve to the folder's ParentID.
            Assert.Equal(folder.ParentID.StringValue, ecm.GetObjectIDFromPath(folder.Path.Substring(0, folder.Path.LastIndexOf('\\'))).StringValue);
            Assert.True(ecm.DoesFolderExist(sub.ID));
        }

        [Fact]
        public void AddRenameMoveAndDeleteFolders()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo folder = TestServer.AddTree(ecm)[3];
            FolderInfo drawer = Details(ecm, folder.ParentID);
            FolderInfo other = ecm.AddFolder(drawer.ParentID, "Drw2");
            FolderInfo sub = ecm.AddFolder(folder.ID, "Sub");

            // The rename comes before the move, so Sub's new path carries both the new name and
            // the new parent.
            ecm.RenameFolder(folder.ID, "Renamed");
            ecm.MoveFolder(folder.ID, other.ID, "reorganised");
            Assert.Equal(other.Path + @"\Renamed\Sub", ecm.GetFullPathFromID(sub.ID));

            // Drw's only child has already moved out, so a Shallow delete is used; Deep then
            // removes Drw2 together with the folders now under it.
            ecm.DeleteFolder(drawer.ID, "empty now", enumDeleteFolderMode.Shallow);
            Assert.False(ecm.DoesFolderExist(drawer.ID));

            ecm.DeleteFolder(other.ID, "with its folders", enumDeleteFolderMode.Deep);
            Assert.False(ecm.DoesFolderExist(other.ID));
            Assert.False(ecm.DoesFolderExist(sub.ID));
        }

        [Fact]
        public void CloneAndFindByName()
        {
            ECM ecm = TestServer.Connect();
            FolderInfo folder = TestServer.AddTree(ecm)[3];
            FolderInfo sub = ecm.AddFolder(folder.ID, "Sub");
            string cloneName = "Clone-" + Guid.NewGuid();

            // Clone copies the folder and its Sub under the same parent. The copy's Sub gets a new
            // ID while the original Sub still resolves to its own.
            ECMObjectID cloneID = ecm.Clone(folder.ID, cloneName);
            FolderInfo clone = Details(ecm, cloneID);
            Assert.Equal(folder.ParentID.StringValue, clone.ParentID.StringValue);
            ECMObjectID cloneSubID = ecm.GetObjectIDFromPath(clone.Path + @"\Sub");
            Assert.NotEqual(sub.ID.StringValue, cloneSubID.StringValue);
            Assert.Equal(sub.ID.StringValue, ecm.GetObjectIDFromPath(sub.Path).StringValue);

            // At level 3 the upper-cased full name still finds the clone, so the match ignores
            // case. With the last argument true, a prefix plus % matches. At level 2 the name
            // finds nothing.
            Assert.Equal(new[] { cloneID.StringValue }, ecm.GetFoldersByName(3, cloneName.ToUpper(), false).Cast<FolderInfo>().Select(f => f.ID.StringValue));
            Assert.Equal(new[] { cloneName }, Names(ecm.GetFoldersByName(3, cloneName.Substring(0, 10) + "%", true)));
            Assert.Empty(ecm.GetFoldersByName(2, cloneName, false));
        }
    }
}
