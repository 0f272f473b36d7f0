/*
 * Wraps a COM RDSHelper component, created late-bound by ProgID, behind the IECMInterface contract
 * used by the ECM API. Callers first construct the wrapper and then supply an IECM through a
 * constructor, the ECM property or WireToAPI. That IECM serves as the factory for the info,
 * resource and exception objects the wrapper fills. Public entry points such as WireToAPI,
 * GetDefaultDomainName and GetFolderInfos compare an sMagic argument against m_magic and report
 * results through a bool return plus ref error code and message. The internal loaders copy
 * record-set cells, stored as a two-dimensional array indexed [column, row], into IFolderInfo or
 * IFileInfo objects. Mapping methods translate configuration-type enums to and from RDS integer
 * codes.
 */
using System;
using System.Reflection;
using System.IO;

using Agilent.ECMAPI;


namespace Agilent.ECMAPI.ECMInterfaceRDS
{
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
  System.Runtime.InteropServices.ComVisible(true)]
  public partial class RDSHelperWrapper : IECMInterface
  {
    private const string cPrivateKey = "{B1410DE1-4EE3-4B25-AD15-674E55C7823C}";
    /// <summary>
    /// Value that WireToAPI, GetDefaultDomainName and GetFolderInfos compare their sMagic argument
    /// against. The wrapper also passes it to its own helper calls and to the CustomSet_ setters of
    /// the info objects it fills.
    /// </summary>
    private const string m_magic = "71B847E1-4CD7-4759-BA11-4256FE313EE3";
    private const string m_fileRestrictionsMagic = "D3D148E7-8BD4-445A-A56E-5DD27D73CACC";

    private const int FK_STRING = 0;
    private const int FK_NUMBER = 1;
    private const int FK_BOOLEAN = 2;
    private const int FK_DATETIME = 3;
    private const int FK_COMMENT = 4;
    private const int FK_CUSTOM = 5;

    /// <summary>
    /// Factory for every resource, exception and info object the wrapper creates. Both constructors
    /// allow it to be null, so it must be assigned before any method that builds error info or info
    /// objects runs.
    /// </summary>
    private IECM m_ecm = null;
    private IECMConnection m_connection = null;

    /// <summary>
    /// True only after a constructor created the RDSHelper instance. While it is false,
    /// GetFolderInfos returns false without filling the ref error arguments.
    /// </summary>
    private bool m_isValid = false;
    /// <summary>
    /// Both constructors start this false; IsInitialized reports it.
    /// </summary>
    private bool m_isInitialized = false;

    /// <summary>
    /// The COM type found by ProgID and the instance created from it.
    /// </summary>
    private Type m_typeRDSHelper = null;
    private Object m_oRDSHelper = null;

    private string m_serverURL = null;

    //Used when being wrapped in an ASP page (due to some RDSHelper.DLL limitations)
    private CBOWrapper m_CBOWrapper = null;
    /// <summary>
    /// GetDefaultDomainName invokes a method on m_CBOObject through m_typeCBO by reflection, so
    /// both must be set before that call.
    /// </summary>
    private Type m_typeCBO = null;
    private Object m_CBOObject = null;
    private bool m_isServerSide = false;

    #region "Properties"

    /// <summary>
    /// Assigns m_ecm directly, without the sMagic comparison that WireToAPI makes.
    /// </summary>
    public IECM ECM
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

    public IECMConnection ECMConnection
    {
      get
      {
        return m_connection;
      }
      set
      {
        m_connection = value;
      }
    }

    public string ServerURL
    {
      get
      {
        return m_serverURL;
      }
      set
      {
        m_serverURL = value;
      }
    }
    #endregion

    #region "constructors"

    /// <summary>
    /// Tries the primary ProgID and then the alternate one. Any exception is swallowed, so
    /// construction never fails, and callers must check IsValid to learn whether a component was
    /// found. m_ecm stays null here until ECM or WireToAPI supplies it.
    /// </summary>
    public RDSHelperWrapper()
    {
      m_ecm = null;
      m_isValid = false;
      m_isInitialized = false;

      ServerURL = "";

      try
      {
        string sProgID = "ECMAPIRDSHelper.RDSHelper";
        // A null result here sends the constructor on to the alternate ProgID.
        m_typeRDSHelper = ProgIdActivator.GetTypeFromProgID(sProgID);

        // test for use of the alternate version of RDSHelper
        if (m_typeRDSHelper == null)
        {
          sProgID = "ECMAPIRDSHelper.CppRDSHelper";
          m_typeRDSHelper = ProgIdActivator.GetTypeFromProgID(sProgID);
        }

        if (m_typeRDSHelper != null)
        {
          // m_isValid becomes true only when a non-null COM instance comes back; an exception
          // thrown here leaves it false.
          m_oRDSHelper = Activator.CreateInstance(m_typeRDSHelper);
          if (m_oRDSHelper != null)
          {
            m_isValid = true;
          }//RDSHelper object instanciation
        }//RDSHelper COM component creation
      }
      catch
      {
        //eat the error
      }
    }

    /// <summary>
    /// Stores the given IECM but tries only the primary ProgID, not the alternate one; failures are
    /// swallowed as in the parameterless constructor.
    /// </summary>
    public RDSHelperWrapper(IECM ecm)
    {
      m_ecm = ecm;
      m_isValid = false;
      m_isInitialized = false;

      ServerURL = "";

      try
      {
        string sProgID = "ECMAPIRDSHelper.RDSHelper";
        m_typeRDSHelper = ProgIdActivator.GetTypeFromProgID(sProgID);
        if (m_typeRDSHelper != null)
        {
          m_oRDSHelper = Activator.CreateInstance(m_typeRDSHelper);
          if (m_oRDSHelper != null)
          {
            m_isValid = true;
          }//RDSHelper object instantiation
        }//RDSHelper COM component creation
      }
      catch
      {
        //eat the error
      }
    }
    #endregion

    #region "Custom Interface Methods"
    /// <summary>
    /// This method is the central wiring routine to associate a new ECM 
    /// API object instance to the EnterpriseComponents control.
    /// </summary>
    /// <param name="oECM">ECM API Object instance</param>
    /// <returns>true or false</returns>
    public bool WireToAPI(string sMagic, IECM oECM)
    {
      // On a mismatch m_ecm keeps its previous value and the caller only gets false.
      if (sMagic != m_magic)
      {
        //don't do anything
        return false;
      }
      m_ecm = oECM;

      return true;
    }

    /// <summary>
    /// Get the default ("original") chunksize from a specific user configuration
    /// </summary>
    /// <param name="sDomainID">ECM Domain in which <paramref name="sUserID"/> exists</param>
    /// <param name="sUserID">ECM user that has a user configuration</param>
    /// <param name="iChunkSize">returned chunk size in bytes</param>
    /// <param name="iErrorCode">returned error code</param>
    /// <param name="sErrorMessage">returned error message</param>
    /// <returns>true or false</returns>
    public bool GetDefaultChunkSize(string sMagic, string sDomainID, string sUserID,
                                           ref int iChunkSize,
                                           ref int iErrorCode, ref string sErrorMessage)
    {
      // Reads the user configuration named LCDF_PER_PAGE. iChunkSize changes only when the lookup
      // succeeds and its value parses as an int. For example, "4096" sets 4096. "abc" makes
      // Convert.ToInt32 throw, which is swallowed, so iChunkSize keeps the caller's value while
      // the method still returns true. An empty value also leaves it unchanged.
      IUserConfiguration oConfig = m_ecm.Factory_IUserConfiguration();
      bool b = GetUserConfiguration(m_magic, sDomainID, sUserID, "LCDF_PER_PAGE", oConfig, ref iErrorCode, ref sErrorMessage);
      if (b)
      {
        string s = oConfig.Value;
        if (s.Length > 0)
        {
          try
          {
            iChunkSize = Convert.ToInt32(s);
          }
          catch (System.Exception)
          {
          }
        }
      }

      return b;
    }

    public bool GetDefaultDomainName(string sMagic, ref string sDefaultDomainName, ref int iErrorCode, ref string sErrorMessage)
    {
      if (sMagic != m_magic)
      {
        //don't do anything
        IECMResource oResource = m_ecm.Factory_IECMResource();
        // Fills the caller's error code and message from the resource table, using DOMAIN_CODE
        // plus UNKNOWN_ERROR as the lookup key.
        oResource.GetInfoExt(ECMErrorCode.DOMAIN_CODE + (int)ECMErrorCode.UNKNOWN_ERROR, ref iErrorCode, ref sErrorMessage);
        return false;
      }

      // Late-bound call with no arguments. A null return yields false without touching iErrorCode
      // or sErrorMessage.
      Object oRetVal = m_typeCBO.InvokeMember("GetBelvaRexDomainName",
      BindingFlags.InvokeMethod, null,
      m_CBOObject, null);

      if (oRetVal != null)
      {
        sDefaultDomainName = oRetVal.ToString();
        return true;
      }

      return false;
    }

    public bool GetFolderInfos(string sMagic, string sDomainID, string sUserID,
                               string sParentID, IFolderInfos oFolderInfos,
                               ref int iErrorCode, ref string sErrorMessage)
    {
      bool b;

      // This validity check comes before the magic check, so an invalid wrapper fails silently
      // even when sMagic is wrong.
      if (!m_isValid)
      {
        return false;
      }

      if (sMagic != m_magic)
      {
        //don't do anything
        IECMResource oResource = m_ecm.Factory_IECMResource();
        oResource.GetInfoExt(ECMErrorCode.DOMAIN_CODE + (int)ECMErrorCode.UNKNOWN_ERROR, ref iErrorCode, ref sErrorMessage);
        return false;
      }

      //What type of folder?
      int iTypeID = -1;
      // An empty parent ID selects the top level (0, locations). Otherwise the parent's own type
      // picks the child level one step down: parent type 0 lists cabinets, 1 lists drawers, and 2
      // or 3 list folders. For example, a parent of type 1 gives iTypeID 2, which calls
      // GetDrawers.
      if (sParentID.Length == 0)
      {
        iTypeID = 0;    //Locations
      }
      else
      {
        int iType = 0;
        if (!DetermineObjectTypeFromID(m_magic, sDomainID, sUserID, sParentID, ref iType, ref iErrorCode, ref sErrorMessage))
        {
          return false;
        }

        switch (iType)
        {
          case 0:
            iTypeID = 1;  //Cabinets
            break;
          case 1:
            iTypeID = 2;  //Drawers
            break;
          case 2:
          case 3:
            iTypeID = 3;  //Folders
            break;
          default:
            // Any other parent type, such as 4, is reported as ASSERTION_FAILED rather than
            // listed.
            IECMResource oResource = m_ecm.Factory_IECMResource();
            oResource.GetInfoExt(ECMErrorCode.DOMAIN_CODE + (int)ECMErrorCode.ASSERTION_FAILED, ref iErrorCode, ref sErrorMessage);
            return false;
        }
      }
      b = false;
      // iTypeID is always 0 to 3 at this point, so exactly one branch assigns b.
      switch (iTypeID)
      {
        case 0:
          b = GetLocations(m_magic, sDomainID, sUserID, oFolderInfos, ref iErrorCode, ref sErrorMessage);
          break;
        case 1:
          b = GetCabinets(m_magic, sDomainID, sUserID, sParentID, oFolderInfos, ref iErrorCode, ref sErrorMessage);
          break;
        case 2:
          b = GetDrawers(m_magic, sDomainID, sUserID, sParentID, oFolderInfos, ref iErrorCode, ref sErrorMessage);
          break;
        case 3:
          b = GetFolders(m_magic, sDomainID, sUserID, sParentID, oFolderInfos, ref iErrorCode, ref sErrorMessage);
          break;
      }
      // Guarantees a non-zero code and a non-empty message on failure, even when the helper that
      // failed left them blank. Reading sErrorMessage.Length requires the caller to pass a
      // non-null string.
      if (!b)
      {
        if (iErrorCode == 0)
        {
          iErrorCode = -1;
        }
        if (sErrorMessage.Length == 0)
        {
          sErrorMessage = "GetFolders or similar call failed";
        }
        return false;
      }
      return true;
    }
    #endregion

    #region internal methods

    /// <summary>
    /// Is the underlying RDSHelper DLL valid?
    /// </summary>
    /// <returns>true or false</returns>
    internal bool IsValid()
    {
      return m_isValid;
    }

    /// <summary>
    /// Has the underlying RDSHelper DLL been initialized?
    /// </summary>
    /// <returns>true or false</returns>
    internal bool IsInitialized()
    {
      return m_isInitialized;
    }

    /// <summary>
    /// Columns 0 and 1 hold the name and the display path. A null cell leaves the matching property
    /// unchanged. Unlike internalLoadLocationDetail, this variant does not set the object's ID.
    /// </summary>
    internal void internalLoadLocationDetailSINGLE(IFolderInfo oFolderInfo,
                                           /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Name(m_magic, sVal);
      }

      o = saRecordSet.GetValue(1, iIndex); //PGD (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Path(m_magic, sVal);  //"PGD" == Display Path
      }
      o = saRecordSet.GetValue(2, iIndex); //MAXFILES (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
      }
    }
    /// <summary>
    /// In this variant column 0 becomes the parent ID, whereas internalLoadCabinetDetail stores
    /// column 0 as the object's own ID. Columns 1 and 2 are the name and display path.
    /// </summary>
    internal void internalLoadCabinetDetailSINGLE(IFolderInfo oFolderInfo,
                                          /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //PCAB (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.ixParentID.StringValue = sVal;
      }


      o = saRecordSet.GetValue(1, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Name(m_magic, sVal);
      }

      o = saRecordSet.GetValue(2, iIndex); //PGD (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Path(m_magic, sVal);  //"PGD" == Display Path
      }
      o = saRecordSet.GetValue(3, iIndex); //MAXFILES (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
      }
    }

    /// <summary>
    /// Same layout as the cabinet variant: column 0 is the parent ID, column 1 the name and column
    /// 2 the display path.
    /// </summary>
    internal void internalLoadDrawerDetailSINGLE(IFolderInfo oFolderInfo,
                                         /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //PDRW (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.ixParentID.StringValue = sVal;
      }


      o = saRecordSet.GetValue(1, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Name(m_magic, sVal);
      }

      o = saRecordSet.GetValue(2, iIndex); //PGD (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Path(m_magic, sVal);  //"PGD" == Display Path
      }
      o = saRecordSet.GetValue(3, iIndex); //MAXFILES (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
      }
    }

    /// <summary>
    /// Same layout as the cabinet and drawer variants, with column 0 stored as the parent ID.
    /// </summary>
    internal void internalLoadFolderDetailSINGLE(IFolderInfo oFolderInfo,
                                         /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //PPRJ (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.ixParentID.StringValue = sVal;
      }


      o = saRecordSet.GetValue(1, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Name(m_magic, sVal);
      }

      o = saRecordSet.GetValue(2, iIndex); //PGD (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Path(m_magic, sVal);  //"PGD" == Display Path
      }
      o = saRecordSet.GetValue(3, iIndex); //MAXFILES (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
      }
    }

    /// <summary>
    /// Copies one row of a file record set into oFileInfo, column by column. Null cells are
    /// skipped. Numeric columns go through Convert.ToInt64, so a non-numeric cell throws a
    /// FormatException out to the caller, and setters already applied to earlier columns stay
    /// applied.
    /// </summary>
    internal void internalLoadFileDetailSINGLE(IFileInfo oFileInfo,
                                       /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //CREADATE (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_CreateDate(m_magic, sVal);
      }

      o = saRecordSet.GetValue(1, iIndex); //MODIDATE (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_ModifiedDate(m_magic, sVal);
      }

      o = saRecordSet.GetValue(2, iIndex); //FILESIZE (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        // For example, a cell holding 12345 becomes 12345L; an empty string would throw here.
        oFileInfo.CustomSet_FileSize(m_magic, Convert.ToInt64(sVal));
      }

      o = saRecordSet.GetValue(3, iIndex); //PERMLOCK (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        // Flag columns count as true only for the exact text "1". "0", "true" and "True" all give
        // false.
        if (sVal == "1")
        {
          oFileInfo.CustomSet_Permanent(m_magic, true);
        }
        else
        {
          oFileInfo.CustomSet_Permanent(m_magic, false);
        }
      }

      o = saRecordSet.GetValue(4, iIndex); //PBASE (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.ixID.StringValue = sVal;
      }

      o = saRecordSet.GetValue(5, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_OriginalName(m_magic, sVal);
      }

      o = saRecordSet.GetValue(6, iIndex); //REVISNUM (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_RevisionNumber(m_magic, Convert.ToInt64(sVal));
      }

      o = saRecordSet.GetValue(7, iIndex); //MAXREVIS (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_MaxRevisions(m_magic, Convert.ToInt64(sVal));
      }

      o = saRecordSet.GetValue(8, iIndex); //HASREVIS (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        if (sVal == "1")
        {
          oFileInfo.CustomSet_CanHaveRevisions(m_magic, true);
        }
        else
        {
          oFileInfo.CustomSet_CanHaveRevisions(m_magic, false);
        }
      }

      o = saRecordSet.GetValue(9, iIndex); //HASSIGN (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        if (sVal == "1")
        {
          oFileInfo.CustomSet_CanHaveSignatures(m_magic, true);
        }
        else
        {
          oFileInfo.CustomSet_CanHaveSignatures(m_magic, false);
        }
      }

      o = saRecordSet.GetValue(10, iIndex); //NUMBASIG (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_NumSignatures(m_magic, Convert.ToInt64(sVal));
      }

      o = saRecordSet.GetValue(11, iIndex); //CHECKSUM (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_CheckSum(m_magic, Convert.ToInt64(sVal));
      }

      o = saRecordSet.GetValue(12, iIndex); //COMMENT (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_Comment(m_magic, sVal);
      }

      o = saRecordSet.GetValue(13, iIndex); //CLIENTDIR (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_SourceFolder(m_magic, sVal);
      }

      o = saRecordSet.GetValue(14, iIndex); //CLIENTPC (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_SourceComputerName(m_magic, sVal);
      }

      o = saRecordSet.GetValue(15, iIndex); //REASON (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_UploadReason(m_magic, sVal);
      }

      o = saRecordSet.GetValue(16, iIndex); //JOBDATE (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_UploadDate(m_magic, sVal);
      }

      o = saRecordSet.GetValue(17, iIndex); //USERINFO (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_UploadUser(m_magic, sVal);
      }

      o = saRecordSet.GetValue(18, iIndex); //READONLY (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        if (sVal == "1")
        {
          oFileInfo.CustomSet_ReadOnly(m_magic, true);
        }
        else
        {
          oFileInfo.CustomSet_ReadOnly(m_magic, false);
        }
      }

      // The containing folder's ID. internalGetParentIDFromTypeAndID reads it back as a file's
      // parent.
      o = saRecordSet.GetValue(20, iIndex); //PDRW (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.ixFolderID.StringValue = sVal;
      }

      o = saRecordSet.GetValue(21, iIndex); //OWNER (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_OSOwnerAtUpload(m_magic, sVal);
      }

      o = saRecordSet.GetValue(22, iIndex); //OWNER_LOGIN (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_LoggedInUserAtUpload(m_magic, sVal);
      }

      o = saRecordSet.GetValue(23, iIndex); //LAST (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        if (sVal == "1")
        {
          oFileInfo.CustomSet_LatestRevision(m_magic, true);
        }
        else
        {
          oFileInfo.CustomSet_LatestRevision(m_magic, false);
        }
      }

      o = saRecordSet.GetValue(24, iIndex); //MD5CHECKSUM(RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_MD5Checksum(m_magic, sVal);
      }

      // Reset so the display-name step does not carry over the previous column's text.
      sVal = "";
      o = saRecordSet.GetValue(25, iIndex); //DISPLAYNAME(RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFileInfo.CustomSet_DisplayName(m_magic, sVal);
      }
    }

    /// <summary>
    /// Column 0 is the object's own ID, and columns 1 and 2 are the name and display path. Columns
    /// 3 and 4 are fetched but not assigned to oFolderInfo.
    /// </summary>
    internal void internalLoadLocationDetail(IFolderInfo oFolderInfo,
                                             /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //PLAB (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.ixID.StringValue = sVal;
      }

      o = saRecordSet.GetValue(1, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Name(m_magic, sVal);
      }

      o = saRecordSet.GetValue(2, iIndex); //PGD (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Path(m_magic, sVal);  //Display Path
      }
      
      o = saRecordSet.GetValue(3, iIndex); //MAXFILES (RDSHelper)
      o = saRecordSet.GetValue(4, iIndex);//NUMFILES
    }
    /// <summary>
    /// Column 0 is stored as the cabinet's own ID, followed by the name and display path.
    /// </summary>
    internal void internalLoadCabinetDetail(IFolderInfo oFolderInfo,
                                            /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //PCAB (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.ixID.StringValue = sVal;
      }


      o = saRecordSet.GetValue(1, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Name(m_magic, sVal);
      }

      o = saRecordSet.GetValue(2, iIndex); //PGD (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Path(m_magic, sVal);  //Display Path
      }
      o = saRecordSet.GetValue(3, iIndex); //MAXFILES (RDSHelper)
      o = saRecordSet.GetValue(4, iIndex);//NUMFILES
    }

    /// <summary>
    /// Column 0 is stored as the drawer's own ID, followed by the name and display path.
    /// </summary>
    internal void internalLoadDrawerDetail(IFolderInfo oFolderInfo,
                                           /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //PDRW (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.ixID.StringValue = sVal;
      }


      o = saRecordSet.GetValue(1, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Name(m_magic, sVal);
      }

      o = saRecordSet.GetValue(2, iIndex); //PGD (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Path(m_magic, sVal);  //Display Path
      }
      o = saRecordSet.GetValue(3, iIndex); //MAXFILES (RDSHelper)
      o = saRecordSet.GetValue(4, iIndex);//NUMFILES
    }

    /// <summary>
    /// Column 0 is stored as the folder's own ID, followed by the name and display path.
    /// </summary>
    internal void internalLoadFolderDetail(IFolderInfo oFolderInfo,
                                           /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //PPRJ (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.ixID.StringValue = sVal;
      }


      o = saRecordSet.GetValue(1, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Name(m_magic, sVal);
      }

      o = saRecordSet.GetValue(2, iIndex); //PGD (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Path(m_magic, sVal);  //Display Path
      }
      o = saRecordSet.GetValue(3, iIndex); //MAXFILES (RDSHelper)
      o = saRecordSet.GetValue(4, iIndex);//NUMFILES
    }

    /// <summary>
    /// Sets only the ID and the name, for record sets that carry just those two columns.
    /// </summary>
    internal void internalLoadFolderDetailChunk(IFolderInfo oFolderInfo,
                                           /* object[,] */System.Array saRecordSet, int iIndex)
    {
      string sVal = "";
      Object o = null;
      o = saRecordSet.GetValue(0, iIndex); //PPRJ (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.ixID.StringValue = sVal;
      }

      o = saRecordSet.GetValue(1, iIndex); //NAME (RDSHelper)
      if (o != null)
      {
        sVal = o.ToString();
        oFolderInfo.CustomSet_Name(m_magic, sVal);
      }
    }

    /// <summary>
    /// Copies each entry's FileID into an array in list order. GetFilesCheckoutState then fills the
    /// same pInfoList in place. A false return or any exception is turned into an ECM exception
    /// raised through ixDoThrowExt, so callers get no bool result. An empty list still makes the
    /// call, with a zero-length array.
    /// </summary>
    internal void internalGetFileStatesFromDatabase(string sDomainID, string sUserID,
            ref IFileStateInfoList pInfoList)
    {
      bool w_bError = false;
      int iError = 0;
      string sError = "";

      try
      {
        int numItems = pInfoList.ixCount;
        string[] saFileIDs = new string[numItems];

        int i;
        for (i = 0; i < numItems; i++)
        {
          IFileStateInfo oInfo = pInfoList.ixItem(i);
          string sID = oInfo.FileID;
          saFileIDs[i] = sID;
        }
        bool b = GetFilesCheckoutState(m_magic, sDomainID, sUserID,
                                                     saFileIDs, pInfoList,
                                                     ref iError, ref sError);
        if (!b)
        {
          // Passes iError and sError by reference to SetErrorDefaultsExt before they are copied
          // into the inner exception.
          IECMException e = m_ecm.Factory_IECMException();
          e.SetErrorDefaultsExt(ref iError, ref sError);
          w_bError = true;
        }
      }
      catch (System.Exception ex)
      {
        // Exceptions from the list or the checkout call become ASSERTION_FAILED, carrying the .NET
        // message.
        iError = (int)ECMErrorCode.ASSERTION_FAILED;
        sError = ex.Message;
        w_bError = true;
      }

      if (w_bError)
      {
        // The inner exception carries the code and message; the outer one is the object
        // ixDoThrowExt is called on. When w_bError is false the method simply returns.
        IECMException oExc = m_ecm.Factory_IECMException();
        IECMException oInner = m_ecm.Factory_IECMException();

        oInner.CustomSet_ECMCode(m_magic, iError);
        oInner.CustomSet_ECMMessage(m_magic, sError);
        oExc.ixDoThrowExt(oInner);
      }
    }

    /// <summary>
    /// Types 1 to 3 are looked up as folders and use ixParentID. Type 4 is looked up as a file and
    /// uses ixFolderID. Any other type, or a failed lookup, leaves sParentID as "", and the
    /// lookup's error code and message are discarded.
    /// </summary>
    internal void internalGetParentIDFromTypeAndID(string sDomainID, string sUserID, int nType, string sID, ref string sParentID)
    {
      sParentID = "";

      int iErrorCode = 0;
      string sErrorMessage = "";

      switch (nType)
      {
        case 1:
        case 2:
        case 3:
          {
            IFolderInfo oInfo = m_ecm.Factory_IFolderInfo();
            // The new info object is tied to this ECM instance before it is filled.
            oInfo.ixECMInstance = m_ecm;
            bool w_bSuccess = GetFolderDetails(m_magic, sDomainID, sUserID,
                                                              sID, oInfo,
                                                              ref iErrorCode, ref sErrorMessage);
            if (w_bSuccess)
            {
              IECMObjectID o = oInfo.ixParentID;
              if (o != null)
              {
                sParentID = o.StringValue;
              }
            }
            break;
          }
        case 4:
          {
            IFileInfo oInfo = m_ecm.Factory_IFileInfo();
            oInfo.ixECMInstance = m_ecm;
            bool w_bSuccess = GetFileDetails(m_magic, sDomainID, sUserID,
                                                          sID, oInfo,
                                                          ref iErrorCode, ref sErrorMessage);
            if (w_bSuccess)
            {
              IECMObjectID o = oInfo.ixFolderID;
              if (o != null)
              {
                sParentID = o.StringValue;
              }
            }
            break;
          }
        default:
          return;
      }//switch
    }
    #endregion

    #region private methods
    /// <summary>
    /// Booleans pass through unchanged, and an Int32 is true only when it equals 1. Null and any
    /// other type give false; for example, the string "1" or a 1 boxed as Int16 both give false.
    /// </summary>
    private bool ObjectReturnValueToBool(Object oRetVal)
    {
      if (oRetVal == null)
      {
        return false;
      }

      bool b = false;
      TypeCode t = Type.GetTypeCode(oRetVal.GetType());
      switch (t)
      {
        case System.TypeCode.Boolean:
          b = (bool)oRetVal;
          break;
        case System.TypeCode.Int32:
          if ((int)oRetVal == 1)
          {
            b = true;
          }
          else
          {
            b = false;
          }
          break;
      }//switch

      return b;
    }

    /// <summary>
    /// File maps to 1, Folder to 3, ReadOnly to 0 and Unknown to 4. Any other enum value also maps
    /// to 0. For these four members, MapRDSGlobalConfigurationType reverses the mapping.
    /// </summary>
    internal int MapGlobalConfigurationTypeToRDS(enumGlobalConfigurationType eType)
    {
      switch (eType)
      {
        case enumGlobalConfigurationType.eGlobalConfigurationFile:
          return 1;
        case enumGlobalConfigurationType.eGlobalConfigurationFolder:
          return 3;
        case enumGlobalConfigurationType.eGlobalConfigurationReadOnly:
          return 0;
        case enumGlobalConfigurationType.eGlobalConfigurationUnknown:
          return 4;
        default:
          return 0;
      }
    }
    /// <summary>
    /// ReadOnly maps to 3, LocalName to 1 and Unknown to 4. Anything else also maps to 4.
    /// MapRDSToLocalConfigurationType reverses this for the three named members.
    /// </summary>
    internal int MapLocalConfigurationTypeToRDS(enumLocalConfigurationType eType)
    {
      switch (eType)
      {
        case enumLocalConfigurationType.eLocalConfigurationReadOnly:
          return 3;
        case enumLocalConfigurationType.eLocalConfigurationLocalName:
          return 1;
        case enumLocalConfigurationType.eLocalConfigurationUnknown:
          return 4;
        default:
          return 4;
      }
    }

    /// <summary>
    /// Inverse of MapGlobalConfigurationTypeToRDS. An unlisted code, such as 2, falls back to
    /// ReadOnly.
    /// </summary>
    internal enumGlobalConfigurationType MapRDSGlobalConfigurationType(int iType)
    {
      switch (iType)
      {
        case 1:
          return enumGlobalConfigurationType.eGlobalConfigurationFile;
        case 3:
          return enumGlobalConfigurationType.eGlobalConfigurationFolder;
        case 0:
          return enumGlobalConfigurationType.eGlobalConfigurationReadOnly;
        case 4:
          return enumGlobalConfigurationType.eGlobalConfigurationUnknown;
        default: //BLANK_ITEM (-1), Other
          return enumGlobalConfigurationType.eGlobalConfigurationReadOnly;
      }
    }

    /// <summary>
    /// Inverse of MapLocalConfigurationTypeToRDS. Every unlisted code ends up as Unknown, the same
    /// result as 4.
    /// </summary>
    internal enumLocalConfigurationType MapRDSToLocalConfigurationType(int iType)
    {
      switch (iType)
      {
        case 3:
          return enumLocalConfigurationType.eLocalConfigurationReadOnly;
        case 1:
          return enumLocalConfigurationType.eLocalConfigurationLocalName;
        case 4:
          return enumLocalConfigurationType.eLocalConfigurationUnknown;
        default: //BLANK_ITEM (-1), NONE (0), GLOBAL (2), Other => use "default"
          return enumLocalConfigurationType.eLocalConfigurationUnknown;
      }
    }
    #endregion
  }
}
