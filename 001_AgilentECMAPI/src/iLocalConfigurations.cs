/*
 * Defines the COM-visible contract for a collection of ILocalConfiguration items: XML save and
 * load, loading from the ECM instance, and counted, indexed access. IDs 100–103 cover persistence
 * and the instance. IDs 200–203 cover the collection members.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface ILocalConfigurations
    {
        [DispIdAttribute(100)]
        string SaveToXML();
        [DispIdAttribute(101)]
        void LoadFromXML(string data);

        [DispIdAttribute(102)]
        void LoadFromECM();

        [DispIdAttribute(103)]
        IECM ixECMInstance { get; set; }

        [DispIdAttribute(200)]
        int ixCount { get; }
        [DispIdAttribute(201)]
        void ixAdd(ILocalConfiguration item);
        [DispIdAttribute(202)]
        void ixRemove(ILocalConfiguration item);
        [DispIdAttribute(203)]
        ILocalConfiguration ixItem(int index);
    }
}
