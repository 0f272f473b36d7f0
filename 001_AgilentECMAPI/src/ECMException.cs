/*
 * Carries an error code and message as a .NET exception that is also exposed to COM, and routes
 * throws through DoThrow, which logs the error and keeps a copy of it in a static field before
 * throwing. Throw and ThrowNotSupportedYet look up a code and its text through ECMResource, then
 * hand a new instance to DoThrow. The Ext and ix instance methods let COM callers reach the same
 * static logic. FillFromLastThrown later reads the static copy back into another instance, so a
 * caller holding only a bare object can still recover the code and message.
 */
using System;
using System.Text;
using System.Resources;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ClassInterface(ClassInterfaceType.None), Guid("96D5D41E-8B51-43a8-989A-EACF0E52D1CB")]
    [ProgId("Agilent.ECMAPI.ECMException")]
	public class ECMException : System.Exception, IECMException, IECMException_api
	{
        /// <summary>
        /// ECM error code; the parameterless constructor sets it to 0.
        /// </summary>
        int m_iCode;
        /// <summary>
        /// Kept apart from Exception.Message because the setters below can change it after
        /// construction, while the base message is fixed when the object is built.
        /// </summary>
        string m_strMessage;

		public int ECMCode
		{
			get { return m_iCode; }
		}

		public string ECMMessage
		{
			get { return m_strMessage; }
		}

		/// Internal methods ////////////////////////////////////////////////////////
        internal int _ECMCode { set { m_iCode = value; } }
        /// <summary>
        /// Write-only setters used by CopyFrom and the CustomSet methods; they are internal, so
        /// outside the assembly the token-checked CustomSet methods are the way to change these
        /// values.
        /// </summary>
        internal string _ECMMessage { set { m_strMessage = value; } }

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        // Fake-out Method to avoid pass-through to C++
        //------------------------------------------------
		public void ixDoThrowExt(IECMException oECMException)
		{
			// The cast needs the argument to be an actual ECMException; any other implementation
			// of IECMException fails here, before anything is logged or thrown.
			DoThrowExt((ECMException)oECMException);
		}
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public ECMException()
		{
            ECMAPILog.LogEntry();
			m_iCode = 0;
			m_strMessage = "";
            ECMAPILog.LogExit();
        }
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public ECMException(int code, string message) : base(message)
		{
            ECMAPILog.LogEntry();
            m_iCode = code;
			// The message also went to base(message), so Exception.Message and ECMMessage agree
			// until a setter changes ECMMessage.
			m_strMessage = message;
            ECMAPILog.LogExit();
        }
        //------------------------------------------------

        static ECMException m_lastThrownException = null;

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        // If the last exception thrown was not propagated to COM, then 
        // enough information was lost that an error message can't be built.
        // This method sets the member values from the exception that was lasty thrown
        // if it's available.  That emulates what would be there if the object were
        // copied back to COM.
        //------------------------------------------------
        public void FillFromLastThrown()
        {
            ECMAPILog.LogEntry();
            // Before the first DoThrow the static copy is null, and this instance keeps its
            // current code and message.
            if (m_lastThrownException != null)
            {
                CopyFrom(m_lastThrownException);
            }
            ECMAPILog.LogExit();
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        static public void DoThrow(ECMException oECMException)
		{
            ECMAPILog.LogEntry();
            // A copy is stored rather than the thrown object, so later CustomSet calls on the
            // thrown instance do not change what FillFromLastThrown returns; the copy carries only
            // code and message, and the static field holds just the latest throw, shared by all
            // instances and threads.
            m_lastThrownException = oECMException.Copy();
            // For code 5 and message "Not found" the logged line reads "ERROR: Not found, 5".
            string sLog = "ERROR: " + oECMException.ECMMessage + ", " + oECMException.ECMCode.ToString();
            ECMAPILog.LogError(sLog);
            // StackTrace is read before the throw statement below, so a freshly built exception
            // gives null here; only an object thrown before carries a trace.
            ECMAPILog.LogError(oECMException.StackTrace);
            ECMAPILog.LogExit();
            // The throw below leaves every method it unwinds through without its LogExit call, so
            // the entry/exit counter is reset here instead.
            ECMAPILog.ResetEntryExitCounter();
            throw(oECMException);
        }
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        static public void SetErrorDefaults(ref int iErrCode, ref string sErrMsg)
		{
            ECMAPILog.LogEntry();
            // A zero code becomes UnknownError and an empty message becomes the resource text for
            // UnknownError; values already set are left alone, and sErrMsg must not be null
            // because its Length is read.
            if (iErrCode == 0)
			{
				iErrCode = (int)ECMErrorCode.UnknownError;
			}
			if (sErrMsg.Length == 0)
			{
				sErrMsg = ECMResource.GetString(ECMErrorCode.UnknownError);
			}
            ECMAPILog.LogExit();
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public void DoThrowExt(ECMException oECMException)
		{
            ECMAPILog.LogEntry();
            // Instance entry point so the static DoThrow can be reached through the COM interface.
            DoThrow(oECMException);
            ECMAPILog.LogExit();
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public void SetErrorDefaultsExt(ref int iErrCode, ref string sErrMsg)
		{
            ECMAPILog.LogEntry();
            // Instance entry point so COM callers can reach the static SetErrorDefaults.
            SetErrorDefaults(ref iErrCode, ref sErrMsg);
            ECMAPILog.LogExit();
        }
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public bool CustomSet_ECMCode(string token, int value)
		{ 
            ECMAPILog.LogEntry();
            // ECM.IsFriend decides whether the token is accepted; on refusal the code stays
            // unchanged and false is returned.
            if (!ECM.IsFriend(token))
            {
                ECMAPILog.LogExit();
				return false;
            }
			_ECMCode = value;
            ECMAPILog.LogExit();
            return true; 
		}
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public bool CustomSet_ECMMessage(string token, string value)
		{
            ECMAPILog.LogEntry();
            // Same token check as CustomSet_ECMCode; a refused token leaves the message unchanged.
            if (!ECM.IsFriend(token))
            {
                ECMAPILog.LogExit();
				return false;
            }
			_ECMMessage = value;
            ECMAPILog.LogExit();
            return true; 
		}
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal ECMException Copy()
		{
            ECMAPILog.LogEntry();
            // Built with the parameterless constructor, so the copy's base Exception message is
            // the default one and only code and message are carried over.
            ECMException retValue = new ECMException();
			retValue.CopyFrom(this);
            ECMAPILog.LogExit();
            return retValue;
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal void CopyFrom(ECMException oFrom)
		{
            ECMAPILog.LogEntry();
            // Reads through the public getters and writes through the internal setters; stack
            // trace and inner exception are not copied.
            _ECMCode = oFrom.ECMCode;
			_ECMMessage = oFrom.ECMMessage;
            ECMAPILog.LogExit();
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal static void Throw(ECMErrorCode eCode)
		{
            ECMAPILog.LogEntry();
            // The starting value is overwritten: GetInfo sets iErr to the numeric value of eCode
            // and sErrMsg to its resource text, or "" when the resource has none.
            int iErr = -1;
			string sErrMsg = "";
			ECMResource.GetInfo(eCode, ref iErr, ref sErrMsg);
			// DoThrow never returns normally; it ends by throwing the new exception.
			DoThrow(new ECMException(iErr, sErrMsg));
            ECMAPILog.LogExit();
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal static void ThrowNotSupportedYet()
        {
            ECMAPILog.LogEntry();
            int iErr = 0;
			string sErrMsg = "";
			// Same path as Throw, with the fixed OptionNotSupportedYet code.
			ECMResource.GetInfo(ECMErrorCode.OptionNotSupportedYet, ref iErr, ref sErrMsg);
			DoThrow(new ECMException(iErr, sErrMsg));
            ECMAPILog.LogExit();
        }
        //------------------------------------------------
    }
}
