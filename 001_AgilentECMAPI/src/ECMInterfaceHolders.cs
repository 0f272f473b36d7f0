/*
 * Keeps the configured holders in an ArrayList and answers which implementation serves a given
 * method name. Initialize runs FinishSetup on each holder in list order and stops at the first
 * failure, passing back its error code and message; holders set up before that point keep their
 * instances. A lookup returns the UseForAll holder's interface when there is one, otherwise the
 * first holder whose METHOD list names the method, otherwise null.
 */
using System.Collections;

namespace Agilent.ECMAPI
{
	internal class ECMInterfaceHolders: ArrayList
	{
        internal ECMInterfaceHolders()
		{
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal bool Initialize(ref int iErrCode, ref string sErrMessage)
        {
            ECMAPILog.LogEntry();
            foreach (ECMInterfaceHolder oECMInterfaceHolder in this)
            {
                if (!oECMInterfaceHolder.FinishSetup(ref iErrCode, ref sErrMessage))
                {
                    ECMAPILog.LogExit();
                    return false;
                }
            }
            ECMAPILog.LogExit();
            return true;
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal IECMInterface GetECMInterfaceForMethod(string sMethod)
        {
            ECMAPILog.LogEntry();
            foreach (ECMInterfaceHolder oECMInterfaceHolder in this)
            {
                // A UseForAll holder wins for every name, before any METHOD list is consulted.
                if (oECMInterfaceHolder.UseForAll)
                {
                    ECMAPILog.LogExit();
                    return oECMInterfaceHolder.ECMInterface;
                }
            }						
            foreach (ECMInterfaceHolder oECMInterfaceHolder in this)
            {
                // List order decides between holders naming the same method, though IsValid
                // rejects such configurations before this runs.
                if (oECMInterfaceHolder.SupportsMethod(sMethod))
                {
                    ECMAPILog.LogExit();
                    return oECMInterfaceHolder.ECMInterface;
                }
            }
            ECMAPILog.LogExit();
            return null;
        }
        //------------------------------------------------
    }
}
