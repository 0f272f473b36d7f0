using Xunit;

// The server stand-in keeps one set of data per process, and dialog tests set Console.In: the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agilent.ECMAPI.Tests
{
    /// <summary>
    /// Starts the library as a caller does: an ECM, a connection, and a login with the
    /// administrator of the server stand-in's data file (stubs/RDSHelperData.xml).
    /// </summary>
    internal static class TestServer
    {
        internal const string LoginXML = "<LoginInfo><ServerName>localhost</ServerName><DomainName>LAB</DomainName>" +
            "<UserName>admin</UserName><Password>admin</Password><AccountName>admin</AccountName></LoginInfo>";

        internal static ECM Connect()
        {
            ECM ecm = new ECM();
            ECMConnection connection = new ECMConnection();
            connection.ECMInstance = ecm;
            ecm.ECMConnection = connection;
            connection.Connect(LoginXML);
            return ecm;
        }
    }
}
