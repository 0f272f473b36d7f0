/*
 * Builds the set of ECM interface implementations from a configuration file, or from a built-in
 * default map when no file is found, and hands each method to the implementation mapped to it.
 * Initialize locates the file, Load parses it into holders, IsValid checks the mapping rules, and
 * the holders then create their objects; a load or validation failure clears the holder list.
 * After a successful Initialize, CallAll_WireToAPI and CallAll_Initialize pass the shared constant
 * and the ECM object to every implementation, and GetECMInterfaceForMethod returns the shared
 * instance for a method. CreateECMInterfaceForMethod instead builds fresh instances from the XML
 * text cached by Load.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using System.IO;
using System.Reflection;

namespace Agilent.ECMAPI
{
	// The ECMInterfaceManager class is used to load an XML configuration file specifying the
	// available ECM interface implementations.  Typically, the config file is called ECMInterfaceMap.xml
	// and is found in the installation directory for ECMAPI.  This class assumes that ECM 
	// itself will be in that same directory, so it will look there first.  If not found in
	// that directory, it will examine the registry to locate the install directory. 

	internal class ECMInterfaceManager
	{
		/// <summary>
		/// Constant passed as the first argument to WireToAPI and Initialize on every
		/// implementation.
		/// </summary>
		private const string m_magic = "71B847E1-4CD7-4759-BA11-4256FE313EE3";

        /// <summary>
        /// Holders shared by the lookups and the CallAll methods; filled by Load.
        /// </summary>
        ECMInterfaceHolders m_ECMInterfaceHolders = null;
        const string m_baseConfigFileName = "ECMInterfaceMap.xml";
        string m_sConfigFile = "";
		/// <summary>
		/// XML text cached by Load once the document parses, so CreateECMInterfaceForMethod can
		/// build new instances; empty before that.
		/// </summary>
		string m_sXML = "";
		bool m_serverSide = false;
        ECM m_ecm = null;

		public ECMInterfaceManager(ECM ecm)
		{
            ECMAPILog.LogEntry();
            m_ECMInterfaceHolders = new ECMInterfaceHolders();
			// Starts from the ECM object's flag; RunningOnServer can override it later.
			m_serverSide = ecm.IsRunningOnServer;
			m_ecm = ecm;
            ECMAPILog.LogExit();
        }

		public void RunningOnServer(bool value)
		{
			m_serverSide = value;
		}

		//------------------------------------------------
		//------------------------------------------------
		//------------------------------------------------
		//------------------------------------------------
		public bool Initialize(string sConfigFile, ref int iErrCode, ref string sErrMessage)
        {
            // If explicit path not passed in, figure out where config file is
            ECMAPILog.LogEntry();

            // An empty path asks for the lookup; if that also finds nothing the path stays empty,
            // m_sConfigFile keeps its value ("" for a new manager), and Load then falls back to
            // the built-in default XML.
            if (sConfigFile.Length == 0)
            {
                sConfigFile = LocateValidConfigFile();
            }

            if (sConfigFile.Length > 0)
            {
                // A non-empty file name means that we should 
				// try to load file
                if (!File.Exists(sConfigFile))
                {
                    // A path that does not exist fails with code -1 before anything is parsed;
                    // located paths have already passed this check.
                    iErrCode = -1;
                    sErrMessage = "Failed to location configuration file '" + sConfigFile + "'";
                    ECMAPILog.LogExit();
                    return false;
                }
                m_sConfigFile = sConfigFile;
            }

            // Load appends to the existing holder list, so the Clear calls on failure leave the
            // manager with no holders rather than a partial set.
            if (!Load(ref iErrCode, ref sErrMessage))
            {
                m_ECMInterfaceHolders.Clear();
                ECMAPILog.LogExit();
                return false;
            }

            if (!IsValid(ref iErrCode, ref sErrMessage))
            {
                m_ECMInterfaceHolders.Clear();
                ECMAPILog.LogExit();
                return false;
            }
            // Only now are the implementation objects created; the result and error of the first
            // failing holder are returned as they are, and the list is not cleared on this
            // failure.
            bool retValue = m_ECMInterfaceHolders.Initialize(ref iErrCode, ref sErrMessage);
            ECMAPILog.LogExit();
            return retValue;
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public IECMInterface GetECMInterfaceForMethod(string sMethod)
        {
            ECMAPILog.LogEntry();
            if (m_ECMInterfaceHolders == null)
            {
                ECMAPILog.LogExit();
                return null;
            }
            IECMInterface retValue = m_ECMInterfaceHolders.GetECMInterfaceForMethod(sMethod);
            ECMAPILog.LogExit();
            return retValue;
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public IECMInterface CreateECMInterfaceForMethod(string sMethod)
        {
            ECMAPILog.LogEntry();
            // Create a new holder and return the interface...
            if (m_sXML.Length == 0)
            {
                // Before a successful parse there is no cached XML, so no instance can be built.
                ECMAPILog.LogExit();
                return null;
            }
            try
            {
                XmlDocument oDoc = new XmlDocument();
                // Each call parses the cached XML again and creates new holders and instances, so
                // the returned object is separate from the shared ones in m_ECMInterfaceHolders.
                oDoc.LoadXml(m_sXML);
                XmlNodeList oNodeList = oDoc.SelectNodes("ECMInterfaceMaps/ECMInterfaceMap");
                if (oNodeList != null)
                {
                    ECMInterfaceHolders oTempECMInterfaceHolders = new ECMInterfaceHolders();
                    // We got some nodes - loop through it.
                    foreach (XmlNode oNode in oNodeList)
                    {
                        ECMInterfaceHolder oECMInterfaceHolder = new ECMInterfaceHolder();
                        oECMInterfaceHolder.LoadFromDOM(oNode);
                        oTempECMInterfaceHolders.Add(oECMInterfaceHolder);
                    }
                    // The setup error is dropped here; a failed setup shows only as a null result.
                    int iErrCode = 0;
                    string sErrMessage = "";
                    if (!oTempECMInterfaceHolders.Initialize(ref iErrCode, ref sErrMessage))
                    {
                        ECMAPILog.LogExit();
                        return null;
                    }
                    // The same selection rule as the shared lookup applies: UseForAll first, then
                    // the first holder listing sMethod.
                    IECMInterface oECMInterface = oTempECMInterfaceHolders.GetECMInterfaceForMethod(sMethod);
                    if (oECMInterface != null)
                    {
                        oTempECMInterfaceHolders.Remove(oECMInterface);
                    }
                    ECMAPILog.LogExit();
                    return oECMInterface;
                }
            }
            catch (System.Exception)
            {
            }

            // Also reached after any exception, which is swallowed, so callers see only null.
            ECMAPILog.LogExit();
            return null;
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public bool CallAll_WireToAPI(ECM oECM)
        {
            ECMAPILog.LogEntry();
            // Walks holders in configuration order and stops at the first holder without an
            // instance or the first implementation returning false; implementations before that
            // point stay wired.
            foreach (ECMInterfaceHolder oECMInterfaceHolder in m_ECMInterfaceHolders)
            {
                IECMInterface oECMInterface = oECMInterfaceHolder.ECMInterface;
                if (oECMInterface == null)
                {
                    ECMAPILog.LogExit();
                    return false;
                }
                if (!oECMInterface.WireToAPI(m_magic, oECM))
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
        public bool CallAll_Initialize(IECM oECM, string sECMURL, bool serverSide, ref int iErrorCode, ref string sErrorMessage)
        {
            ECMAPILog.LogEntry();
            foreach (ECMInterfaceHolder oECMInterfaceHolder in m_ECMInterfaceHolders)
            {
                IECMInterface oECMInterface = oECMInterfaceHolder.ECMInterface;
                if (oECMInterface == null)
                {
                    ECMAPILog.LogExit();
                    return false;
                }
                // The error outputs are passed straight through, so the code and message are those
                // of the failing implementation; a holder without an instance returns false and
                // leaves them untouched.
                if (!oECMInterface.Initialize(m_magic, oECM, sECMURL, serverSide, ref iErrorCode, ref sErrorMessage))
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
        private bool Load(ref int iErrCode, ref string sErrMessage)
        {
            ECMAPILog.LogEntry();
            bool bRetValue = false;
            try
            {
                XmlDocument oDoc = new XmlDocument();
                // An empty path means no file was given or found; the built-in map is parsed and
                // its text cached in m_sXML.
                if (m_sConfigFile.Length == 0)
                {
                    string sXML = BuildDefaultXML();
                    oDoc.LoadXml(sXML);
                    m_sXML = sXML;
                }
                else
                {
                    oDoc.Load(m_sConfigFile);
                    // OuterXml is cached so CreateECMInterfaceForMethod can rebuild from the same
                    // content without reading the file again.
                    m_sXML = oDoc.OuterXml;
                }

                // Only ECMInterfaceMap elements directly under an ECMInterfaceMaps root are read;
                // a file with another root yields no holders yet still counts as loaded.
                XmlNodeList oNodeList = oDoc.SelectNodes("ECMInterfaceMaps/ECMInterfaceMap");
                if (oNodeList != null)
                {
                    // We got some nodes - loop through it.
                    foreach (XmlNode oNode in oNodeList)
                    {
                        ECMInterfaceHolder oECMInterfaceHolder = new ECMInterfaceHolder();
                        oECMInterfaceHolder.LoadFromDOM(oNode);
                        m_ECMInterfaceHolders.Add(oECMInterfaceHolder);
                    }
                }
                bRetValue = true;
            }
            catch (Exception e)
            {
                // Parse and file errors come back as code -1 with the exception message; holders
                // added before the error stay in the list until Initialize clears it.
                iErrCode = -1;
                sErrMessage = e.Message;
            }
            ECMAPILog.LogExit();
            return bRetValue;
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        private string BuildDefaultXML()
        {
            ECMAPILog.LogEntry();
            // The default maps one implementation with UseForAll set, which passes IsValid and
            // takes the GAC branch in FinishSetup.
            string sXML = "<?xml version=\"1.0\"?>";
            sXML += "<ECMInterfaceMaps>";
            sXML += "<ECMInterfaceMap ProgID=\"Agilent.ECMAPI.ECMInterfaceRDS.RDSHelperWrapper\" UseForAll=\"YES\">";
            sXML += "</ECMInterfaceMap>";
            sXML += "</ECMInterfaceMaps>";
            ECMAPILog.LogExit();
            return sXML;
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        private bool IsValid(ref int iErrCode, ref string sErrMessage)
        {
            ECMAPILog.LogEntry();

            // The outputs are reset first, so a successful validation returns code 0 and an empty
            // message.
            iErrCode = 0;
            sErrMessage = "";

            // Check for multiple UseForAll=YES
            int iCnt=0;
            foreach (ECMInterfaceHolder oECMInterfaceHolder in m_ECMInterfaceHolders)
            {
                if (oECMInterfaceHolder.UseForAll)
                {
                    iCnt++;
                }
            }
            // If there is more than one UseForAll=YES, bail out.
            if (iCnt>1)
            {
                // Two or more holders with UseForAll fail with MultipleUseForAll.
                ECMResource.GetInfo(ECMErrorCode.MultipleUseForAll, ref iErrCode, ref sErrMessage);
                ECMAPILog.LogExit();
                return false;
            }

            // If there is a UseForAll=YES as well as other
            // <ECMInterfaceMap> nodes bail out...
            if (iCnt == 1)
            {
                // A UseForAll holder must be the only holder: one UseForAll plus any second holder
                // fails with UseForAllInvalid.
                if (m_ECMInterfaceHolders.Count > 1)
                {
                    ECMResource.GetInfo(ECMErrorCode.UseForAllInvalid, ref iErrCode, ref sErrMessage);
                    ECMAPILog.LogExit();
                    return false;
                }
            }

            // If there are multiple interfaces configured, check whether the same 
            // method appears in more than one of them.  This is an error condition.
            if (m_ECMInterfaceHolders.Count > 1)
            {
                // Reached only without a UseForAll holder; checks every ordered pair of distinct
                // holders, so for A listing Open and Save and B listing Save, the pass over A
                // finds Save in B and reports MultipleSameMethod followed by ": Save"; a name
                // repeated within one holder's own list is not checked.
                foreach (ECMInterfaceHolder oECMInterfaceHolderSource in m_ECMInterfaceHolders)
                {
                    string[] arrMethods = oECMInterfaceHolderSource.Methods;
                    if (arrMethods == null)
                    {
                        continue;
                    }
                    // Loop through each method that is supported (listed) for this interface...
                    foreach (ECMInterfaceHolder oECMInterfaceHolderTarget in m_ECMInterfaceHolders)
                    {
                        if (oECMInterfaceHolderTarget != oECMInterfaceHolderSource)
                        {
                            foreach (String sMethod in arrMethods)
                            {
                                if (oECMInterfaceHolderTarget.SupportsMethod(sMethod))
                                {
                                    ECMResource.GetInfo(ECMErrorCode.MultipleSameMethod, ref iErrCode, ref sErrMessage);
                                    sErrMessage += ": " + sMethod;
                                    ECMAPILog.LogExit();
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            ECMAPILog.LogExit();
            return true;
        }
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        private string LocateValidConfigFile()
        {
            ECMAPILog.LogEntry();
            string sConfigFile = "";
            // We look in the following locations in the given order
            // to locate the ECMInterfaceMap.xml file

            // First, the directory this assembly was loaded from.
            sConfigFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The backslash is appended directly, so the path uses Windows separators.
            sConfigFile += @"\" + m_baseConfigFileName;
            if (File.Exists(sConfigFile))
            {
                ECMAPILog.LogExit();
                return sConfigFile;
            }

            // Next, the install path recorded in the registry.
            sConfigFile = "";
            try
            {
                RegistryKey oRegKey;
                // Opened read-only under HKEY_LOCAL_MACHINE; a missing key skips this step.
                oRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Example Vendor\\ECMAPI", false);
                if (oRegKey != null)
                {
                    object oValue;
                    oValue = oRegKey.GetValue("InstallPath");
                    if (oValue != null)
                    {
                        string sVal = oValue.ToString();
                        if (sVal.Length > 0)
                        {
                            // Adds a missing trailing backslash: an InstallPath of C:\App becomes
                            // C:\App\ECMInterfaceMap.xml.
                            if (!sVal.EndsWith(@"\"))
                            {
                                sVal += @"\";
                            }
                            sConfigFile = sVal + m_baseConfigFileName;
                            if ( File.Exists(sConfigFile))
                            {
                                ECMAPILog.LogExit();
                                return sConfigFile;
                            }
                        }
                    }
                    oRegKey.Close();

                }
            }
            catch (System.Exception)
            {
            }
            // Registry errors are swallowed; returning "" makes Initialize use the built-in
            // default map.
            ECMAPILog.LogExit();
            return "";
        }
        //------------------------------------------------
    }
}
