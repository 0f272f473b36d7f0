using System;

using Agilent.ECMAPI;



namespace Agilent.ECMAPI.ECMInterfaceRDS
{
  /// <summary>
  /// Not exposed to COM; these helpers are only for use inside this assembly.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]  
	public class LocalUtils
	{
		public LocalUtils()
		{
		}

    /// <summary>
    /// Create a GUID in string form. This class does not do validation.
    /// </summary>
    /// <returns>string</returns>
    public static string GetFormattedGUID()
    {
      Guid g;
      g = Guid.NewGuid();
      // Wraps the GUID in braces, so the result is 38 characters, e.g.
      // "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}".
      return "{"+g.ToString()+"}";
    }

    public static IECMObjectID[] StringArrayToECMObjectIDArray(IECM ecm, string[] arrIDsIn)
    {
      // A null input array throws here; an empty one gives an empty result.
      int numItems = arrIDsIn.GetLength(0);

      IECMObjectID[] arrIDsOut = new IECMObjectID[numItems];

      for(int i=0; i < numItems; i++)
      {
        string s = arrIDsIn[i];
        // Each ID is a fresh object from the factory, so the output never shares instances.
        IECMObjectID oNextID = ecm.Factory_IECMObjectID();
        oNextID.StringValue = s;
        arrIDsOut[i] = oNextID;
      }
      return arrIDsOut;
    }

    public static string[] ECMObjectIDArrayToStringArray(IECMObjectID[] arrIDsIn)
    {
      int numItems = arrIDsIn.GetLength(0);
      string[] arrIDsOut = new string[numItems];

      for (int i = 0; i < numItems; i++)
      {
        IECMObjectID oNextID = arrIDsIn[i];
        string s = oNextID.StringValue;
        arrIDsOut[i] = s;
      }
      return arrIDsOut;
    }

    /// <summary>
    /// Convert a string value to boolean. Accepting 1, true, and TRUE as true.
    /// </summary>
    /// <param name="sVal"></param>
    /// <returns>boolean</returns>
    public static bool ECMStringAsBool(string sVal)
    {
      bool b = false;

      // Lowercasing then trimming means " TRUE " counts as true; null input throws, and any other
      // text, including "yes", is false.
      sVal = sVal.ToLower();
      sVal = sVal.Trim();
      if (sVal == "1" || sVal == "true")
      {
        b = true;
      }

      return b;
    }
  }
}
