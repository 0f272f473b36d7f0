/*
 * Looks up localized texts for error and string codes in the resources embedded in this assembly,
 * keyed by the enum member's name. GetInfo pairs the numeric code with its text and is what the
 * exception and configuration code use to fill their error outputs; the Ext instance methods
 * expose the same static lookups through the interface.
 */
namespace Agilent.ECMAPI
{
	using System.Resources;
	using System.Reflection;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class ECMResource : IECMResource, IECMResource_api
	{
        /// <summary>
        /// Shared by all lookups; created once when the class is first used.
        /// </summary>
        internal static ResourceManager m_resourceManager = new ResourceManager("Agilent.ECMAPI.ECMAPI", Assembly.GetExecutingAssembly());
        public ECMResource()
		{
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
        }

        public static string GetString(ECMErrorCode eCode)
		{
            ECMAPILog.LogEntry();
            // The key is the member name from ToString, so renaming an enum member needs the
            // matching resource key; a missing key gives "" rather than null.
            string sVal = m_resourceManager.GetString(eCode.ToString());
            if (sVal == null)
			{
				sVal = "";
			}
            ECMAPILog.LogExit();
            return sVal;
		}

        public static string GetString(ECMStringCode eCode)
        {
            ECMAPILog.LogEntry();
            string sVal = m_resourceManager.GetString(eCode.ToString());
			if (sVal == null)
			{
				sVal = "";
			}
            ECMAPILog.LogExit();
            return sVal;
        }

        public static void GetInfo(ECMErrorCode eCode, ref int iErrCode, ref string sErrMessage)
		{
            ECMAPILog.LogEntry();
            // The code is the enum's numeric value, so callers get the same number whether or not
            // a text exists.
            iErrCode = (int)eCode;
			sErrMessage = GetString(eCode);
            ECMAPILog.LogExit();
        }

        public string GetStringExt(ECMErrorCode eCode)
        {
            ECMAPILog.LogEntry();
            string sVal = GetString(eCode);
            ECMAPILog.LogExit();
            return sVal;
        }

        public string GetStringExt(ECMStringCode eCode)
        {
            ECMAPILog.LogEntry();
            string sVal = GetString(eCode);
            ECMAPILog.LogExit();
            return sVal;
        }

        public void GetInfoExt(ECMErrorCode eCode, ref int iErrCode, ref string sErrMessage)
        {
            ECMAPILog.LogEntry();
            GetInfo(eCode, ref iErrCode, ref sErrMessage);
            ECMAPILog.LogExit();
        }
	}
}
