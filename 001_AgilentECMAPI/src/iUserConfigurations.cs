/*
 * Defines the COM contract for a user configuration collection with XML persistence and indexed
 * access. Unlike the other collections here, it has no ECM instance and no load method.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IUserConfigurations
    {
        [DispIdAttribute(100)]
        string SaveToXML();
        [DispIdAttribute(101)]
        void LoadFromXML(string data);

        #region ILongDictionary members
        /// <summary>
        /// These members take IDs 200–203, the same as the other collections.
        /// </summary>
        [DispIdAttribute(200)]
        int ixCount { get; }
        [DispIdAttribute(201)]
        void ixAdd(IUserConfiguration item);
        [DispIdAttribute(202)]
        void ixRemove(IUserConfiguration item);
        [DispIdAttribute(203)]
        IUserConfiguration ixItem(Int32 index);
        #endregion
    }
    
}
