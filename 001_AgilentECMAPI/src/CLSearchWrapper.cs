using System;
using System.Runtime.InteropServices;
using System.Reflection;


namespace Agilent.ECMAPI
{
	/// <summary>
	/// Late-bound wrapper for the optional CLSearch.Search COM component. It stays usable but inert
	/// when that component is not installed.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class CLSearchWrapper
	{
		private bool m_isValid;
		public bool IsValid() {return m_isValid;}

		private System.Type m_typeCLSearch;
		private object m_oCLSearch;

		public CLSearchWrapper()
		{
			ECMAPILog.LogEntry();
			m_isValid = false;
			try
			{
				string progID = "CLSearch.Search";
				m_typeCLSearch = ProgIdActivator.GetTypeFromProgID(progID);

				if (m_typeCLSearch != null)
				{
					m_oCLSearch = Activator.CreateInstance(m_typeCLSearch);
					if (m_oCLSearch != null)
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
		/// Returns false without setting any error when the component is absent. The error outputs
		/// are touched only when the call itself reports failure.
		/// </summary>
		public bool SetOptionsTabHidden(ref int iErrorCode, ref string sErrorMessage)
		{
			ECMAPILog.LogEntry();
			if (IsValid() == false)
			{
				ECMAPILog.LogExit();
				return false;
			}
			// A failure inside InvokeMember is not caught here and reaches the caller.
			object oRetVal = m_typeCLSearch.InvokeMember("SetOptionsTabHidden", BindingFlags.InvokeMethod, null,
				m_oCLSearch, null);
			bool bOK = ObjectReturnValueToBool(oRetVal);
			if (bOK == false)
			{
				iErrorCode = (int)ECMErrorCode.UnknownError;
				// this is a somewhat unhelpful message since the likely cause is an older version of the component
				sErrorMessage = "SetOptionsTabHidden failed in CLSearch. You probably have an older version.";
			}
			ECMAPILog.LogExit();
			return bOK;
		}

		/// <summary>
		/// Shows the search dialog for folderID. originalXML and defaultsXML go in as the prior
		/// search and the default values and come back as the dialog's output; an empty
		/// originalXML coming back means the user cancelled.
		/// </summary>
		public bool ShowSearchDialog(string server, string domainID, string userID, string folderID,
			ref string originalXML, ref string defaultsXML, ref int iErrorCode, ref string sErrorMessage)
		{
			ECMAPILog.LogEntry();
			if (IsValid() == false)
			{
				ECMResource.GetInfo(ECMErrorCode.FailedToCreateCOMWrapper, ref iErrorCode, ref sErrorMessage);
				ECMAPILog.LogExit();
				return false;
			}
			object[] args = new object[] { server, domainID, userID, folderID, originalXML, defaultsXML,
				iErrorCode, sErrorMessage };
			ParameterModifier mods = new ParameterModifier(args.Length);
			mods[4] = true;
			mods[5] = true;
			mods[6] = true;
			mods[7] = true;
			object oRetVal = m_typeCLSearch.InvokeMember("ShowSearchDialog", BindingFlags.InvokeMethod, null,
				m_oCLSearch, args, new ParameterModifier[] { mods }, null, null);
			originalXML = Convert.ToString(args[4]);
			defaultsXML = Convert.ToString(args[5]);
			iErrorCode = Convert.ToInt32(args[6]);
			sErrorMessage = Convert.ToString(args[7]);
			bool bOK = ObjectReturnValueToBool(oRetVal);
			if (bOK == false && iErrorCode == 0)
			{
				iErrorCode = (int)ECMErrorCode.UnknownError;
				sErrorMessage = "ShowSearchDialog failed in CLSearch.";
			}
			ECMAPILog.LogExit();
			return bOK;
		}

		//---------------------
		internal static bool ObjectReturnValueToBool(object oRetVal)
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
					if ((int)oRetVal == 1) b = true; else b = false;
					break;
			} // switch
			return b;
		}
	}
}
