using System;
using System.Reflection;

namespace Agilent.ECMAPI
{
  /// <summary>
  /// Creates the optional BelvaRexLCDFBrowser.CLExplorer COM object when it is registered.
  /// Construction never throws, and IsValid reports whether it exists.
  /// </summary>
  class BelvaRexLCDFBrowserHelper
  {
    private bool m_isValid;
    public bool IsValid() { return m_isValid; }
    private System.Type m_typeCLExplorer;
    private object m_oCLExplorer;

    public BelvaRexLCDFBrowserHelper()
    {
      ECMAPILog.LogEntry();
      m_isValid = false;
      try
      {
        string progID = "BelvaRexLCDFBrowser.CLExplorer";
        m_typeCLExplorer = ProgIdActivator.GetTypeFromProgID( progID );

        if ( m_typeCLExplorer != null )
        {
          m_oCLExplorer = Activator.CreateInstance( m_typeCLExplorer );
          if ( m_oCLExplorer != null )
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
    /// Shows the folder browser on server for userName. When useSelectionPath is true,
    /// locationXML (&lt;LCDFInfo&gt;&lt;Path/&gt;&lt;Root/&gt;&lt;/LCDFInfo&gt;) gives the folder to preselect
    /// and the root. returnXML receives the chosen item as LCDFInfo XML. False means no
    /// selection was made, or the component is absent.
    /// </summary>
    public bool ExploreEx2( string server, string userName, bool useSelectionPath, string locationXML,
      bool useSessionCache, string whereNeeded, ref string returnXML )
    {
      ECMAPILog.LogEntry();
      if ( IsValid() == false )
      {
        ECMAPILog.LogExit();
        return false;
      }
      object[] args = new object[] { server, userName, useSelectionPath, locationXML, useSessionCache,
        whereNeeded, returnXML };
      ParameterModifier mods = new ParameterModifier( args.Length );
      mods[6] = true;
      object oRetVal = m_typeCLExplorer.InvokeMember( "ExploreEx2", BindingFlags.InvokeMethod, null,
        m_oCLExplorer, args, new ParameterModifier[] { mods }, null, null );
      returnXML = Convert.ToString( args[6] );
      bool bOK = CLSearchWrapper.ObjectReturnValueToBool( oRetVal );
      ECMAPILog.LogExit();
      return bOK;
    }



  } // BelvaRexLCDFBrowserHelper
}
