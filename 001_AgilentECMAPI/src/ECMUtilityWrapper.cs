using System;

namespace Agilent.ECMAPI
{
	// This provides a wrapper so all ECM objects can access utility
	// methods related to RDS, for example
	internal class ECMUtilityWrapper
	{
		ECM m_ecm;
		ECMConnection m_connection;

        bool m_isValid;
        bool m_isInitialized;

        System.Type m_typeRDSHelper;
        object m_oRDSHelper;

        string m_serverURL;
        bool m_isServerSide;


        public ECM ECM { get{return m_ecm;} set{m_ecm=value;} }

        public ECMConnection ECMConnection { get{return m_connection;} set{m_connection=value;} }

        internal bool IsValid() { return m_isValid; }

        internal bool IsInitialized() { return m_isInitialized; }

        internal string ServerURL { get { return m_serverURL; } }

        public ECMUtilityWrapper(ECM ecm)
		{
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            m_isValid = false;
            m_isInitialized = false;
            m_serverURL = "";
			m_isServerSide = false;
            try
			{
                const string sProgID = "ECMAPIRDSHelper.RDSHelper";
                // A missing ProgID or a failed creation is swallowed. The wrapper then just stays
                // invalid, and nothing is thrown.
                m_typeRDSHelper = ProgIdActivator.GetTypeFromProgID(sProgID);
                if (m_typeRDSHelper != null)
                {
                    m_oRDSHelper = Activator.CreateInstance(m_typeRDSHelper);
                    if (m_oRDSHelper != null)
                    {
                        m_isValid = true;
                    }
                }
            }
            catch
            {
            }
            ECMAPILog.LogExit();
        }
	}
}
