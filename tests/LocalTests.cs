/*
 * Checks the library jobs that run without a server connection. Error codes map to fixed numbers
 * and messages, info objects survive their own XML, object IDs compare without regard to case,
 * logging switched on in the registry writes errors to a file, and a bad interface map makes the
 * ECM constructor throw. Each test that writes under HKEY_LOCAL_MACHINE or to disk removes its
 * keys and files in a finally block or right after use, so later runs start from the same state.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// The jobs that need no server: error codes and texts, XML import and export, object IDs,
    /// logging, and the interface map read as ECM starts.
    /// </summary>
    public class LocalTests
    {
        [Fact]
        public void ErrorCodesCarryTheirMessages()
        {
            // Zero and empty starting values make the asserts prove that GetInfo wrote both ref
            // parameters.
            int code = 0;
            string message = "";
            ECMResource.GetInfo(ECMErrorCode.NotConnected, ref code, ref message);
            // The number is pinned here, so renumbering the NotConnected member makes this test
            // fail.
            Assert.Equal(-23, code);
            Assert.Equal("Not connected to the ECM server.", message);

            // A failure without code or message gets the unknown-error defaults.
            code = 0;
            message = "";
            // Starting from 0 and an empty string, SetErrorDefaults yields -1 and the UnknownError
            // resource text.
            ECMException.SetErrorDefaults(ref code, ref message);
            Assert.Equal(-1, code);
            Assert.Equal(ECMResource.GetString(ECMErrorCode.UnknownError), message);
            // Guards against the resource text itself being empty, which would let the previous
            // assert pass trivially.
            Assert.NotEqual("", message);
        }

        [Fact]
        public void InfoObjectsSurviveAnXMLRoundTrip()
        {
            // Each object is saved with SaveToXML and loaded into a fresh instance, so only what
            // the XML carries can reach the copy.
            Role role = new Role();
            role.Name = "Reviewer";
            role.Description = "Reviews records";
            Role roleCopy = new Role();
            roleCopy.LoadFromXML(role.SaveToXML());
            Assert.Equal("Reviewer", roleCopy.Name);
            Assert.Equal("Reviews records", roleCopy.Description);

            UserInfo user = new UserInfo();
            user.UserName = "jdoe";
            user.FullName = "Jane Doe";
            UserInfo userCopy = new UserInfo();
            userCopy.LoadFromXML(user.SaveToXML());
            Assert.Equal("jdoe", userCopy.UserName);
            Assert.Equal("Jane Doe", userCopy.FullName);

            FolderInfo folder = new FolderInfo();
            folder.Name = "Samples";
            FolderInfo folderCopy = new FolderInfo();
            folderCopy.LoadFromXML(folder.SaveToXML());
            Assert.Equal("Samples", folderCopy.Name);

            // Without CLASSVERSION the XML is refused.
            Exception e = Assert.ThrowsAny<Exception>(() => new Role().LoadFromXML("<Role><Name>x</Name></Role>"));
            Assert.Contains("CLASSVERSION", e.Message);
        }

        [Fact]
        public void ObjectIDsCompareIgnoringCase()
        {
            Assert.True(new ECMObjectID("ABC").Equals(new ECMObjectID("abc")));
            Assert.False(new ECMObjectID("ABC").Equals(new ECMObjectID("ABD")));
        }

        /// <summary>
        /// The whole subtree is deleted after the test, so no later process keeps logging.
        /// </summary>
        private const string LogKey = @"SOFTWARE\Scientific Software, Inc.\ECMAPI";

        [Fact]
        public void LoggingSwitchedOnInTheRegistryWritesTheLogFile()
        {
            // The GUID gives each run its own log file, so a log left by an earlier run cannot
            // satisfy the asserts.
            string logFile = Path.Combine(Path.GetTempPath(), "ecmapi-" + Guid.NewGuid() + ".log");
            RegistryKey key = Registry.LocalMachine.CreateSubKey(LogKey);
            key.SetValue("LoggingEnabled", 1);
            key.SetValue("LogFile", logFile);
            key.SetValue("LogError", 1);
            key.Close();
            try
            {
                // The settings are read once per process, so the library runs in a new domain.
                AppDomain domain = AppDomain.CreateDomain("logging", null, AppDomain.CurrentDomain.SetupInformation);
                domain.DoCallBack(ParseBadSearchXML);
                // The domain is unloaded before the log is read.
                AppDomain.Unload(domain);
            }
            finally
            {
                // Runs even if the callback fails, so the logging switch never outlives the test.
                Registry.LocalMachine.DeleteSubKeyTree(LogKey);
            }
            string log = File.ReadAllText(logFile);
            File.Delete(logFile);
            Assert.Contains("ERROR: ", log);
            // The failed Parse is logged with its code -1 after a comma.
            Assert.Contains(", -1", log);
        }

        private static void ParseBadSearchXML()
        {
            // "bad" is not XML, so Parse throws an ECMException, which the library logs.
            Assert.Throws<ECMException>(() => new SearchXML().Parse("bad"));
        }

        [Fact]
        public void InterfaceMapBesideTheDLLIsReadAsECMStarts()
        {
            // The map is placed in the directory of the assembly that holds ECM.
            string map = Path.Combine(Path.GetDirectoryName(typeof(ECM).Assembly.Location), "ECMInterfaceMap.xml");
            // Both entries claim UseForAll, and the constructor rejects this with
            // MultipleUseForAll, which proves the file was read.
            File.WriteAllText(map, "<ECMInterfaceMaps>" +
                "<ECMInterfaceMap ProgID=\"Agilent.ECMAPI.ECMInterfaceRDS.RDSHelperWrapper\" UseForAll=\"YES\"/>" +
                "<ECMInterfaceMap ProgID=\"Other.Connector\" UseForAll=\"YES\"/>" +
                "</ECMInterfaceMaps>");
            try
            {
                ECMException e = Assert.Throws<ECMException>(() => new ECM());
                Assert.Equal((int)ECMErrorCode.MultipleUseForAll, e.ECMCode);
            }
            finally
            {
                File.Delete(map);
            }
        }

        /// <summary>
        /// This time the map is found through the InstallPath value instead of beside the assembly.
        /// </summary>
        private const string InstallKey = @"SOFTWARE\Example Vendor\ECMAPI";

        [Fact]
        public void InterfaceMapAtTheInstallPathIsReadAsECMStarts()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ecmapi-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "ECMInterfaceMap.xml"),
                "<ECMInterfaceMaps>" +
                "<ECMInterfaceMap ProgID=\"Agilent.ECMAPI.ECMInterfaceRDS.RDSHelperWrapper\" UseForAll=\"YES\"/>" +
                "<ECMInterfaceMap ProgID=\"Other.Connector\" UseForAll=\"YES\"/>" +
                "</ECMInterfaceMaps>");
            RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallKey);
            key.SetValue("InstallPath", dir);
            key.Close();
            try
            {
                ECMException e = Assert.Throws<ECMException>(() => new ECM());
                Assert.Equal((int)ECMErrorCode.MultipleUseForAll, e.ECMCode);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(InstallKey);
                Directory.Delete(dir, true);
            }
        }
    }
}
