/*
 * Wraps an integer privilege identifier that callers read and write as text, with copying and
 * equality by numeric value for both .NET and COM callers.
 */
using System;

namespace Agilent.ECMAPI
{
	[System.Runtime.InteropServices.ProgIdAttribute("Agilent.ECMAPI.PrivilegeID")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("9B30EF91-DB54-4bb4-B766-3647FC82F117")]
	public class PrivilegeID : IPrivilegeID, IPrivilegeID_api
    {
		#region constructors
		public PrivilegeID()
		{

        }
		public PrivilegeID(string id)
		{
			StringValue = id;
		}
		#endregion

		#region private members
		/// <summary>
		/// Defaults to 0, and stays 0 when the text passed to the constructor cannot be parsed.
		/// </summary>
		private int m_id = 0;
		#endregion

		#region Properties
		public string StringValue
        {
            get 
            {
                return m_id.ToString();
            }
            set 
            {
                try
                {
					// "42" stores 42 and null stores 0. Text such as "abc", or a number outside
					// the int range, throws; the exception is swallowed and the previous value is
					// kept.
					m_id = Convert.ToInt32(value);
                }
                catch (Exception)
                {

                }
            }
        }
		#endregion

        public PrivilegeID Copy()
        {
			return new PrivilegeID(StringValue);
        }

        public void CopyFrom(PrivilegeID from)
        {
			StringValue = from.StringValue;
        }

        public bool Equals(PrivilegeID id) {
            // Compares only the numbers. The id argument must not be null.
            if (id.m_id == m_id) return true;
            return false;
        }

        #region IPrivilegeID Members

		public IPrivilegeID ixCopy()
        {
            return Copy();
        }

		public void ixCopyFrom(IPrivilegeID from)
        {
			CopyFrom((PrivilegeID)from);
        }

		public bool ixEquals(IPrivilegeID id)
        {
			return Equals((PrivilegeID)id);
        }

        #endregion

		public override string ToString()
		{
			return StringValue;
		}
	}
}
