/*
 * Defines the COM contract for a collection of IMetaCategory items, with a Loaded flag, a
 * read-only ixMetaBaseID, XML persistence and indexed access.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaCategories
    {
        [DispIdAttribute(100)]
        bool Loaded { get; }
        [DispIdAttribute(101)]
        int  ixMetaBaseID { get; }    
        [DispIdAttribute(102)]
        IECM ixECMInstance { get; set; }
        /// <summary>
        /// Receives the base ID as an int argument, the same type that ixMetaBaseID reports.
        /// </summary>
        [DispIdAttribute(103)]
        void LoadFromECM(int metaBaseID);
        [DispIdAttribute(104)]
        string SaveToXML();
        [DispIdAttribute(105)]
        void LoadFromXML(string data);
        /// <summary>
        /// The collection members occupy dispatch IDs 200–203, apart from the 100-range members
        /// above.
        /// </summary>
        [DispIdAttribute(200)]
        int ixCount { get; }
        [DispIdAttribute(201)]
        void ixAdd(IMetaCategory item);
        [DispIdAttribute(202)]
        void ixRemove(IMetaCategory item);
        [DispIdAttribute(203)]
        IMetaCategory ixItem(int index);
    }
}
