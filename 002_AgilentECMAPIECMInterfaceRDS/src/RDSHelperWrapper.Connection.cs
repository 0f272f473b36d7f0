/*
 * Each public method wraps the helper component's member of the same name. It first runs
 * IsCallValid, or IsPrivateKeyCallValid for calls that also carry a private key, and returns false
 * with the code and message that check already set. It then builds an object array that holds the
 * inputs first and then placeholders ("", false, 0 or null) of the result types, and hands the
 * array to CallHelper. CallHelper appends the error code and message slots, invokes the member
 * late-bound and copies the slots back into the same array. Each method then reads its results
 * from fixed indexes with Convert, and only after success. Methods with out parameters clear them
 * before the check, so every failure path leaves them at defaults.
 */
using System;

using Agilent.ECMAPI;


namespace Agilent.ECMAPI.ECMInterfaceRDS
{
  /// <summary>
  /// Connection, login, domain and miscellaneous members: logins and their sessions, domains, user
  /// IDs, the system error log, the server's clock, e-mail and the open/save file dialog.
  /// </summary>
  public partial class RDSHelperWrapper
  {
    /// <summary>
    /// Logs the user in; sOutputXML receives the login ticket (a LoginInfo element). A wrong name
    /// or password fails with -1, which the connection reports as LoginFailed.
    /// </summary>
    public bool Login(string sMagic, string sServerName, string sAccountName, string sDomainName,
                      string sUserName, string sPassword, string sLoginType, ref string sOutputXML,
                      ref int iErrorCode, ref string sErrorMessage)
    {
      // A refusal has already written iErrorCode and sErrorMessage, so the method only needs to
      // return false without touching the helper.
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Six inputs and a trailing "" at index 6 that comes back holding the login XML. CallHelper
      // adds two more slots for the code and message, so the helper is invoked with nine
      // arguments.
      object[] args = { sServerName, sAccountName, sDomainName, sUserName, sPassword, sLoginType, "" };
      if (!CallHelper("Login", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Read only after success. sOutputXML is ref and never reset, so on failure it keeps
      // whatever the caller passed in.
      sOutputXML = Convert.ToString(args[6]);
      return true;
    }

    /// <summary>
    /// Needs the private key as well as the token. It starts from an existing login ID and returns
    /// a new login ID, user ID and login XML.
    /// </summary>
    public bool LoginUsingLoginID(string sMagic, string sPrivateKey, string sLoginID, ref string sNewLoginID,
                                  ref string sNewUserID, ref string sOutputXML,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Index 0 is the only input; indexes 1, 2 and 3 are the result slots read below in that
      // order.
      object[] args = { sLoginID, "", "", "" };
      if (!CallHelper("LoginUsingLoginID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sNewLoginID = Convert.ToString(args[1]);
      sNewUserID = Convert.ToString(args[2]);
      sOutputXML = Convert.ToString(args[3]);
      return true;
    }

    /// <summary>
    /// The two inputs fill indexes 0 and 1, so the result slots start at index 2: the new user ID,
    /// then the XML.
    /// </summary>
    public bool LoginUsingUserID(string sMagic, string sPrivateKey, string sDomainID, string sUserID,
                                 ref string sNewUserID, ref string sOutputXML,
                                 ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, "", "" };
      if (!CallHelper("LoginUsingUserID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sNewUserID = Convert.ToString(args[2]);
      sOutputXML = Convert.ToString(args[3]);
      return true;
    }

    /// <summary>
    /// No result slot: the caller gets back only the return value and the error fields.
    /// </summary>
    public bool LogoutAndReleaseLicense(string sMagic, string sUserID, ref int iErrCode, ref string sErrMsg)
    {
      if (!IsCallValid(sMagic, ref iErrCode, ref sErrMsg))
      {
        return false;
      }
      object[] args = { sUserID };
      return CallHelper("LogoutAndReleaseLicense", args, ref iErrCode, ref sErrMsg);
    }

    public bool GetLoginXML(string sMagic, string sLoginID, ref string sOutParamsXML,
                            ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Index 1 is the result slot; on failure sOutParamsXML keeps its incoming value because it
      // is ref.
      object[] args = { sLoginID, "" };
      if (!CallHelper("GetLoginXML", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sOutParamsXML = Convert.ToString(args[1]);
      return true;
    }

    public bool IsLoginIDActive(string sMagic, string sLoginID, out bool bUserLoggedIn,
                                ref int iErrorCode, ref string sErrorMessage)
    {
      // Set before the check, so a refused or failed call reads as not logged in as well as
      // returning false.
      bUserLoggedIn = false;
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The false placeholder gives the helper a boolean slot to write into; Convert.ToBoolean
      // reads it back from index 1.
      object[] args = { sLoginID, false };
      if (!CallHelper("IsLoginIDActive", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      bUserLoggedIn = Convert.ToBoolean(args[1]);
      return true;
    }

    /// <summary>
    /// Records activity on the login; sLastActivity receives the time the server recorded.
    /// </summary>
    public bool UpdateActivity(string sMagic, string sDomainID, string sUserID, string sLoginID,
                               out string sLastActivity, ref int iErrorCode, ref string sErrorMessage)
    {
      // Cleared first so sLastActivity is "" whenever the method returns false.
      sLastActivity = "";
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, sUserID, sLoginID, "" };
      if (!CallHelper("UpdateActivity", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sLastActivity = Convert.ToString(args[3]);
      return true;
    }

    /// <summary>
    /// Returns the account's password and lock state in six out values. Each is reset to false, ""
    /// or 0 before the check, so every early return leaves defaults.
    /// </summary>
    public bool ValidateUser(string sMagic, string sDomainName, string sUserName, string sPassword,
                             string sNTDomainName, out bool userMustChangePwd, out string userLastPwdChangeDate,
                             out int userPwdExpirationDays, out int badLoginAttempts, out bool isDisabled,
                             out string fullName, ref int iErrorCode, ref string sErrorMessage)
    {
      userMustChangePwd = false;
      userLastPwdChangeDate = "";
      userPwdExpirationDays = 0;
      badLoginAttempts = 0;
      isDisabled = false;
      fullName = "";
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Four inputs, then six placeholders whose types match the conversions below. For example,
      // index 6 becomes userPwdExpirationDays and index 7 becomes badLoginAttempts.
      object[] args = { sDomainName, sUserName, sPassword, sNTDomainName, false, "", 0, 0, false, "" };
      if (!CallHelper("ValidateUser", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      userMustChangePwd = Convert.ToBoolean(args[4]);
      userLastPwdChangeDate = Convert.ToString(args[5]);
      userPwdExpirationDays = Convert.ToInt32(args[6]);
      badLoginAttempts = Convert.ToInt32(args[7]);
      isDisabled = Convert.ToBoolean(args[8]);
      fullName = Convert.ToString(args[9]);
      return true;
    }

    /// <summary>
    /// Guarded by the private key. On failure sDomainID keeps its incoming value.
    /// </summary>
    public bool GetDomainIDForUserID(string sMagic, string sPrivateKey, string sUserID, ref string sDomainID,
                                     ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, sPrivateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sUserID, "" };
      if (!CallHelper("GetDomainIDForUserID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sDomainID = Convert.ToString(args[1]);
      return true;
    }

    /// <summary>
    /// The name of the domain with that ID, or of the domain that the object with that ID (the ECM
    /// passes a document's ID) belongs to.
    /// </summary>
    public bool GetDomainName(string sMagic, string sDomainID, ref string sDomainName,
                              ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { sDomainID, "" };
      if (!CallHelper("GetDomainName", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sDomainName = Convert.ToString(args[1]);
      return true;
    }

    public bool GetDomainNames(string sMagic, bool bExcludeBelvarexDomain, ref string[] aDomainNames,
                               ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // The result slot starts as null rather than a typed placeholder, since there is no empty
      // value for the array to carry.
      object[] args = { bExcludeBelvarexDomain, null };
      if (!CallHelper("GetDomainNames", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // A direct cast, unlike the Convert calls elsewhere. A value that is not a string array
      // throws InvalidCastException, and a slot the helper left null sets aDomainNames to null.
      aDomainNames = (string[])args[1];
      return true;
    }

    /// <summary>
    /// sCompoundUserID receives "userID;comment", the form that ParseUserID splits.
    /// </summary>
    public bool GetCompoundUserID(string sMagic, string sUserID, ref string sCompoundUserID,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Index 1 receives the compound ID; the input user ID is passed through unchanged.
      object[] args = { sUserID, "" };
      if (!CallHelper("GetCompoundUserID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      sCompoundUserID = Convert.ToString(args[1]);
      return true;
    }

    /// <summary>
    /// Each of the five out values is cleared first. Slots 1 to 5 return the domain name, user
    /// name, full name, user GUID and activity ID, in that order.
    /// </summary>
    public bool ParseUserID(string sMagic, string userID, out string domainName, out string userName,
                            out string fullName, out string userGUID, out string userActivityID,
                            ref int iErrorCode, ref string sErrorMessage)
    {
      domainName = "";
      userName = "";
      fullName = "";
      userGUID = "";
      userActivityID = "";
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { userID, "", "", "", "", "" };
      if (!CallHelper("ParseUserID", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      domainName = Convert.ToString(args[1]);
      userName = Convert.ToString(args[2]);
      fullName = Convert.ToString(args[3]);
      userGUID = Convert.ToString(args[4]);
      userActivityID = Convert.ToString(args[5]);
      return true;
    }

    /// <summary>
    /// Logs an error in the system error log: an entry of the same application, number and
    /// description is counted again (isNewError false), otherwise one is added. The ECM caller
    /// judges the call by iErrorCode only.
    /// </summary>
    public bool AddSystemErrorLog(string sMagic, string privateKey, string applicationName, string computerName,
                                  int errorNumber, string errorDescription, string errorTimeIn,
                                  out bool isNewError, out int errorID, out string errorTimeOut, out int errorCount,
                                  ref int iErrorCode, ref string sErrorMessage)
    {
      // Cleared before the key check. A refused call leaves isNewError false, errorID 0,
      // errorTimeOut "" and errorCount 0.
      isNewError = false;
      errorID = 0;
      errorTimeOut = "";
      errorCount = 0;
      if (!IsPrivateKeyCallValid(sMagic, privateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Five inputs, then four result slots at indexes 5 to 8. errorNumber is boxed as an int so
      // it travels by-ref like every other slot.
      object[] args = { applicationName, computerName, errorNumber, errorDescription, errorTimeIn, false, 0, "", 0 };
      if (!CallHelper("AddSystemErrorLog", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      isNewError = Convert.ToBoolean(args[5]);
      errorID = Convert.ToInt32(args[6]);
      errorTimeOut = Convert.ToString(args[7]);
      errorCount = Convert.ToInt32(args[8]);
      return true;
    }

    /// <summary>
    /// Takes an errorID, a time and a count of the kind AddSystemErrorLog returns, and is guarded
    /// by the private key. It has no result slot.
    /// </summary>
    public bool UpdateSystemErrorLogEntry(string sMagic, string privateKey, int errorID, string errorTime,
                                          int errorCount, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsPrivateKeyCallValid(sMagic, privateKey, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      object[] args = { errorID, errorTime, errorCount };
      return CallHelper("UpdateSystemErrorLogEntry", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// data receives the server's current time in UTC as "yyyy-MM-dd HH:mm:ss".
    /// </summary>
    public bool GetServerGMTDate(string sMagic, string sDomainID, string sUserID, out string data,
                                 ref int iErrorCode, ref string sErrorMessage)
    {
      // Cleared first so data is "" whenever the method returns false.
      data = "";
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Index 2 carries the server time back as a string; the domain and user IDs are inputs only.
      object[] args = { sDomainID, sUserID, "" };
      if (!CallHelper("GetServerGMTDate", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      data = Convert.ToString(args[2]);
      return true;
    }

    public bool SendBelvaRexEmail(string sMagic, string sDomainID, string sUserID, string sToEmail,
                                  string sSubject, string sBody, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // All five values are inputs and there is no result slot; success shows only in the return
      // value.
      object[] args = { sDomainID, sUserID, sToEmail, sSubject, sBody };
      return CallHelper("SendBelvaRexEmail", args, ref iErrorCode, ref sErrorMessage);
    }

    /// <summary>
    /// The server's open (iDialogType 1) or save (2) file dialog. configXML is the LCDFInfo that
    /// names the starting folder; resultsXML receives an LCDFInfo with a File (ID, Name, ...) per
    /// chosen file, or "" when the dialog was cancelled.
    /// </summary>
    public bool OpenDialogXML(string sMagic, string sServerName, string sDomainID, string sUserID,
                              int iDialogType, string initXML, string configXML, ref string resultsXML,
                              ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // iDialogType is passed on as given, and index 6 is the result slot. An empty resultsXML
      // after a true return means the dialog was cancelled, not that the call failed.
      object[] args = { sServerName, sDomainID, sUserID, iDialogType, initXML, configXML, "" };
      if (!CallHelper("OpenDialogXML", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      // Read only after success; on failure resultsXML keeps the value the caller passed in.
      resultsXML = Convert.ToString(args[6]);
      return true;
    }
  }
}
