/*
 * Tries, once in its constructor, to create a COM object from a fixed ProgID through
 * ProgIdActivator and Activator.CreateInstance, and reports success through IsValid. Any exception
 * from the lookup or the creation is swallowed, leaving IsValid false.
 */
using System;

namespace Agilent.ECMAPI
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    class UserKeyInputWrapper
    {
        bool m_isValid = false;
        Type m_typeUserKeyInput;
        Object m_oUserKeyInput;

        public bool IsValid()
        {
            return m_isValid;
        }

        public UserKeyInputWrapper()
        {

            ECMAPILog.LogEntry();

            m_isValid = false;

            // Intentional case sensitivity; must match prog id case exactly
            try
            {
                string className = "UserKeyInput.SSIUserKeyInput";
                m_typeUserKeyInput = ProgIdActivator.GetTypeFromProgID(className);
                if (m_typeUserKeyInput != null)
                { // Found; now instantiate
                    m_oUserKeyInput = Activator.CreateInstance(m_typeUserKeyInput);
                    if (m_oUserKeyInput != null)
                    {
                        m_isValid = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            ECMAPILog.LogExit();
        }

        // Convert the incoming object into a boolean return value.
        private bool ObjectReturnValueToBool(
            Object oRetVal
            )
        {
            // Null gives false at once, before GetType could be called on it.
            if (null == oRetVal) return false;

            bool bRetVal = false;
            TypeCode myType = System.Type.GetTypeCode(oRetVal.GetType());
            // Boolean values are returned as they are; an Int32 is true only when it is exactly 1,
            // so 2 gives false; any other type, such as a string or an Int16, gives false.
            switch (myType)
            {
                case TypeCode.Boolean:
                    bRetVal = (bool)oRetVal;
                    break;
                case TypeCode.Int32:
                    if ((int)oRetVal == 1)
                    {
                        bRetVal = true;
                    }
                    else
                    {
                        bRetVal = false;
                    }
                    break;
            }

            return bRetVal;
        }
    }
}
