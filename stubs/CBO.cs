// Stand-ins for the outside COM components "BelvaRexRDS.CBO" (the server-side business object
// that CBOWrapper creates) and "RDS.DataSpace" (which creates it on a server for a client). No
// copies of them: the CBO answers from the server stand-in's data (RDSHelper.cs), and the
// DataSpace creates the named class of this assembly.
using System;
using System.Data;

namespace BelvaRexRDS
{
    public class CBO
    {
        private bool m_initialized = false;

        public void Initialize()
        {
            m_initialized = true;
        }

        /// <summary>
        /// The name of the server's default domain, or null when it has none or was not
        /// initialised.
        /// </summary>
        public string GetBelvaRexDomainName()
        {
            if (!m_initialized)
            {
                return null;
            }
            lock (ECMAPIRDSHelper.RDSHelper.Data)
            {
                DataRow[] rows = ECMAPIRDSHelper.RDSHelper.Domains.Select("ISDEFAULT = '1'");
                return rows.Length > 0 ? rows[0]["NAME"].ToString() : null;
            }
        }
    }
}

namespace RDS
{
    public class DataSpace
    {
        /// <summary>
        /// Creates the object of that ProgID "on the server": here, in this process.
        /// </summary>
        public object CreateObject(string progID, string serverName)
        {
            Type t = typeof(DataSpace).Assembly.GetType(progID);
            return t == null ? null : Activator.CreateInstance(t);
        }
    }
}
