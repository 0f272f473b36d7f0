/*
 * Static helpers with no shared state, so they can be called in any order. They cover assembly
 * facts read through the assembly holding ECM, conversion between ID strings and ECMObjectID
 * arrays, text-to-bool, XML child creation, string splitting, backslash path trimming,
 * folder-level counting, appending log entries, reading TMP and normalising one domain name.
 */
using System;
using System.IO;
using System.Xml;
using System.Web;
using System.Reflection;

namespace Agilent.ECMAPI
{
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class CMiscUtil
	{
		public CMiscUtil()
		{
		}
		public static bool IsThisAssemblyFromTheGAC()
		{
			bool bVal = false;
			// ECM only serves to locate the assembly that contains this code.
			System.Type t = typeof(ECM); // assume there's always at least one class
			System.Reflection.Assembly a = System.Reflection.Assembly.GetAssembly(t);
			if (a != null)
			{
				bVal = a.GlobalAssemblyCache;
			}
			return bVal;
		}
		public static string GetThisAssemblyVersion()
		{
			string s = "";
			System.Type t = typeof(ECM); // assume there's always at least one class
			System.Reflection.Assembly a = System.Reflection.Assembly.GetAssembly(t);
			if (a != null)
			{
				System.Reflection.AssemblyName an = a.GetName();
				s = string.Format("{0}", an.Version);

				// System.Version has Major and Minor too
			}
			return s;
		}

		/// <summary>
		/// Builds one ECMObjectID per string in the same order; a null array throws.
		/// </summary>
		public static ECMObjectID[] StringArrayToECMObjectIDArray( string[] arrIDsIn )
		{
			int iCount = arrIDsIn.GetLength(0);
			ECMObjectID [] arrIDsOut = new ECMObjectID[iCount];
			for (int i = 0; i < iCount; i++)
			{
				string sVal = arrIDsIn[i];
				ECMObjectID idVal = new ECMObjectID(sVal);
				arrIDsOut[i] = idVal;
			}
			return  arrIDsOut;
		}
		public static string[] ECMObjectIDArrayToStringArray( ECMObjectID[] arrIDsIn)
		{
			int iCount = arrIDsIn.GetLength(0);
			string [] arrIDsOut = new string[iCount];
			for (int i = 0; i < iCount; i++)
			{
				ECMObjectID idVal = arrIDsIn[i];
				string sVal = idVal.StringValue;
				arrIDsOut[i] = sVal;
			}
			return  arrIDsOut;
		}
		/// <summary>
		/// Compares case-insensitively after trimming, so " TRUE " gives true and "yes" gives
		/// false; null throws.
		/// </summary>
		public static bool	ECMStringAsBool(string sVal)
		{
			bool b = false;
			sVal = sVal.ToLower();
			sVal = sVal.Trim();
			if (sVal == "1" || sVal == "true") b = true; // else assume false
			return b;
		}

		/// <summary>
		/// Creates the element with no namespace and sets its text, so markup characters in sValue
		/// are escaped rather than parsed.
		/// </summary>
		public static void AddChildElement(XmlDocument doc, XmlNode oNode, string sName, string sValue)
		{
			XmlNode childNode = doc.CreateNode(XmlNodeType.Element, sName, "");
			childNode.InnerText = sValue;
			oNode.AppendChild(childNode);
		}

    /// <summary>
    /// Drops one trailing delimiter and returns null if nothing remains. A first pass counts the
    /// parts to size the array, and a second pass fills it. Example: "a,,b," with "," trims to
    /// "a,,b" and yields "a", "", "b".
    /// </summary>
    public static string[] SplitByString(string sInput, string sLookFor)
    {
      if ( sInput.EndsWith( sLookFor ) )
      {
        sInput = sInput.Substring( 0, sInput.Length - sLookFor.Length );
      }

      if ( sInput.Length == 0 )
      {
        return null;
      }

      int iFound = 0;
      int iCount = 0;
      int iCurr = 0;
      do
      {
        iFound = sInput.IndexOf( sLookFor, iCurr );
        if ( iFound <= 0 )
        {
          iCount++;
          break;
        }
        else
        {
          iCount++;
          iCurr = iFound + sLookFor.Length;
        }
      }
      while ( iCurr < sInput.Length );

      string[] arrParts = new string[iCount];
  
      int iOut = 0;
      iCurr = 0;
      iFound = 0;
      do
      {
        iFound = sInput.IndexOf( sLookFor, iCurr );
        if ( iFound <= 0 )
        {
          string sLeft = sInput.Substring( iCurr );
          arrParts[ iOut ] = sLeft;
          break;
        }
        else
        {
          string sNew = sInput.Substring( iCurr, iFound - iCurr );
          arrParts[ iOut ] = sNew;
          iOut++;
          iCurr = iFound + sLookFor.Length;
        }
      }
      while ( iCurr < sInput.Length );
  
      return arrParts;
    }

    /// <summary>
    /// Returns everything before the last backslash, so C:\dir\f.txt gives C:\dir; with no
    /// backslash after the first character it returns "".
    /// </summary>
    public static string StripFile(string strFullFile)
    {
      string outVal = "";
      int idx = strFullFile.LastIndexOf(@"\");
      if (idx > 0)
      {
        outVal = strFullFile.Substring(0, idx);
      }
      return outVal;
    }
    /// <summary>
    /// Returns everything after the last backslash, so C:\dir\f.txt gives f.txt, and it returns ""
    /// in the same cases as StripFile.
    /// </summary>
    public static string StripPath(string strFullFile)
    {
      string outVal = "";
      int idx = strFullFile.LastIndexOf(@"\");
      if (idx > 0)
      {
        outVal = strFullFile.Substring(idx + 1);
      }    
      return outVal;
    }
    public static string DetermineLCDFWhere( string val )
    {
      // the val must include the CLFolder / LCDF name at the end
      // ex. z:\foo\blah\myLCDF_THATS_CALLED_INSANELY_LONG_cf
      string rval = "";

      // Keeps the trailing backslash, so z:\foo\bar\name gives z:\foo\bar\; with no backslash
      // after the first character the result is a lone backslash.
      int idx = val.LastIndexOf( '\\' );
      if ( idx <= 0 )
      {
        rval = @"\";
      }
      else
      {
        rval = val.Substring( 0, idx + 1 );
      }
      return rval;
    }

    /// <summary>
    /// Counts backslashes, then subtracts one for a leading slash and one for a trailing slash.
    /// Example: \a\b\ has three backslashes and gives 1, and a\b also gives 1.
    /// </summary>
    public static int DetermineLCDFLevel( string val )
    {
      int iVal = CMiscUtil.CountSlashes( val, true );
      if ( iVal == 0 ) return iVal; // special case...
      if ( CMiscUtil.BeginsWithSlash( val ) == true )  iVal--;
      if ( CMiscUtil.EndsInSlash( val ) == true )  iVal--;
      return iVal;
    }
    public static bool EndsInSlash( string val )
    {
      if ( val.EndsWith( @"\" ) ) return true;
      if ( val.EndsWith( @"/" ) ) return true;
      return false;
    }
    public static bool BeginsWithSlash( string val )
    {
      if ( val.StartsWith( @"\" ) ) return true;
      if ( val.StartsWith( @"/" ) ) return true;
      return false;
    }
    public static int CountSlashes( string val, bool bBackslash )
    {
      int cnt = 0;
      string s;
      if ( bBackslash == true )
        s = @"\";
      else
        s = @"/";

      // Counts every occurrence of the backslash, or of the forward slash when bBackslash is
      // false.
      int i = val.IndexOf( s );
      while ( i >= 0 )
      {
        cnt++;
        i++;
        i = val.IndexOf( s, i );
      }
      return cnt;
    }

		//-------------------------------------------------------
		//						LOGGING
		//-------------------------------------------------------
    public static void LOGINFO(string strFile, string strInfo)
    {
      // File.AppendText creates the file if it is missing; each entry is the local time and date,
      // a colon line, the message and a blank line.
      StreamWriter w = File.AppendText(strFile);
      _loginfo(strInfo, w);
      w.Close();
    }

    private static void _loginfo(string logMessage, TextWriter w)
    {
      w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
      w.WriteLine("  :");
      w.WriteLine("  :{0}", logMessage);
      w.Write("\r\n");
      w.Flush();
    }

		//--------------------------------------
		public static void RemoveLeadingSlash(ref string sVal)
		{
			// Removes only one leading slash of either kind.
			if (CMiscUtil.BeginsWithSlash(sVal))
			{
				sVal = sVal.Substring(1);
			}
		}


		//--------------------------------------------------------
		//					ENV TMP
		//--------------------------------------------------------
		public static string GetEnvTMPDir() 
		{
			// Returns an empty string rather than null when TMP is unset.
			string envTemp = System.Environment.GetEnvironmentVariable("TMP") ?? "";
			return envTemp;
		}

		//---------------------------------------
		public static void UpperCaseDomainNameAsNeeded(ref string data)
		{
			// Only case variants of "built-in" change, becoming "BUILT-IN"; every other domain
			// name stays as given, and null throws.
			if (data == "BUILT-IN") return; // then leave as is
			if (data.ToLower() == "built-in") // if it contains letters, but is not "BUILT-IN", upper case it
			{
				data = "BUILT-IN";
			}
		}

	} // CMiscUtil

} // namespace
