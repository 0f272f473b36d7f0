/*
 * Defines the COM contract for the role collection. It covers a Loaded flag, parameterless loading
 * from the ECM instance, XML persistence, copying, and indexed add, remove and lookup.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IRoles
    {
        [DispIdAttribute(100)]
        IECM ixECMInstance { get; set; }

        [DispIdAttribute(101)]
        bool Loaded { get; }
        
        [DispIdAttribute(102)]
        void LoadFromECM();

        [DispIdAttribute(103)]
        string SaveToXML();

        [DispIdAttribute(104)]
        void LoadFromXML(string data);

		/// <summary>
		/// ixCopy returns a new IRoles. ixCopyFrom fills this collection from another.
		/// </summary>
		[DispIdAttribute(105)]
        IRoles ixCopy();
        [DispIdAttribute(106)]
        void ixCopyFrom(IRoles roles);

        #region ILongDictionary members
        /// <summary>
        /// The collection members use 200–203, the same numbering as the privilege and base
        /// collections.
        /// </summary>
        [DispIdAttribute(200)]
        int ixCount { get; }
        [DispIdAttribute(201)]
        void ixAdd(IRole item);
        [DispIdAttribute(202)]
        void ixRemove(IRole item);
        [DispIdAttribute(203)]
        IRole ixItem(Int32 index);
        #endregion
    }
}
