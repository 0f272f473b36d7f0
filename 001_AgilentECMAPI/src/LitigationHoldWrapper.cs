using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Agilent.ECMAPI
{
    //
    // LitigationHoldWrapper
    // provided to access the native code layer
    //
    [ComVisible(false)]
    internal class LitigationHoldWrapper
    {
        //
        // data members
        //
        private bool        m_isValid;
        /// <summary>
        /// Both of these stay null when the ProgID is not registered or creation fails, and IsValid
        /// then reports false.
        /// </summary>
        private Type        m_typeLH;
        private object      m_oLH;

        //
        // member functions
        //
        public    bool IsValid()
        {
            return m_isValid;
        }

        //
        // constructor/destructor
        //
        public LitigationHoldWrapper()
        {
            ECMAPILog.LogEntry();
            m_isValid = false;
            
            // The empty catch swallows any COM activation failure. The only signal the caller gets
            // is IsValid() returning false, so check it before use.
            try
            {
                string name = "SSILitigationHold.LHControl";
                // GetTypeFromProgID returns null, without throwing, when the ProgID is not
                // registered on this machine.
                m_typeLH = ProgIdActivator.GetTypeFromProgID(name);
                if(m_typeLH != null)
                {
                    m_oLH = System.Activator.CreateInstance(m_typeLH);
                    if(m_oLH != null)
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

        /// <summary>
        /// Shows the hold UI in apply mode for fileIDs (which may be null). Returns false when the
        /// component is absent.
        /// </summary>
        public bool ShowApplyHold(string domainID, string userID, string serverName, string[] fileIDs)
        {
            ECMAPILog.LogEntry();
            if (IsValid() == false)
            {
                ECMAPILog.LogExit();
                return false;
            }
            object[] args = new object[] { domainID, userID, serverName, fileIDs };
            object oRetVal = m_typeLH.InvokeMember("ShowApplyHold", BindingFlags.InvokeMethod, null,
                m_oLH, args);
            bool bOK = CLSearchWrapper.ObjectReturnValueToBool(oRetVal);
            ECMAPILog.LogExit();
            return bOK;
        }

        /// <summary>
        /// Shows the hold UI in remove mode for fileIDs (which may be null). Returns false when
        /// the component is absent.
        /// </summary>
        public bool ShowRemoveHold(string domainID, string userID, string serverName, string[] fileIDs)
        {
            ECMAPILog.LogEntry();
            if (IsValid() == false)
            {
                ECMAPILog.LogExit();
                return false;
            }
            object[] args = new object[] { domainID, userID, serverName, fileIDs };
            object oRetVal = m_typeLH.InvokeMember("ShowRemoveHold", BindingFlags.InvokeMethod, null,
                m_oLH, args);
            bool bOK = CLSearchWrapper.ObjectReturnValueToBool(oRetVal);
            ECMAPILog.LogExit();
            return bOK;
        }

    }  
}
