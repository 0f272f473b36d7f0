/*
 * Defines the COM contract for the top-level collection of IMetaBase items. Unlike the category
 * and attribute collections, its LoadFromECM takes no ID.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaBases
    {
        [DispIdAttribute(100)]
        bool Loaded { get; }
        [DispIdAttribute(101)]
        void LoadFromECM();
        [DispIdAttribute(102)]
        IECM ixECMInstance { get; set; }
        [DispIdAttribute(103)]
        string SaveToXML();
        [DispIdAttribute(104)]
        void LoadFromXML(string data);
        /// <summary>
        /// The collection members follow the shared 200–203 numbering for count, add, remove and
        /// item.
        /// </summary>
        [DispIdAttribute(200)]
        int ixCount { get; }
        [DispIdAttribute(201)]
        void ixAdd(IMetaBase item);
        [DispIdAttribute(202)]
        void ixRemove(IMetaBase item);
        [DispIdAttribute(203)]
        IMetaBase ixItem(int index);
    }
}
