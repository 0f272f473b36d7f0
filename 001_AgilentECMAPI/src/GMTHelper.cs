/*
 * Looks up a type by ProgID and creates an instance of it when constructed, then reports through
 * IsValid whether both steps worked.
 */
using System;

namespace Agilent.ECMAPI
{
    //! For internal use only
    class GMTHelper
    {
        private bool m_isValid;
        private Type m_typeGMT;
        private Object m_oGMT;

        public bool IsValid()
        {
            return m_isValid;
        }

        public GMTHelper()
        {
            ECMAPILog.LogEntry();
            m_isValid = false;
            // Any exception from the lookup or creation is swallowed and leaves m_isValid false,
            // so callers must check IsValid instead of catching errors.
            try
            {

                String name = "GMT.clsGMT";

                m_typeGMT = ProgIdActivator.GetTypeFromProgID(name);

                if (m_typeGMT != null)
                {

                    m_oGMT = Activator.CreateInstance(m_typeGMT);

                    if (m_oGMT != null)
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
