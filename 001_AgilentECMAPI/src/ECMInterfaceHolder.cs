/*
 * Represents one ECMInterfaceMap entry from the configuration XML. LoadFromDOM reads its ProgID,
 * UseForAll flag and METHOD list, and FinishSetup then resolves the ProgID to a type and creates
 * the implementation object. The two steps must run in that order, since FinishSetup works from
 * the ProgID that LoadFromDOM stored. SupportsMethod and UseForAll are what ECMInterfaceHolders
 * uses to pick a holder for a method name.
 */
using System;
using System.Xml;
using System.Reflection;

namespace Agilent.ECMAPI
{
	internal class ECMInterfaceHolder
	{
        /// <summary>
        /// Resolved type; stays null until FinishSetup finds it, either in the version-matched
        /// assembly or through the ProgID.
        /// </summary>
        System.Type m_typeECMInterface;
        IECMInterface m_oECMInterface;
        string m_sProgID;
        /// <summary>
        /// True means this implementation serves every method, whatever its METHOD list says.
        /// </summary>
        bool m_bUseAll;
        /// <summary>
        /// Method names from the METHOD child nodes; null when the node has none, which makes
        /// SupportsMethod return false for every name.
        /// </summary>
        string[] m_arrMethods;

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public bool UseForAll
        {
            get { return m_bUseAll; }
            set { m_bUseAll = value; }
        }

        public IECMInterface ECMInterface
        {
            get { return m_oECMInterface; }
            set { m_oECMInterface = value; }
        }

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal string[] Methods { get{ return m_arrMethods;} }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        public ECMInterfaceHolder()
        {
            ECMAPILog.LogEntry();
            m_typeECMInterface = null;
            m_oECMInterface = null;
            m_sProgID = "";
            m_bUseAll = false;

            m_arrMethods = null;
            ECMAPILog.LogExit();
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal bool FinishSetup(ref int iErrCode, ref string sErrMessage)
        {
            ECMAPILog.LogEntry();         
            try
            {
                // Only the RDS wrapper ProgID, and only when this assembly came from the GAC, gets
                // the explicit load; it asks for the assembly with exactly this assembly's
                // version, so a GAC copy of another version is not picked.
                if (CMiscUtil.IsThisAssemblyFromTheGAC() && m_sProgID == "Agilent.ECMAPI.ECMInterfaceRDS.RDSHelperWrapper")
                {
                    // Try to load the appropriate strongly named assembly from the GAC

                    string thisAssemblyVersion = CMiscUtil.GetThisAssemblyVersion();
                    string identity = "ECMInterfaceRDS, Version=" + thisAssemblyVersion + ", Culture=neutral, PublicKeyToken=0f08eccc3191c66d";
                    Assembly eciRDSAssembly = null;
                    // A missing assembly raises FileNotFoundException, which derives from
                    // IOException, and leads to the ProgID fallback below; other load errors reach
                    // the outer catch and fail the setup.
                    try { eciRDSAssembly = System.Reflection.Assembly.Load(identity); }
                    catch (System.IO.IOException) { eciRDSAssembly = null; }
                    if (eciRDSAssembly != null)
                    {
                        // GetType returns null when the assembly has no type with this name, which
                        // also falls through to the ProgID lookup.
                        m_typeECMInterface = eciRDSAssembly.GetType(m_sProgID);
                    }
                    else
                    {
                        ECMAPILog.LogInfo("ECMAPI.DLL was loaded from the GAC but matching ECMInterfaceRDS version was not found. Defaulting to ProgID loading.");
                        ECMAPILog.LogInfo("  ECMAPI.DLL assembly version: " + thisAssemblyVersion);
                        ECMAPILog.LogInfo("  Identity tried: " + identity);
                    }
                }

                // Reached with a null type for every other ProgID, and for the RDS wrapper when
                // the explicit load found nothing.
                if (m_typeECMInterface == null)
                {
                    m_typeECMInterface = ProgIdActivator.GetTypeFromProgID(m_sProgID);
                    if (m_typeECMInterface == null)
                    {
                        iErrCode = -1;
                        sErrMessage = "Failed to GetTypeFromProgID for ProgID='" + m_sProgID + "'";
                        ECMAPILog.LogExit();
                        return false;
                    }
                }

                // The cast throws when the created object does not implement IECMInterface; the
                // outer catch then reports the exception message with code -1.
                m_oECMInterface = (IECMInterface)Activator.CreateInstance(m_typeECMInterface);
                if (m_oECMInterface == null)
                {
                    iErrCode = -1;
                    sErrMessage = "Failed to CreateInstance for ProgID='" + m_sProgID + "'";
                    ECMAPILog.LogExit();
                    return false;
                }
            }
            catch (Exception e)
            {
                iErrCode = -1;
                sErrMessage = e.Message;
                ECMAPILog.LogExit();
                return false;
            }
            ECMAPILog.LogExit();
            return true;
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal bool SupportsMethod(String sMethodIn)
        {
            ECMAPILog.LogEntry();
            // The comparison is exact and case-sensitive: with a list holding "Open", the name
            // "open" is not supported.
            if (m_arrMethods == null)
            {
                ECMAPILog.LogExit();
                return false;
            }
            foreach (String sMethodAllowed in m_arrMethods)
            {
                if (sMethodAllowed == sMethodIn)
                {
                    ECMAPILog.LogExit();
                    return true;
                }
            }
            ECMAPILog.LogExit();
            return false;
        }
        //------------------------------------------------

        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        //------------------------------------------------
        internal bool LoadFromDOM(XmlNode oNode)
        {
            ECMAPILog.LogEntry();
            XmlNode oVal;
            XmlAttributeCollection oAttributeCollection = oNode.Attributes;
            // A missing ProgID attribute leaves the value set before, "" for a new holder.
            oVal = oAttributeCollection.GetNamedItem("ProgID");
            if (oVal != null)
            {
                m_sProgID = oVal.Value;
            }

            oVal = oAttributeCollection.GetNamedItem("UseForAll");
            if (oVal != null)
            {
                string sVal = oVal.Value;
                // Case-insensitive: "YES", "True" and "1" give true, any other value such as "no"
                // or "" gives false, and a missing attribute leaves the flag as it was.
                if ((sVal.ToLower() == "yes") ||
                    (sVal.ToLower() == "true")||
                    (sVal.ToLower() == "1"))
                {
                    UseForAll = true;
                }
                else
                {
                    UseForAll = false;
                }
            }

            XmlNodeList oMethodNodes = oNode.SelectNodes("METHOD");
            if (oMethodNodes != null)
            {
                // With no METHOD nodes the list stays as it was, null for a new holder, rather
                // than becoming an empty array.
                if (oMethodNodes.Count > 0)
                {
                    int iIndex = 0;
                    m_arrMethods = new string[oMethodNodes.Count];
                    String sTempVal;
                    foreach (XmlNode oMethodNode in oMethodNodes)
                    {
                        sTempVal = "";
                        // InnerText is stored as written, without trimming, so whitespace around a
                        // name makes it miss in SupportsMethod.
                        sTempVal = oMethodNode.InnerText;
                        m_arrMethods[iIndex] = sTempVal;
                        iIndex++;
                    }
                }
            }
            ECMAPILog.LogExit();
            // Returns true in every case; missing attributes or nodes are not treated as errors.
            return true;
        }
        //------------------------------------------------
    }
}
