using System;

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


  } // BelvaRexLCDFBrowserHelper
}
