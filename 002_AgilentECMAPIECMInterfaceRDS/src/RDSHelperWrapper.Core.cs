using System;
using System.Reflection;

using Agilent.ECMAPI;


namespace Agilent.ECMAPI.ECMInterfaceRDS
{
  /// <summary>
  /// Initialisation and the two routines every member goes through: the validity and token
  /// check, and the late-bound call into the helper component.
  /// </summary>
  public partial class RDSHelperWrapper
  {
    public bool Initialize(string sMagic, IECM oECM, string sECMURL, bool bServerSide, ref int iErrorCode, ref string sErrorMessage)
    {
      // m_ecm may still be null here, so the resource comes from the ECM passed in.
      IECMResource oResource = oECM.Factory_IECMResource();
      if (sMagic != m_magic)
      {
        oResource.GetInfoExt(ECMErrorCode.DOMAIN_CODE + (int)ECMErrorCode.UNKNOWN_ERROR, ref iErrorCode, ref sErrorMessage);
        return false;
      }
      m_ecm = oECM;
      m_connection = oECM.ixECMConnection;
      ServerURL = sECMURL;
      m_isServerSide = bServerSide;
      if (!m_isValid)
      {
        oResource.GetInfoExt(ECMErrorCode.FailedToCreateCOMWrapper, ref iErrorCode, ref sErrorMessage);
        return false;
      }

      try
      {
        if (m_CBOWrapper != null)
        {
          m_CBOWrapper.Dispose();
        }
        m_CBOWrapper = new CBOWrapper(sECMURL, bServerSide);
        m_typeCBO = m_CBOWrapper.GetCBOType();
        m_CBOObject = m_CBOWrapper.GetCBOObject();
      }
      catch (System.Exception e)
      {
        oResource.GetInfoExt(ECMErrorCode.FailedToInitAPIWithServerURL, ref iErrorCode, ref sErrorMessage);
        sErrorMessage += ": " + e.Message;
        return false;
      }

      object[] args = { sECMURL, bServerSide };
      if (!CallHelper("Initialize", args, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      m_isInitialized = true;
      iErrorCode = 0;
      sErrorMessage = "";
      return true;
    }

    /// <summary>
    /// The check each member makes before it acts: the helper component must exist and the
    /// token must be ours. A refusal carries a code and a message.
    /// </summary>
    private bool IsCallValid(string sMagic, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!m_isValid)
      {
        m_ecm.Factory_IECMResource().GetInfoExt(ECMErrorCode.FailedToCreateCOMWrapper, ref iErrorCode, ref sErrorMessage);
        return false;
      }
      if (sMagic != m_magic)
      {
        m_ecm.Factory_IECMResource().GetInfoExt(ECMErrorCode.DOMAIN_CODE + (int)ECMErrorCode.UNKNOWN_ERROR, ref iErrorCode, ref sErrorMessage);
        return false;
      }
      return true;
    }

    /// <summary>
    /// The check of the calls that carry the private key beside the token (logins by ID, the
    /// system error log, meta data, the local and global configurations): IsCallValid, then the
    /// key.
    /// </summary>
    private bool IsPrivateKeyCallValid(string sMagic, string sPrivateKey, ref int iErrorCode, ref string sErrorMessage)
    {
      if (!IsCallValid(sMagic, ref iErrorCode, ref sErrorMessage))
      {
        return false;
      }
      if (sPrivateKey != cPrivateKey)
      {
        m_ecm.Factory_IECMResource().GetInfoExt(ECMErrorCode.InvalidPrivateKey, ref iErrorCode, ref sErrorMessage);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Calls the helper's member of that name late-bound with the arguments followed by the
    /// error code and message. The helper writes its results into the by-ref slots, which are
    /// copied back into args. A failure always comes back with a code and a message.
    /// </summary>
    private bool CallHelper(string sMethod, object[] args, ref int iErrorCode, ref string sErrorMessage)
    {
      int n = args.Length;
      object[] callArgs = new object[n + 2];
      args.CopyTo(callArgs, 0);
      callArgs[n] = 0;
      callArgs[n + 1] = "";

      // Marks every slot by-ref so that a COM helper writes its results back too.
      ParameterModifier oModifier = new ParameterModifier(n + 2);
      for (int i = 0; i < n + 2; i++)
      {
        oModifier[i] = true;
      }

      object oRetVal = m_typeRDSHelper.InvokeMember(sMethod, BindingFlags.InvokeMethod, null,
        m_oRDSHelper, callArgs, new ParameterModifier[] { oModifier }, null, null);

      Array.Copy(callArgs, args, n);
      iErrorCode = Convert.ToInt32(callArgs[n]);
      sErrorMessage = Convert.ToString(callArgs[n + 1]);
      bool b = ObjectReturnValueToBool(oRetVal);
      if (!b)
      {
        if (iErrorCode == 0)
        {
          iErrorCode = -1;
        }
        if (sErrorMessage.Length == 0)
        {
          sErrorMessage = sMethod + " failed";
        }
      }
      return b;
    }
  }
}
