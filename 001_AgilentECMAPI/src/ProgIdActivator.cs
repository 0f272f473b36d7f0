using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Every ProgID lookup goes through here. It asks COM first; where COM has no such class (or
    /// there is no COM), it takes the public .NET class whose [ProgId], or else whose full name,
    /// equals the ProgID, from the loaded assemblies and then from the DLLs in the application's
    /// folder. Returns null when neither has it, as COM does.
    /// </summary>
    [ComVisible(false)]
    public static class ProgIdActivator
    {
        private static bool m_folderLoaded = false;

        public static Type GetTypeFromProgID(string progID)
        {
            Type type = null;
            try
            {
                type = Type.GetTypeFromProgID(progID);
            }
            catch (Exception)
            {
                // no COM on this machine
            }
            if (type == null)
            {
                type = FindType(progID);
            }
            if (type == null && !m_folderLoaded)
            {
                m_folderLoaded = true;
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                {
                    try
                    {
                        Assembly.LoadFrom(file);
                    }
                    catch (Exception)
                    {
                        // not a .NET assembly
                    }
                }
                type = FindType(progID);
            }
            return type;
        }

        private static Type FindType(string progID)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetExportedTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Type t in types)
                {
                    if (!t.IsClass || t.IsAbstract)
                    {
                        continue;
                    }
                    ProgIdAttribute attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
                    string name = (attribute != null) ? attribute.Value : t.FullName;
                    if (name == progID)
                    {
                        return t;
                    }
                }
            }
            return null;
        }
    }
}
