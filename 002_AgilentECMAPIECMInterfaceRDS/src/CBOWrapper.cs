/*
 * Creates a COM object for the "BelvaRexRDS.CBO" ProgID and calls its Initialize method. It is
 * created either in this process or on a named server through an RDS DataSpace. The object and its
 * type are then handed to callers for late-bound calls. Dispose releases the COM reference.
 */
using System;
using Agilent.ECMAPI.ECMInterfaceRDS;

namespace Agilent.ECMAPI.ECMInterfaceRDS
{
    internal class CBOWrapper : IDisposable
    {
        private const string cPrivateKey = "{00000000-0000-0000-0000-000000000000}";
        private object m_objCBO = null;
        private Type m_typeCBO = null;

        /// <summary>
        /// The finalizer passes false, so the COM object is released only when Dispose() is called.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_objCBO != null && System.Runtime.InteropServices.Marshal.IsComObject(m_objCBO)) 
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_objCBO);
                }
            }
        }

        ~CBOWrapper()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because Dispose(true) has already released the COM
            // object.
            GC.SuppressFinalize(this);
        }

        public CBOWrapper(string strServerName, bool bServerSide) 
        {
            object objRDS = null;

            try
            {
                // If the ProgID is not registered here, m_objCBO stays null, so the Initialize
                // call below throws and the catch reports the failure.
                if (bServerSide)
                {
                    string strProgID = "BelvaRexRDS.CBO";
                    m_typeCBO = ProgIdActivator.GetTypeFromProgID(strProgID);

                    if (m_typeCBO != null)
                    {
                        m_objCBO = Activator.CreateInstance(m_typeCBO);
                    }
                }
                else
                {
                    // On the client side the DataSpace acts as a factory, and its CreateObject
                    // builds the CBO on strServerName.
                    Type typeRDS = ProgIdActivator.GetTypeFromProgID("RDS.DataSpace");
                    if (typeRDS == null)
                    {
                        throw new Exception("Could not create object 'RDS.DataSpace'");
                    }

                    //Create DataSpace
                    objRDS = Activator.CreateInstance(typeRDS);

                    //Create BelvaRexRDS on server 
                    object[] arrParam = { "BelvaRexRDS.CBO", strServerName };
                    m_objCBO = typeRDS.InvokeMember("CreateObject",
                             System.Reflection.BindingFlags.InvokeMethod, null, objRDS, arrParam);
                    if (m_objCBO == null)
                    {
                        throw new Exception("Failed to create 'BelvaRexRDS' on '" + strServerName + ".");
                    }
                    // No ProgID type exists on this path, so the type is taken from the returned
                    // instance.
                    m_typeCBO = m_objCBO.GetType();
                }

                // Initialize is called with no arguments before the object becomes reachable
                // through GetCBOObject.
                m_objCBO.GetType().InvokeMember(
                    "Initialize",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null, // binder
                    m_objCBO,
                    null);
            }
            catch (Exception e)
            {
                // Every failure, including those thrown above, is rethrown as a plain Exception
                // whose message appends the inner message.
                throw new Exception("Failed to create 'BelvaRexRDS' on '" + strServerName + ". " + e.Message);
            }
            finally
            {
                // The DataSpace is needed only to create the CBO, so it is released here whether
                // or not creation succeeded.
                if (objRDS != null && System.Runtime.InteropServices.Marshal.IsComObject(objRDS))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objRDS);
                }
            }
        }

        internal Type GetCBOType()
        {
            return m_typeCBO;
        }

        internal object GetCBOObject()
        {
            return m_objCBO;
        }
    }
}
