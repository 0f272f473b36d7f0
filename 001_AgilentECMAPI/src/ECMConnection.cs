using System;
using System.Text;
using System.Threading;
using System.Xml;
using System.Runtime.InteropServices;

// for Excel 'ByRef'
// The ByRef keyword always requires an exact variable type match, it stumbles or does not recognize normally compatible input.
// E.g. when the output of a function is as: out Boolean data, passing in a bool variable leads to an error.
// The out attribute is not equal to ByRef.
#pragma warning disable 1570

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Represents a Connection to ECM Server
    /// Lets the user login to ECM Server, logout.
    /// Also has references to ECM Interface and EM Dispatch Interface.
    /// </summary>
    [GuidAttribute("CC70FF1C-16E8-4d63-A18A-F7473BF29601")]
    [ProgIdAttribute("Agilent.ECMAPI.ECMConnection"),
    ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class ECMConnection : IECMConnection, IECMConnection_api
    {
        #region Private members

        //
        // Internal Magic Key at Interface
        //
        private const string m_magic = "71B847E1-4CD7-4759-BA11-4256FE313EE3";
        /// <summary>
        /// Second key passed with the magic key to the login-ID and user-ID calls. The login-by-XML
        /// and logout paths pass only the magic key.
        /// </summary>
        private const string m_privateKey = "{B1410DE1-4EE3-4B25-AD15-674E55C7823C}";

        // Version of the saved XML format
        internal const uint CLASSVERSION = 1u;

        //--------------------------------------------------------------------
        //
        // Private Members
        //
        //--------------------------------------------------------------------

        // The ECM Interface Impl (remote .NET) that we are currently using, or null
        private IECMInterface m_ECMInterface = null;
        // The Login Info data structure that we received from the server, or null
        private CLoginInfo m_loginInfo;

        // Login Connection Status
        private bool m_connected;

        // The ECMAPI object that created us (to avoid circular ref problems, this is created 
        // outside if us)
        private ECM m_ecm;

        // Login Wrapper object
        private BelvaRexLoginWrapper m_LoginWrapper;

        // (string) Version of the config file used to login, or ""
        // (used so .Disconnect can know what to provide for logout name)
        private string m_configFileUsed = "";

        // For keeping your login ID active (if you need a login and want to leave your app up for a long time)
        private ThreadStart m_job_UpdateActivity = null;
        /// <summary>
        /// At most one keep-alive thread is referenced at a time. Starting a new one stops the old
        /// one first, and stopping always clears this reference.
        /// </summary>
        private Thread m_thread_UpdateActivity = null;
        /// <summary>
        /// Interval in seconds between keep-alive calls. It is multiplied by 1000 for Thread.Sleep,
        /// so values above about 2,147,483 seconds would overflow an int.
        /// </summary>
        private int m_updateActivityThreadSeconds = 100;  // every 100 secs update login.exe activity
        /// <summary>
        /// Shared by the caller's thread and the keep-alive thread, so their UpdateActivity calls
        /// never overlap.
        /// </summary>
        private object m_thisLock = new object(); // used for making Update... call exclusive, if both other thread and main thread are calling it

        // Use these two carefully, else the extra thread will never die
        private bool m_continueUpdateActivityLoop = false;


        //--------------------------------------------------------------------
        //
        // Properties
        //
        //--------------------------------------------------------------------

        public bool Connected
        {
            get
            {
                return m_connected;
            }
        }

        public string ServerURL
        {
            get
            {
                // Has no null check, unlike LoginXML. It relies on m_loginInfo never being null,
                // which holds because every reset here replaces it with a new CLoginInfo.
                return m_loginInfo.GetServerURL();
            }
        }

        public string ServerName
        {
            get
            {
                return m_loginInfo.GetServerName();
            }
        }

        public string DomainID
        {
            get
            {
                return m_loginInfo.GetDomainID();
            }
        }

        public string DomainName
        {
            get
            {
                return m_loginInfo.GetDomainName();
            }
        }

        public string UserID
        {
            get
            {
                return m_loginInfo.GetUserID();
            }
        }

        public string UserName
        {
            get
            {
                return m_loginInfo.GetUserName();
            }
        }

        public string LoginID
        {
            get
            {
                return m_loginInfo.GetLoginID();
            }
            set
            {
                // Writes straight into the login info, even while connected. Only a LoginXML set
                // is refused once connected.
                m_loginInfo.SetLoginID(value);
            }
        }

        public string LoginXML
        {
            get
            {
                string loginXml = "";
                // Returns "" rather than throwing when there is no login info.
                if (m_loginInfo != null)
                {
                    loginXml = m_loginInfo.GetOrigLoginXML();
                }
                return loginXml;
            }
            set
            {
                // Goes through internalSetLoginXML, so setting this while connected throws
                // AlreadyConnected.
                internalSetLoginXML(value);
            }
        }

        public ECM ECMInstance
        {
            get
            {
                return m_ecm;
            }
            set
            {
                m_ecm = value;
            }
        }

        public string IsSSL
        {
            get
            {
                return m_loginInfo.GetIsSSL();
            }
        }

        public string Port
        {
            get
            {
                return m_loginInfo.GetPort();
            }
        }

        /// <summary>
        /// These CustomSet_ members overwrite state directly and skip the connected checks done by
        /// Connect and internalSetLoginXML.
        /// </summary>
        public void CustomSet_Connected(bool value)
        {
            m_connected = value;
        }

        public void CustomSet_ServerURL(string value)
        {
            m_loginInfo.SetServerURL(value);
        }

        public void CustomSet_ServerName(string value)
        {
            m_loginInfo.SetServerName(value);
        }

        public void CustomSet_DomainID(string value)
        {
            m_loginInfo.SetDomainID(value);
        }

        public void CustomSet_DomainName(string value)
        {
            m_loginInfo.SetDomainName(value);
        }

        public void CustomSet_UserID(string value)
        {
            m_loginInfo.SetUserID(value);
        }

        public void CustomSet_UserName(string value)
        {
            m_loginInfo.SetUserName(value);
        }

        public void CustomSet_LoginID(string value)
        {
            m_loginInfo.SetLoginID(value);
        }

        public void CustomSet_LoginXML(string value)
        {
            // Goes straight to SetLoginInfo, so unlike the LoginXML setter it does not check the
            // connected flag and does not replace the login info object.
            m_loginInfo.SetLoginInfo(value);
        }

        public void CustomSet_IsSSL(string value)
        {
            m_loginInfo.SetIsSSL(value);
        }

        public void CustomSet_Port(string value)
        {
            m_loginInfo.SetPort(value);
        }

        internal CLoginInfo LoginInfo
        {
            get
            {
                return m_loginInfo;
            }
        }

        public IECM ixECMInstance
        {
            get
            {
                return ECMInstance;
            }
            set
            {
                // This cast throws InvalidCastException if the value is some other IECM
                // implementation.
                ECMInstance = (ECM)value;
            }
        }

        //--------------------------------------------------------------------
        //
        // Construction
        //
        //--------------------------------------------------------------------

        public ECMConnection()
        {
            ECMAPILog.LogEntry();

            m_loginInfo = new CLoginInfo();

            m_connected = false;
            m_ecm = null;

            m_ECMInterface = null;
            m_LoginWrapper = null;

            ECMAPILog.LogExit();
        }

        // Destructor cleans up thread and any others
        ~ECMConnection()
        {
            // Runs on the finalizer thread, so the abort can fail there. StopUpdateActivityThread
            // swallows that failure.
            StopUpdateActivityThread(true);
        }

        //--------------------------------------------------------------------
        //
        // Public Methods and Properties
        //
        //--------------------------------------------------------------------

        /// <summary>
        /// Connect using the login dialog, or "" if not connected.
        /// </summary>
        /// <param name="timeoutSeconds"></param>
        public void ConnectDialog(int timeoutSeconds)
        {
            ECMAPILog.LogEntry();

            bool good = false;
            int errco=0;
            string errms = "";

            bool throwErr = false;

            // We don't support controlling >1 of these at the same time
            if (m_connected)
            {
                ECMResource.GetInfo(ECMErrorCode.AlreadyConnected, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            try
            {
                // Drops any interface and wrapper left from an earlier session, so Disconnect
                // cannot choose the wrong logout path.
                if (m_ECMInterface != null)
                {
                    m_ECMInterface = null;
                }

                if (m_LoginWrapper != null)
                {
                    m_LoginWrapper = null;
                }

                // Create a new log info empty object.
                if (m_loginInfo != null )
                {
                    m_loginInfo = null;
                    m_loginInfo = new CLoginInfo();
                }

                m_LoginWrapper = new BelvaRexLoginWrapper();
                // The null test is defensive. It is IsValid that detects a login component that
                // failed to load.
                if (m_LoginWrapper == null || !m_LoginWrapper.IsValid())
                {
                    ECMResource.GetInfo(ECMErrorCode.CantCreateBelvaRexLogin, ref errco, ref errms);
                    throwErr = true;

                    m_LoginWrapper = null;  // to be sure
                }
                else
                {
                    m_LoginWrapper.SetTimeout(timeoutSeconds);

                    string loginXML = "";
                    // The empty config path means the dialog is always used; the second argument
                    // forces it to show.
                    good = m_LoginWrapper.LoginDialog("", true, ref loginXML, ref errco, ref errms);
                    if (good == true)
                    {
                        // Success!
                        m_connected = true;
                        m_loginInfo.SetLoginInfo(loginXML);
                    }
                    else if (errco != 0)
                    {
                        // Error!
                        throwErr = true;
                        if (errms.Length == 0)
                        {
                            errms = ECMResource.GetString(ECMErrorCode.LoginFailed);
                        }
                    }
                }
            }
            catch (ECMException ecmex)
            {
                errco = ecmex.ECMCode;
                errms = ecmex.ECMMessage;
                throwErr = true;
            }
            catch (System.Exception ex)
            {
                errco = (int)ECMErrorCode.GeneralException;
                errms = ex.Message;
                throwErr = true;
            }

            // Throw an error *outside* the try/catch block, so its not caught
            // by our own exception catching
            if (throwErr)
            {
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Connect using the NEW login config file LoginExeConfig
        /// </summary>
        /// <param name="timeoutSeconds"></param>
        public void ConnectUsingConfigFile(int timeoutSeconds, string configFile, bool showDialogIfNeeded)
        {
            ECMAPILog.LogEntry();

            bool good = false;
            int errco=0;
            string errms = "";

            bool throwErr = false;

            // We don't support controlling >1 of these at the same time
            if (m_connected)
            {
                ECMResource.GetInfo(ECMErrorCode.AlreadyConnected, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            try
            {
                if (m_ECMInterface != null)
                {
                    m_ECMInterface = null;
                }

                if (m_LoginWrapper != null)
                {
                    m_LoginWrapper = null;
                }

                // Create a new log info empty object.
                if (m_loginInfo != null )
                {
                    m_loginInfo = null;
                    m_loginInfo = new CLoginInfo();
                }

                // An empty path falls back to SSIDesktopLogin.dat in the TMP directory, for
                // example C:\Temp\SSIDesktopLogin.dat.
                if (configFile.Length == 0)
                {
                    // They didn't set it, must use default
                    string tmpDir = CMiscUtil.GetEnvTMPDir();
                    if (tmpDir.Length > 0)
                    {
                        configFile = tmpDir + @"\SSIDesktopLogin.dat";
                    }
                    else
                    {
                        ECMResource.GetInfo(ECMErrorCode.FileNotFound, ref errco, ref errms);
                        throwErr = true;
                    }
                }

                // A missing file is an error only when the dialog is not allowed. Otherwise the
                // wrapper may prompt the user.
                if (!throwErr && System.IO.File.Exists(configFile) == false && showDialogIfNeeded == false)
                {
                    ECMResource.GetInfo(ECMErrorCode.FileNotFound, ref errco, ref errms);
                    errms += ": " + configFile;
                    throwErr = true;
                }
                else if (!throwErr)
                {
                    m_LoginWrapper = new BelvaRexLoginWrapper();
                    if (m_LoginWrapper == null || !m_LoginWrapper.IsValid())
                    {
                        ECMResource.GetInfo(ECMErrorCode.CantCreateBelvaRexLogin, ref errco, ref errms);
                        throwErr = true;

                        m_LoginWrapper = null;  // to be sure
                    }
                    else
                    {
                        m_LoginWrapper.SetTimeout(timeoutSeconds);
                        string loginXML = "";
                        good = m_LoginWrapper.LoginDialog(configFile, showDialogIfNeeded, ref loginXML, ref errco, ref errms);
                        if (good == true)
                        {
                            // Success!
                            m_connected = true;
                            m_loginInfo.SetLoginInfo(loginXML);

                            // Remembered so DisconnectUsingConfigFile can find the same file when
                            // called with "".
                            m_configFileUsed = configFile;
                        }
                        else if (errco != 0)
                        {
                            // Error!
                            if (errco == -1)
                            {
                                ECMResource.GetInfo(ECMErrorCode.LoginFailed, ref errco, ref errms);
                                throwErr = true;
                            }
                            else
                            {
                                throwErr = true;
                                if (errms.Length == 0)
                                {
                                    errms = ECMResource.GetString(ECMErrorCode.LoginFailed);
                                }
                            }
                        }
                    }
                }
            }
            catch (ECMException ecmex)
            {
                errco = ecmex.ECMCode;
                errms = ecmex.ECMMessage;
                throwErr = true;
            }
            catch (System.Exception ex)
            {
                errco = (int)ECMErrorCode.GeneralException;
                errms = ex.Message;
                throwErr = true;
            }

            // Throw an error *outside* the try/catch block, so its not caught
            // by our own exception catching
            if (throwErr)
            {
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Connect (login) using the specified XML.
        /// </summary>
        /// <param name="loginXML"></param>
        public void Connect(string loginXML)
        {
            ECMAPILog.LogEntry();

            int errco=0;
            string errms = "";

            bool throwErr = false;

            // We don't support controlling >1 of these at the same time
            if (m_connected)
            {
                ECMResource.GetInfo(ECMErrorCode.AlreadyConnected, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            // Set up the temp log info object so that we can look at the data
            // inside the XML we were given
            CLoginInfo tempInfo = new CLoginInfo();
            // Parses into a temporary object, so bad XML leaves the current login info untouched.
            bool good = tempInfo.SetLoginInfoEx(loginXML, ref errco, ref errms);
            if (good == false)
            {
                ECMException.SetErrorDefaults(ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            // Required fields for logging in
            string domainName = tempInfo.GetDomainName();
            string servername = tempInfo.GetServerName();
            string userName = tempInfo.GetUserName();
            string password = tempInfo.GetPassword();
            string accountName = tempInfo.GetAccountName();
            string isSsl = tempInfo.GetIsSSL();
            string port = tempInfo.GetPort();
            string logintype = tempInfo.GetLoginType();  // E for Ecm, U for User
            // Login type E means ECM and U means User. An empty type defaults to U.
            if (logintype.Length == 0)
            {
                logintype = "U";
            }

            // Check that we at least have these.  All valid login mechanisms have them, but
            // we aren't *supposed* to but then change these if a given login
            // mechanism (via its switch) says otherwise
            if (domainName.Length == 0 || servername.Length == 0 ||
                userName.Length == 0 || password.Length == 0 || accountName.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.RequiredXMLMissing, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            string serverurl = tempInfo.GetServerURL();

            //
            // Login
            //
            try
            {
                if (m_ECMInterface != null)
                {
                    m_ECMInterface = null;
                }

                if (m_LoginWrapper != null)
                {
                    m_LoginWrapper = null;
                }

                if (m_loginInfo != null )
                {
                    m_loginInfo = null;
                    m_loginInfo = new CLoginInfo();
                }

                // Fails with NullReferenceException, reported as GeneralException, if ECMInstance was
                // never set.
                m_ECMInterface = m_ecm.CreateECMInterfaceForMethodAndInit("Login", serverurl, ref errco, ref errms);
                // A null interface with error code 0 is reported as -1, so a failure never reaches
                // the caller with code 0.
                if (m_ECMInterface == null || errco != 0)
                {
                    if (errco == 0)
                    {
                        errco = -1;
                    }
                    if (errms.Length == 0)
                    {
                        errms = ECMResource.GetString(ECMErrorCode.FailedToInitAPIWithServerURL);
                    }

                    throwErr = true;
                }
                else
                {
                    string output_xml="";
                    bool success = m_ECMInterface.Login(m_magic, 
                        servername, accountName, 
                        domainName, userName, password, 
                        logintype,
                        ref output_xml, ref errco, ref errms);

                    if (!success)
                    {
                        // -1 becomes LoginFailed. Any other non-zero code is kept, with
                        // LoginFailed filled in only when the code or message is empty.
                        if (errco == -1)
                        {
                            ECMResource.GetInfo(ECMErrorCode.LoginFailed, ref errco, ref errms);
                            throwErr = true;
                        }
                        else
                        {
                            if (errco == 0 || errms.Length == 0)
                            {
                                ECMResource.GetInfo(ECMErrorCode.LoginFailed, ref errco, ref errms);
                            }

                            throwErr = true;
                        }
                    }
                    else if (output_xml.Length == 0)
                    {
                        ECMResource.GetInfo(ECMErrorCode.LoginXMLFailedToCreate, ref errco, ref errms);
                        throwErr = true;
                    }
                    else
                    {
                        //  Fake up the login xml to have the account name we logged in with.
                        //  They may have actually logged in with "", which ECM normally
                        //  interprets as CIS_DEFAULT.  It would be nice to always know
                        //  who we logged in as, so we insert it into the login XML.
                        //
                        //  This circumvents a bug in ECM that modifies our original login
                        //  string, but doesn't provide us the modified version of it!
                        //  So if an app gets the login string and then logs back in later
                        //  from it, it could fail since was not really the original login
                        //  string...this avoids that problem as well.

                        // success!
                        m_connected = true;

                        bool good2;
                        // The second test always holds here, because output_xml was checked
                        // non-empty above and accountName was required non-empty.
                        if (output_xml.Length > 0 && accountName.Length > 0)
                        {
                            good2 = true;

                            //
                            // Other branches of this if are error conditions, so don't throw here for them.
                            // We can survive an error upading the AccountName in this case, its mostly a window
                            // dressing thing.
                            //
                            try
                            {
                                string tmpLoginXML = output_xml;
                                XmlDocument doc2;
                                XmlNode n2;

                                doc2 = new XmlDocument();
                                doc2.LoadXml(tmpLoginXML);

                                n2 = doc2.SelectSingleNode("LoginInfo/AccountName");
                                if (n2 != null)
                                {
                                    string accname = n2.InnerText;
                                    if (accname.Length > 0)
                                    {
                                        // The server's AccountName wins. The caller's account name
                                        // is added only when the server left it empty or absent.
                                        good2 = false; // already set by server, we cannot over write it
                                    }
                                }
                            }
                            catch
                            {
                                // continue, not a fatal error
                            }

                            // If parsing failed above, good2 is still true, and the insert below
                            // is tried and may fail quietly as well.
                            if (good2)
                            {
                                //
                                // Other branches of this if are error conditions, so don't throw here for them.
                                // We can survive an error upading the AccountName in this case, its mostly a window
                                // dressing thing.
                                //
                                try
                                {
                                    string tmpLoginXML = output_xml;
                                    XmlDocument doc2;
                                    XmlNode n2;

                                    doc2 = new XmlDocument();
                                    doc2.LoadXml(tmpLoginXML);

                                    n2 = doc2.SelectSingleNode("LoginInfo");
                                    if (n2 != null)
                                    {
                                        CMiscUtil.AddChildElement(doc2, n2, "AccountName", accountName);
                                        tmpLoginXML = doc2.InnerXml;

                                        output_xml = tmpLoginXML;

                                        // The stored original login XML includes the inserted
                                        // AccountName, so logging back in from LoginXML uses the
                                        // same account.
                                        tempInfo.SetOrigLoginXML(output_xml);
                                    }
                                }
                                catch
                                {
                                    // continue, not a fatal error
                                }
                            }
                        }

                        // The values from the request are written over the parsed server XML, so
                        // they win over anything the server returned.
                        tempInfo.SetLoginInfo(output_xml);
                        tempInfo.SetServerName(servername);
                        tempInfo.SetAccountName(accountName);  // in case it wasn't in XML (e.g. Login method: U)
                        tempInfo.SetDomainName(domainName);
                        tempInfo.SetUserName(userName);
                        tempInfo.SetPassword(password);

                        // We don't get these from the server, must copy them ourselves from the
                        // XML we were hired in with
                        tempInfo.SetIsSSL(isSsl);
                        tempInfo.SetPort(port);

                        // Save the log information
                        m_loginInfo.CopyFrom(tempInfo);

                        // AUDIT TRAIL
                        ActivityLog log = new ActivityLog(m_ecm, enumActivityLogType.AuditTrail);
                        string description = "User has logged in.";
                        string reason = "System generated entry.";
                        enumLogActivityType logactivitytype = enumLogActivityType.System; 
                        string logclientmachinename = System.Environment.MachineName;
                        string application = "";
                        string objectID = "";
                        enumLogObjectType logobjecttype = enumLogObjectType.None;
                        log.AddEntry(description, reason, logactivitytype, logclientmachinename, application, objectID, logobjecttype);

                        throwErr = false;
                    }
                }
            }
            catch (ECMException ecmex)
            {
                errco = ecmex.ECMCode;
                errms = ecmex.ECMMessage;
                throwErr = true;
            }
            catch (System.Exception ex)
            {
                errco = (int)ECMErrorCode.GeneralException;
                errms = ex.Message;
                throwErr = true;
            }

            // Throw an error *outside* the try/catch block, so its not caught
            // by our own exception catching
            if (throwErr)
            {
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            ECMAPILog.LogExit();
        }

        public void ConnectUsingExistingLoginID(string serverURL, string loginID)
        {
            ECMAPILog.LogEntry();

            int errco = 0;
            string errms = "";

            bool throwErr = false;

            // We don't support controlling >1 of these at the same time
            if (m_connected)
            {
                ECMResource.GetInfo(ECMErrorCode.AlreadyConnected, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            try
            {
                //
                // Create some empty objects for connecting
                //
                if (m_ECMInterface != null)
                {
                    m_ECMInterface = null;
                }

                if (m_LoginWrapper != null)
                {
                    m_LoginWrapper = null;
                }

                if (m_loginInfo != null )
                {
                    m_loginInfo = null;
                    m_loginInfo = new CLoginInfo();
                }



                //
                // Connect using existing Login ID to Get New XML
                //
                m_ECMInterface = m_ecm.CreateECMInterfaceForMethodAndInit("LoginUsingLoginID", serverURL, ref errco, ref errms);
                if (m_ECMInterface == null || errco != 0)
                {
                    if (errco == 0)
                    {
                        errco = -1;
                    }
                    if (errms.Length == 0)
                    {
                        errms = ECMResource.GetString(ECMErrorCode.FailedToInitAPIWithServerURL);
                    }

                    throwErr = true;
                }
                else
                {

                    string login_xml_notUsed = "";
                    string hostname_notUsed = "";
                    string output_xml = "";
                    // The two unused refs must still be passed, because the interface signature
                    // requires them.
                    bool success = m_ECMInterface.LoginUsingLoginID(
                    m_magic, m_privateKey,
                    loginID,
                    ref login_xml_notUsed,  // required by IDL, but not used in ECM UI API
                    ref hostname_notUsed,     // required by IDL, but not used in ECM UI API
                    ref output_xml,
                    ref errco,
                    ref errms);

                    if (!success)
                    {
                        if (errco == 0 || errms.Length == 0)
                        {
                            ECMResource.GetInfo(ECMErrorCode.LoginFailed, ref errco, ref errms);
                        }

                        throwErr = true;
                    }
                    else if (output_xml.Length == 0)
                    {
                        ECMResource.GetInfo(ECMErrorCode.LoginXMLFailedToCreate, ref errco, ref errms);
                        throwErr = true;
                    }
                    else
                    {
                        // Success!
                        CLoginInfo tempInfo = new CLoginInfo();
                        // Parses the server reply in a temporary object first. Invalid XML throws
                        // before any state changes.
                        bool good = tempInfo.SetLoginInfoEx(output_xml, ref errco, ref errms);
                        if (good == false)
                        {
                            ECMException.SetErrorDefaults(ref errco, ref errms);
                            ECMException.DoThrow(new ECMException(errco, errms));
                        }

                        // Save the login information
                        m_loginInfo.CopyFrom(tempInfo);

                        m_connected = true;
                        throwErr = false;
                    }
                }
            }
            catch (ECMException ecmex)
            {
                errco = ecmex.ECMCode;
                errms = ecmex.ECMMessage;
                throwErr = true;
            }
            catch (System.Exception ex)
            {
                errco = (int)ECMErrorCode.GeneralException;
                errms = ex.Message;
                throwErr = true;
            }

            // Throw an error *outside* the try/catch block, so its not caught
            // by our own exception catching
            if (throwErr)
            {
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            ECMAPILog.LogExit();
        }

        public void ConnectUsingExistingUserID(string serverURL, string userID)
        {
            ECMAPILog.LogEntry();

            int errco = 0;
            string errms = "";

            bool throwErr = false;

            // We don't support controlling >1 of these at the same time
            if (m_connected)
            {
                ECMResource.GetInfo(ECMErrorCode.AlreadyConnected, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            try
            {
                //
                // Create some empty objects for connecting
                //
                if (m_ECMInterface != null)
                {
                    m_ECMInterface = null;
                }

                if (m_LoginWrapper != null)
                {
                    m_LoginWrapper = null;
                }

                if (m_loginInfo != null )
                {
                    m_loginInfo = null;
                    m_loginInfo = new CLoginInfo();
                }


                //
                // Temp. ECM Interface used for finding a given UserName's Domain ID
                //
                IECMInterface tempDomain = null;
                // A short-lived interface used only to look up the domain. The real login uses a
                // second interface created below.
                tempDomain = m_ecm.CreateECMInterfaceForMethodAndInit("GetDomainIDForUserID", serverURL, ref errco, ref errms);
                if (tempDomain == null || errco != 0)
                {
                    if (errco == 0)
                    {
                        errco = -1;
                    }
                    if (errms.Length == 0)
                    {
                        errms = ECMResource.GetString(ECMErrorCode.FailedToInitAPIWithServerURL);
                    }

                    throwErr = true;
                }
                else
                {


                    bool success;
                    string domainID = "";

                    //
                    // Get domain ID for a given Windows user login name
                    //
                    success = tempDomain.GetDomainIDForUserID(m_magic, m_privateKey,
                        userID, ref domainID, ref errco, ref errms);
                    if (!success)
                    {
                        if (errco == 0 || errms.Length == 0)
                        {
                            ECMResource.GetInfo(ECMErrorCode.LoginFailed, ref errco, ref errms);
                        }

                        throwErr = true;
                    }
                    else
                    {

                        //
                        // Clean Up
                        //
                        tempDomain = null;

                        //
                        // Connect using the Domain ID and UserID to Get New XML
                        //
                        m_ECMInterface = m_ecm.CreateECMInterfaceForMethodAndInit("LoginUsingUserID", serverURL, ref errco, ref errms);
                        if (m_ECMInterface == null || errco != 0)
                        {
                            if (errco == 0)
                            {
                                errco = -1;
                            }
                            if (errms.Length == 0)
                            {
                                errms = ECMResource.GetString(ECMErrorCode.FailedToInitAPIWithServerURL);
                            }

                            throwErr = true;
                        }
                        else
                        {

                            string login_xml_notUsed = "";
                            string output_xml = "";
                            success = m_ECMInterface.LoginUsingUserID(
                                m_magic, m_privateKey,
                                domainID,
                                userID,
                                ref login_xml_notUsed,  // required by IDL, but not used in ECM UI API
                                ref output_xml,
                                ref errco,
                                ref errms);

                            if (!success)
                            {
                                if (errco == 0 || errms.Length == 0)
                                {
                                    ECMResource.GetInfo(ECMErrorCode.LoginFailed, ref errco, ref errms);
                                }

                                throwErr = true;
                            }
                            else if (output_xml.Length == 0)
                            {
                                ECMResource.GetInfo(ECMErrorCode.LoginXMLFailedToCreate, ref errco, ref errms);
                                throwErr = true;
                            }
                            else
                            {
                                // Success!
                                CLoginInfo tempInfo = new CLoginInfo();
                                bool good = tempInfo.SetLoginInfoEx(output_xml, ref errco, ref errms);
                                if (good == false)
                                {
                                    ECMException.SetErrorDefaults(ref errco, ref errms);
                                    ECMException.DoThrow(new ECMException(errco, errms));
                                }

                                // Save the login information
                                m_loginInfo.CopyFrom(tempInfo);

                                m_connected = true;
                                throwErr = false;
                            }
                        }
                    }
                }
            }
            catch (ECMException ecmex)
            {
                errco = ecmex.ECMCode;
                errms = ecmex.ECMMessage;
                throwErr = true;
            }
            catch (System.Exception ex)
            {
                errco = (int)ECMErrorCode.GeneralException;
                errms = ex.Message;
                throwErr = true;
            }

            // Throw an error *outside* the try/catch block, so its not caught
            // by our own exception catching
            if (throwErr)
            {
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Disconnect (Logout) 
        /// </summary>
        public void Disconnect()
        {
            ECMAPILog.LogEntry();

            bool good = false;
            int errco=0;
            string errms = "";

            bool throwErr = false;

            // Check we are connected first
            if (!m_connected)
            {
                ECMResource.GetInfo(ECMErrorCode.NotConnected, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }
            // Read before logout; the wrapper path sends this XML back to the login component.
            string login_xml = m_loginInfo.GetOrigLoginXML();
            if (login_xml.Length == 0)
            {
                // This cannot really happen unless the user uses > 1 thread in their 
                // own code, since we don't support that (yet).
                m_connected = false;
                ECMResource.GetInfo(ECMErrorCode.NotConnected, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            // Stop this thread.  Tell it to terminate so it doesn't kill us if we move
            // or close the network.... we don't need it anyway as
            // we aren't connected to anyone
            StopUpdateActivityThread(true);

            try
            {
                // The logout path follows how the session was made: interface logins first, then
                // wrapper logins, then neither.
                if (m_ECMInterface != null)
                {
                    // Use UserID from Login Info
                    string userid = m_loginInfo.GetUserID();
                    // A failure here throws but leaves m_connected true, so Disconnect can be
                    // tried again.
                    if (userid.Length == 0)
                    {
                        //
                        // No UserID - Looks like we are NOT Connected
                        //
                        ECMResource.GetInfo(ECMErrorCode.NotConnected, ref errco, ref errms);
                        throwErr = true;
                    }
                    else
                    {
                        //
                        // UserID exists - We are Connected!
                        // Use IECM interface to logout - ONLY if we are connected
                        //
                        good = m_ECMInterface.LogoutAndReleaseLicense(m_magic, userid, ref errco, ref errms);
                        if (!good)
                        {
                            if (errms.Length == 0)
                            {
                                ECMResource.GetInfo(ECMErrorCode.DisconnectFailed, ref errco, ref errms);
                            }
                            throwErr = true;
                        }
                        else
                        {
                            // AUDIT TRAIL
                            if (m_ecm != null)
                            {
                                ActivityLog logger = new ActivityLog(m_ecm, enumActivityLogType.AuditTrail);
                                string description = "User has logged out.";
                                string reason = "System generated entry.";
                                enumLogActivityType logactivitytype = enumLogActivityType.System;
                                string logclientmachinename = System.Environment.MachineName;
                                string application = "";
                                string objectID = "";
                                enumLogObjectType logobjecttype = enumLogObjectType.None;
                                logger.AddEntry(description, reason, logactivitytype, logclientmachinename, application, objectID, logobjecttype);
                            }

                            m_connected = false;
                            good = true;

                            // Notify ECM object we are up for grabs
                            if (m_ecm != null)
                            {
                                // This tells the ECM object the connection is free. It is called
                                // only after m_connected is cleared.
                                m_ecm.internalConnectionClosed();
                            }
                        }
                    }
                }
                else if (m_LoginWrapper != null)
                {
                    good = m_LoginWrapper.LogoutAndReleaseLicense(ref login_xml, ref errco, ref errms);
                    if (!good)
                    {
                        if (errms.Length == 0)
                        {
                            ECMResource.GetInfo(ECMErrorCode.DisconnectFailed, ref errco, ref errms);
                        }

                        throwErr = true;
                    }
                    else
                    {
                        // AUDIT TRAIL
                        if (m_ecm != null)
                        {
                            ActivityLog logger = new ActivityLog(m_ecm, enumActivityLogType.AuditTrail);
                            string description = "User has logged out.";
                            string reason = "System generated entry.";
                            enumLogActivityType logactivitytype = enumLogActivityType.System;
                            string logclientmachinename = System.Environment.MachineName;
                            string application = "";
                            string objectID = "";
                            enumLogObjectType logobjecttype = enumLogObjectType.None;
                            logger.AddEntry(description, reason, logactivitytype, logclientmachinename, application, objectID, logobjecttype);
                        }

                        m_connected = false;
                        good = true;

                        // Notify ECM object we are up for grabs
                        if (m_ecm != null)
                        {
                            m_ecm.internalConnectionClosed();
                        }
                    }
                }
                else
                {
                    // With no interface and no wrapper, for example after LoadState, the session
                    // is only marked closed locally. The server is not told.
                    m_connected = false;
                    good = true;

                    // Notify ECM object we are up for grabs
                    if (m_ecm != null)
                    {
                        m_ecm.internalConnectionClosed();
                    }
                }
            }
            catch (ECMException ecmex)
            {
                errco = ecmex.ECMCode;
                errms = ecmex.ECMMessage;
                throwErr = true;
            }
            catch (System.Exception ex)
            {
                errco = (int)ECMErrorCode.GeneralException;
                errms = ex.Message;
                throwErr = true;
            }

            // Throw an error *outside* the try/catch block, so its not caught
            // by our own exception catching
            if (throwErr)
            {
                ECMException.DoThrow(new ECMException(errco, errms));
            }


            ECMAPILog.LogExit();

        }

        /// <summary>
        /// Disconnect (Logout) 
        /// 
        /// Note that this does NOT do the same thing as Disconnect() when applied
        /// to a login config file login, which is why I cannot fold it into one function.
        /// 
        /// </summary>
        public void DisconnectUsingConfigFile(string configFile, out string loginXML)
        {
            loginXML = "";

            ECMAPILog.LogEntry();

            bool good = false;
            int errco=0;
            string errms = "";

            bool throwErr = false;

            // Check we are connected first
            if (!m_connected || m_LoginWrapper == null)
            {
                ECMResource.GetInfo(ECMErrorCode.NotConnected, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }
            if (m_LoginWrapper == null)
            {
                ECMResource.GetInfo(ECMErrorCode.MismatchedAPIUsage, ref errco, ref errms);
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            try
            {
                if (configFile.Length == 0)
                {
                    // See if we know the file name to use
                    configFile = m_configFileUsed;
                }

                // Returns the logout XML through loginXML. No audit entry is written on this path.
                good = m_LoginWrapper.LogoutConfig(configFile, ref loginXML, ref errco, ref errms);
                if (!good)
                {
                    ECMException.SetErrorDefaults(ref errco, ref errms);
                    throwErr = true;
                }
                else
                {
                    m_connected = false;
                    good = true;

                    // Notify ECM object we are up for grabs
                    if (m_ecm != null)
                    {
                        m_ecm.internalConnectionClosed();
                    }
                }
            }
            catch (ECMException ecmex)
            {
                errco = ecmex.ECMCode;
                errms = ecmex.ECMMessage;
                throwErr = true;
            }
            catch (System.Exception ex)
            {
                errco = (int)ECMErrorCode.GeneralException;
                errms = ex.Message;
                throwErr = true;
            }

            // Throw an error *outside* the try/catch block, so its not caught
            // by our own exception catching
            if (throwErr)
            {
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            ECMAPILog.LogExit();
        }


        /// <summary>
        /// Keep ECM login alive.  For instance, if a custom app sits and runs for a long time,
        /// keeping the window open, and doesn't actually do anything...the connection might time
        /// out.  Calling this once in a while as a keep-alive mechanism fixes it.
        /// </summary>
        public void UpdateActivity()
        {
            // Adding thread lock to this function to avoid multiple threads calling this function at the same time.
            // This is put in to address thread-safety of this function without adding locks within nested sub functions.
            lock (m_thisLock)
            {
                ECMAPILog.LogEntry();

                int errco = 0;
                string errms = "";
                bool throwErr = false;

                // Read before taking the interface. SetActivityTime below updates this copy, which
                // is then stored back.
                string logxml = LoginXML;
                try
                {

                    // m_ecm must be set. A null ECM surfaces as a general exception with code -1,
                    // not GeneralException.
                    IECMInterface ecm = m_ecm.GetValidatedECMInterfaceForMethod("UpdateActivity");

                    // Write the ECM session back to the Login Ticket
                    // The Login Server uses BH_UpdateLoginActivity to assign a new sessionGUID
                    // for the ECM session that was just created/logged in.

                    string serverXML = "";
                    // A false return or a non-zero code counts as failure, so a success flag with
                    // a non-zero code still throws.
                    if (ecm.UpdateActivity(m_magic,
                        DomainID, UserID, LoginID,
                        out serverXML,
                        ref errco, ref errms) == false || errco != 0)
                    {
                        ECMException.SetErrorDefaults(ref errco, ref errms);
                        ECMException.DoThrow(new ECMException(errco, errms));
                    }

                    BelvaRexLoginWrapper loginObj = new BelvaRexLoginWrapper();
                    loginObj = new BelvaRexLoginWrapper();
                    if (loginObj == null || !loginObj.IsValid())
                    {
                        ECMResource.GetInfo(ECMErrorCode.CantCreateBelvaRexLogin, ref errco, ref errms);
                        ECMException.DoThrow(new ECMException(errco, errms));
                    }
                    // Merges the server reply into the local login XML; only on success is the
                    // stored login info replaced.
                    bool good = loginObj.SetActivityTime(ref logxml, serverXML, ref errco, ref errms);
                    if (good == false)
                    {
                        ECMException.SetErrorDefaults(ref errco, ref errms);
                        throwErr = true; // cannot throw here or we will screw up the ECM login IDs later
                    }
                    else
                    {
                        if (m_loginInfo != null)
                        {
                            m_loginInfo.SetLoginInfo(logxml);
                        }
                    }

                }
                catch (ECMException ecmex)
                {
                    errco = ecmex.ECMCode;
                    errms = ecmex.ECMMessage;
                    throwErr = true;
                }
                catch (System.Exception ex)
                {
                    errco = -1;
                    errms = ex.Message;
                    throwErr = true;
                }

                // Throw an error *outside* the try/catch block, so its not caught
                // by our own exception catching
                if (throwErr)
                {
                    // This throw happens inside the lock. The lock is still released on the way
                    // out.
                    ECMException.DoThrow(new ECMException(errco, errms));
                }

                ECMAPILog.LogExit();
            }
        }

        /// <summary>
        /// Save the connection state into a historical string for later LoadState(str)
        /// </summary>
        /// <returns></returns>
        public string SaveState()
        {
            return SaveToXML();
        }

        /// <summary>
        /// Save the results of a SaveState() call to put the object back in the same state
        /// it was before.
        /// </summary>
        /// <param name="state"></param>
        public void LoadState(string state)
        {
            LoadFromXML(state);
        }

        /// <summary>
        /// This will recalculate the login status of a script object that has been loaded
        /// from state.  E.g. if it was logged in when you saved it, now, its not logged in.
        /// 
        /// You still must use .Connect() manually.
        /// </summary>
        public void RecalculateConnectedStatus()
        {
            // Use UserID from Login Info
            string loginID = LoginID;
            if (loginID.Length > 0)
            {
                // Asks the server, so this needs ECMInstance set. Any ECM failure propagates to
                // the caller.
                m_connected = IsLoginIDActive();  // Is Login ID Active???
            }
            else
            {
                m_connected = false;
            }
        }

        /// <summary>
        /// Checks whether a given Login ID is currently active.
        /// </summary>
        /// <param name="loginID"></param>
        /// <returns></returns>
        public bool IsLoginIDActive(string loginID)
        {
            return m_ecm.IsLoginIDActive(loginID);

        }

        /// <summary>
        /// Checks whether the LoginID in this object is currently active.
        /// 
        /// Simple to remember API for calling the overloaded version of this 
        /// function.
        /// </summary>
        /// <returns></returns>
        public bool IsLoginIDActive()
        {
            return m_ecm.IsLoginIDActive(LoginID);
        }


        /// <summary>
        /// Save the state of the object as an XML string.  
        /// This save operation exludes some items that aren't usefully recoverable from
        /// later operations (session GUIDs).
        /// </summary>
        /// <returns></returns>
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();

            XmlDocument xmlDocument = new XmlDocument();

            SaveToDOM(xmlDocument, null);

            ECMAPILog.LogExit();

            // Returns the bare ECMConnection element as the whole document; LoadFromXML expects
            // exactly that root.
            return xmlDocument.InnerXml;
        }

        /// <summary>
        /// Reload the object using a XML string that the SaveToXML string provided.
        /// </summary>
        /// <param name="data"></param>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();

            XmlDocument xmlDocument = new XmlDocument();

            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(data);

            XmlNode configNode = xmlDocument.SelectSingleNode("ECMConnection");
            // A document without an ECMConnection root is ignored silently and leaves state
            // unchanged.
            if (configNode != null)
            {
                LoadFromDOM(configNode);
            }

            ECMAPILog.LogExit();
        }

        // Start a background thread that calls UpdateActivity() periodically.
        // Use this carefully, if you crash it can crash ECM connections in general
        public void StartUpdateActivityThread(int seconds)
        {
            try
            {
                if (IsUpdateActivityThreadRunning())
                {
                    StopUpdateActivityThread(true);
                }

                // Zero or negative intervals fall back to 100 seconds, the same as the field
                // default.
                if (seconds <= 0)
                {
                    // Just use the default time
                    seconds = 100;
                }

                m_updateActivityThreadSeconds = seconds;
                m_job_UpdateActivity = new ThreadStart(UpdateActivity_ThreadSafe);
                m_thread_UpdateActivity = new Thread(m_job_UpdateActivity);
                m_thread_UpdateActivity.Name = "ECMAPI UpdateActivity Thread";
                // The flag must be true before Start, or the loop would exit at once.
                m_continueUpdateActivityLoop = true;
                m_thread_UpdateActivity.Start();
            }
            catch
            {
                // Here for .NET 2.0 error only, see .NET 2.0 here:
                // http://msdn2.microsoft.com/en-us/library/8605hdhw.aspx
            }
        }

        /// <summary>
        /// Stop the background UpdateActivity thread.
        /// </summary>
        public void StopUpdateActivityThread(bool forceAbort)
        {
            try
            {
                // Cleared first, so a thread that is not aborted still leaves its loop after its
                // current sleep.
                m_continueUpdateActivityLoop = false;

                // If forced, kill it
                if (forceAbort && m_thread_UpdateActivity != null)
                {
                    // This can and does often fail in the
                    // ~ECMConnection destructor, but will still succeed from other 
                    // valid uses.  I think that in the dtor .NET has already
                    // torn down control over the threads that I assume still exist.
                    m_thread_UpdateActivity.Abort();
                }

                // The references are cleared even when the thread is not aborted. A still-sleeping
                // thread then runs unreferenced until it checks the flag.
                m_thread_UpdateActivity = null;
                m_job_UpdateActivity = null;
            }
            catch
            {
                // Here for .NET 2.0 error only, see .NET 2.0 here:
                // http://msdn2.microsoft.com/en-us/library/8605hdhw.aspx
            }
        }

        public bool IsUpdateActivityThreadRunning()
        {
            if (m_thread_UpdateActivity == null)
            {
                return false;
            }

            // With the stop flag cleared, the thread counts as not running even if it is still
            // alive in its sleep.
            if (m_continueUpdateActivityLoop == false)
            {
                return false;
            }

            if (m_thread_UpdateActivity.IsAlive)
            {
                return true;
            }

            return false;
        }

        private void UpdateActivity_ThreadSafe()
        {
            try
            {
                while (m_continueUpdateActivityLoop)
                {
                    // The thread sleeps before the first call, so the first keep-alive happens one
                    // full interval after start.
                    Thread.Sleep(m_updateActivityThreadSeconds * 1000);

                    // Checked again after the sleep, so a stop requested during the sleep skips
                    // the update.
                    if (!m_continueUpdateActivityLoop)
                    {
                        break;
                    }

                    // Any exception from UpdateActivity ends the loop through the outer catch. The
                    // thread then exits silently and is not restarted.
                    UpdateActivity();
                }
            }
            catch
            {
                // Here for .NET 2.0 error only, see .NET 2.0 here:
                // http://msdn2.microsoft.com/en-us/library/8605hdhw.aspx
            }
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Internal Method to force set of Login XML
        /// This is used by the Dispatch interface
        /// </summary>
        /// <param name="sXML"></param>
        internal void internalSetLoginXML(string sXML)
        {
            ECMAPILog.LogEntry();

            int errco=0;
            string errms = "";

            bool throwErr = false;

            try
            {
                // do not allow change of login properties after a valid login
                if (m_connected == true)
                {
                    ECMResource.GetInfo(ECMErrorCode.AlreadyConnected, ref errco, ref errms);
                    throwErr = true;
                }
                else
                {
                    // if already defined clear this first
                    if (m_loginInfo != null)
                    {
                        m_loginInfo = null;
                    }
                    
                    // refresh login xml related properties
                    m_loginInfo = new CLoginInfo();
                    // Replaces the whole login info, so values set earlier through CustomSet_ are
                    // discarded.
                    m_loginInfo.SetLoginInfo(sXML);
                }
            }
            catch (System.Exception ex)
            {
                errco = (int)ECMErrorCode.GeneralException;
                errms = ex.Message;
                throwErr = true;
            }

            // Throw an error *outside* the try/catch block, so its not caught
            // by our own exception catching
            if (throwErr)
            {
                ECMException.DoThrow(new ECMException(errco, errms));
            }

            ECMAPILog.LogExit();
        }

        internal bool SaveToDOM(
            XmlDocument doc,
            XmlNode parentNode)
        {
            ECMAPILog.LogEntry();

            XmlNode connectionNode = doc.CreateNode(XmlNodeType.Element, "ECMConnection", "");

            if (parentNode == null)
            {
                // With no parent node, the element becomes the document root; the document must
                // not already have one.
                doc.AppendChild(connectionNode);
            }
            else
            {
                parentNode.AppendChild(connectionNode);
            }

            // Version of this XML format
            CMiscUtil.AddChildElement(doc, connectionNode, "CLASSVERSION", CLASSVERSION.ToString());

            // Whether connection was active or not
            CMiscUtil.AddChildElement(doc, connectionNode, "Connected", m_connected.ToString());

            CMiscUtil.AddChildElement(doc, connectionNode, "ConfigFileUsed", m_configFileUsed);

            // Save the login data as well.  This is a big hunk of stuff.
            if (m_loginInfo != null)
            {
                // The child element name must match the "CLoginInfo" case in LoadFromDOM, or the
                // login data is skipped on load.
                m_loginInfo.SaveToDOM(doc, connectionNode);
            }

            ECMAPILog.LogExit();

            return true;

        }

        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();

            uint version = 0;
            string dataString;

            XmlNode n = node.SelectSingleNode("CLASSVERSION");
            if (n == null)
            {
                throw new Exception("Expected CLASSVERSION missing");
            }
            dataString = n.InnerText;
            // Throws FormatException or OverflowException on non-numeric text, and the state is
            // left unchanged.
            version = Convert.ToUInt32(dataString);

            // If this happens, its a backwards-incompatability problem between 
            // class versions
            if (version > CLASSVERSION)
            {
                throw new Exception("Attempted to load unsupported version");
            }

            //
            // Read entire node
            //
            if (node.HasChildNodes)
            {
                XmlNodeList childNodes = node.ChildNodes;

                for (int i = 0; i < childNodes.Count; i++)
                {
                    XmlNode n2 = childNodes[i];
                    string name = n2.Name;

                    switch (name)
                    {
                        case "Connected":
                            dataString = n2.InnerText.ToLower();
                            // Restores only the saved flag. Call RecalculateConnectedStatus to
                            // check it against the server.
                            m_connected = (dataString == "true" ? true : false);
                            break;

                        case "ConfigFileUsed":
                            dataString = n2.InnerText;
                            m_configFileUsed = dataString;
                            break;

                        case "CLoginInfo":
                            // Loaded into the existing object, so fields absent from the saved XML
                            // keep their current values.
                            if (m_loginInfo == null)
                            {
                                m_loginInfo = new CLoginInfo();
                            }

                            m_loginInfo.LoadFromDOM(n2);
                            break;
                    }
                }
            }

            ECMAPILog.LogExit();
            return true;

        }

        #endregion
    }
}

#pragma warning restore 1570
