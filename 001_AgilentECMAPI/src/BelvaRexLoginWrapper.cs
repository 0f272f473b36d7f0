using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Agilent.ECMAPI
{
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class BelvaRexLoginWrapper
	{

		private bool m_isValid;

		private System.Type m_typeBelvaRexLogin;
		private object m_oBelvaRexLogin;


		public bool IsValid() {return m_isValid;}




		/// <summary>
		/// Creation failures are swallowed so that machines without the component still work.
		/// Callers must check IsValid before using the object.
		/// </summary>
		public BelvaRexLoginWrapper()
		{
			ECMAPILog.LogEntry();
			m_isValid = false;
			try
			{
				string progID = "BelvaRexLogin.Login";
				m_typeBelvaRexLogin = ProgIdActivator.GetTypeFromProgID(progID);

				if (m_typeBelvaRexLogin != null)
				{
					m_oBelvaRexLogin = Activator.CreateInstance(m_typeBelvaRexLogin);
					if (m_oBelvaRexLogin != null)
					{
						m_isValid = true;
					}
				}
			}
			catch
			{
				// don't break anything for users that don't have BelvaRex_BDE
			}
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Sets the idle time-out, in seconds, that the login component applies to the session.
		/// Does nothing when the component is absent.
		/// </summary>
		public void SetTimeout(int timeoutSeconds)
		{
			ECMAPILog.LogEntry();
			if (IsValid() == false)
			{
				ECMAPILog.LogExit();
				return;
			}
			object[] args = new object[] { timeoutSeconds };
			m_typeBelvaRexLogin.InvokeMember("SetTimeout", BindingFlags.InvokeMethod, null,
				m_oBelvaRexLogin, args);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// Logs in through the component, showing its dialog when showDialog is true or when the
		/// config file does not hold what is needed. On success loginXML holds the login ticket.
		/// A false result with iErrorCode still 0 means the user cancelled, so no error is
		/// filled in for that case.
		/// </summary>
		public bool LoginDialog(string configFile, bool showDialog, ref string loginXML,
			ref int iErrorCode, ref string sErrorMessage)
		{
			ECMAPILog.LogEntry();
			if (IsValid() == false)
			{
				ECMResource.GetInfo(ECMErrorCode.CantCreateBelvaRexLogin, ref iErrorCode, ref sErrorMessage);
				ECMAPILog.LogExit();
				return false;
			}
			object[] args = new object[] { configFile, showDialog, loginXML, iErrorCode, sErrorMessage };
			ParameterModifier mods = new ParameterModifier(args.Length);
			mods[2] = true;
			mods[3] = true;
			mods[4] = true;
			object oRetVal = m_typeBelvaRexLogin.InvokeMember("LoginDialog", BindingFlags.InvokeMethod, null,
				m_oBelvaRexLogin, args, new ParameterModifier[] { mods }, null, null);
			loginXML = Convert.ToString(args[2]);
			iErrorCode = Convert.ToInt32(args[3]);
			sErrorMessage = Convert.ToString(args[4]);
			bool bOK = ObjectReturnValueToBool(oRetVal);
			ECMAPILog.LogExit();
			return bOK;
		}

		/// <summary>
		/// Logs the session in loginXML out and gives its license back. loginXML receives the
		/// logout ticket. On failure the error outputs are left as the component set them, so the
		/// caller can supply its own default when the message is empty.
		/// </summary>
		public bool LogoutAndReleaseLicense(ref string loginXML, ref int iErrorCode, ref string sErrorMessage)
		{
			ECMAPILog.LogEntry();
			if (IsValid() == false)
			{
				ECMResource.GetInfo(ECMErrorCode.CantCreateBelvaRexLogin, ref iErrorCode, ref sErrorMessage);
				ECMAPILog.LogExit();
				return false;
			}
			object[] args = new object[] { loginXML, iErrorCode, sErrorMessage };
			ParameterModifier mods = new ParameterModifier(args.Length);
			mods[0] = true;
			mods[1] = true;
			mods[2] = true;
			object oRetVal = m_typeBelvaRexLogin.InvokeMember("LogoutAndReleaseLicense", BindingFlags.InvokeMethod, null,
				m_oBelvaRexLogin, args, new ParameterModifier[] { mods }, null, null);
			loginXML = Convert.ToString(args[0]);
			iErrorCode = Convert.ToInt32(args[1]);
			sErrorMessage = Convert.ToString(args[2]);
			bool bOK = ObjectReturnValueToBool(oRetVal);
			ECMAPILog.LogExit();
			return bOK;
		}

		/// <summary>
		/// Logs out the session that was opened with configFile. loginXML receives the logout
		/// ticket.
		/// </summary>
		public bool LogoutConfig(string configFile, ref string loginXML, ref int iErrorCode, ref string sErrorMessage)
		{
			ECMAPILog.LogEntry();
			if (IsValid() == false)
			{
				ECMResource.GetInfo(ECMErrorCode.CantCreateBelvaRexLogin, ref iErrorCode, ref sErrorMessage);
				ECMAPILog.LogExit();
				return false;
			}
			object[] args = new object[] { configFile, loginXML, iErrorCode, sErrorMessage };
			ParameterModifier mods = new ParameterModifier(args.Length);
			mods[1] = true;
			mods[2] = true;
			mods[3] = true;
			object oRetVal = m_typeBelvaRexLogin.InvokeMember("LogoutConfig", BindingFlags.InvokeMethod, null,
				m_oBelvaRexLogin, args, new ParameterModifier[] { mods }, null, null);
			loginXML = Convert.ToString(args[1]);
			iErrorCode = Convert.ToInt32(args[2]);
			sErrorMessage = Convert.ToString(args[3]);
			bool bOK = ObjectReturnValueToBool(oRetVal);
			if (bOK == false && iErrorCode == 0)
			{
				iErrorCode = (int)ECMErrorCode.UnknownError;
				sErrorMessage = "LogoutConfig failed in BelvaRexLogin.";
			}
			ECMAPILog.LogExit();
			return bOK;
		}

		/// <summary>
		/// Asks the component whether the session in loginXML has been idle past its time-out.
		/// Returns false when the component is absent.
		/// </summary>
		public bool HasUserTimedOut(string loginXML)
		{
			ECMAPILog.LogEntry();
			if (IsValid() == false)
			{
				ECMAPILog.LogExit();
				return false;
			}
			object[] args = new object[] { loginXML };
			object oRetVal = m_typeBelvaRexLogin.InvokeMember("HasUserTimedOut", BindingFlags.InvokeMethod, null,
				m_oBelvaRexLogin, args);
			bool bTimedOut = ObjectReturnValueToBool(oRetVal);
			ECMAPILog.LogExit();
			return bTimedOut;
		}

		/// <summary>
		/// Merges the server's activity reply (serverXML) into the login ticket in loginXML,
		/// which receives the updated ticket.
		/// </summary>
		public bool SetActivityTime(ref string loginXML, string serverXML, ref int iErrorCode, ref string sErrorMessage)
		{
			ECMAPILog.LogEntry();
			if (IsValid() == false)
			{
				ECMResource.GetInfo(ECMErrorCode.CantCreateBelvaRexLogin, ref iErrorCode, ref sErrorMessage);
				ECMAPILog.LogExit();
				return false;
			}
			object[] args = new object[] { loginXML, serverXML, iErrorCode, sErrorMessage };
			ParameterModifier mods = new ParameterModifier(args.Length);
			mods[0] = true;
			mods[2] = true;
			mods[3] = true;
			object oRetVal = m_typeBelvaRexLogin.InvokeMember("SetActivityTime", BindingFlags.InvokeMethod, null,
				m_oBelvaRexLogin, args, new ParameterModifier[] { mods }, null, null);
			loginXML = Convert.ToString(args[0]);
			iErrorCode = Convert.ToInt32(args[2]);
			sErrorMessage = Convert.ToString(args[3]);
			bool bOK = ObjectReturnValueToBool(oRetVal);
			if (bOK == false && iErrorCode == 0)
			{
				iErrorCode = (int)ECMErrorCode.UnknownError;
				sErrorMessage = "SetActivityTime failed in BelvaRexLogin.";
			}
			ECMAPILog.LogExit();
			return bOK;
		}

		//-------------------
		private bool ObjectReturnValueToBool(object oRetVal)
		{
			if (oRetVal == null)
			{
				return false;
			}
			bool b = false;

			TypeCode tc = Type.GetTypeCode(oRetVal.GetType());
			switch (tc)
			{
				case TypeCode.Boolean:
					b = (bool)oRetVal;
					break;
				case TypeCode.Int32:
					if ((int)oRetVal == 1)
						b = true;
					else
						b = false;
					break;
			} // switch
			return b;
		}
	}
}
