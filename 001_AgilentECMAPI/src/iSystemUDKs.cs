/*
 * Defines the COM contract for the collection of system key definitions. It covers a Loaded flag,
 * loading and XML persistence, lookup by int ID or by name, and indexed access.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface ISystemUDKs
    {
        [DispIdAttribute(100)]
        bool Loaded { get; }
        [DispIdAttribute(101)]
        IECM ixECMInstance { get; set; }
        [DispIdAttribute(102)]
        void LoadFromECM();
        [DispIdAttribute(103)]
        string SaveToXML();
        [DispIdAttribute(104)]
        void LoadFromXML(string data);
        /// <summary>
        /// ixFindByID looks up an item by its int ID. ixFindByName looks one up by its string name.
        /// </summary>
        [DispIdAttribute(105)]
        ISystemUDK ixFindByID(Int32 id);
        [DispIdAttribute(106)]
        ISystemUDK ixFindByName(string name);

        /// <summary>
        /// Dispatch IDs 200–203 are for collection access, separate from the 100-range lookups.
        /// </summary>
        [DispIdAttribute(200)]
        int ixCount { get; }
        [DispIdAttribute(201)]
        void ixAdd(ISystemUDK item);
        [DispIdAttribute(202)]
        void ixRemove(ISystemUDK item);
        [DispIdAttribute(203)]
        ISystemUDK ixItem(Int32 index);
    }
}
