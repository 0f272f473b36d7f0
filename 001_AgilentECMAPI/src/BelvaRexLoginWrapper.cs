using System;
using System.Runtime.InteropServices;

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
