/*
 * Gives the concrete Role view of the role collection, with list-style editing, loading, and Copy
 * and CopyFrom with the Roles class.
 */
using System;
using System.Runtime.InteropServices;
namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IRoles_api
    {
        #region Properties
      
        Role this[int index] { get; set; }

        int Count { get; }

        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }
        /// <summary>
        /// This method sits inside the Properties region but has a fixed dispatch ID, 1001.
        /// </summary>
        [DispIdAttribute(1001)]
        void LoadFromECM();
        #endregion

        #region Methods

        // Public Methods (8) 
        void Add(Role item);

        void Clear();

        void Remove(Role item);

        void RemoveAt(int iIndex);
        new Type GetType();
        new string ToString();
        /// <summary>
        /// Copy and CopyFrom take IDs 1002 and 1003. The list members have none.
        /// </summary>
        [DispIdAttribute(1002)]
        Roles Copy();
        [DispIdAttribute(1003)]
        void CopyFrom(Roles roles);

        #endregion
    }
}
