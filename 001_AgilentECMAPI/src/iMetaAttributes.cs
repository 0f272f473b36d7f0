/*
 * Defines the COM contract for a collection of IMetaAttribute items, with a Loaded flag, a
 * read-only ixMetaCategoryID and loading from the ECM instance by an int ID.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaAttributes
    {
        [DispIdAttribute(100)]
        bool Loaded { get; }
        [DispIdAttribute(101)]
        int ixMetaCategoryID { get; }
        [DispIdAttribute(102)]
        IECM ixECMInstance { get; set; }
        /// <summary>
        /// Takes the ID as an int argument; the interface offers no setter for ixMetaCategoryID.
        /// </summary>
        [DispIdAttribute(103)]
        void LoadFromECM(int metaBaseID);
        [DispIdAttribute(104)]
        string SaveToXML();
        [DispIdAttribute(105)]
        void LoadFromXML(string data);
        /// <summary>
        /// The collection members use the 200 range, the same numbering as the other collection
        /// interfaces in this namespace.
        /// </summary>
        [DispIdAttribute(200)]
        int ixCount { get; }
        [DispIdAttribute(201)]
        void ixAdd(IMetaAttribute item);
        [DispIdAttribute(202)]
        void ixRemove(IMetaAttribute item);
        [DispIdAttribute(203)]
        IMetaAttribute ixItem(int index);
    }
}
