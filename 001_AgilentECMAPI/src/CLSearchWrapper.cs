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
				iErrorCode = -1; // unknown
				// this is a somewhat unhelpful message since the likely cause is an older version of the component
				sErrorMessage = "SetOptionsTabHidden failed in CLSearch. You probably have an older version.";
			}
			ECMAPILog.LogExit();
			return bOK;
		}

		//---------------------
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
					if ((int)oRetVal == 1) b = true; else b = false;
					break;
			} // switch
			return b;
		}
	}
}
