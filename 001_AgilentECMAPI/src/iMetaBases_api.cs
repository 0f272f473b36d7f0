/*
 * Gives the concrete MetaBase view of the base collection, with list-style members. Only
 * ECMInstance has a fixed dispatch ID.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaBases_api
    {
        #region Properties (3)

        MetaBase this[int index] { get; set; }

        int Count { get; }

        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }

        #endregion

        #region Methods (6)

        // Public Methods (6) 
        void Add(MetaBase item);

        void Clear();

      
        void Remove(MetaBase item);

     
        void RemoveAt(int iIndex);
        /// <summary>
        /// The new modifier brings object's GetType and ToString into the COM-visible member list.
        /// </summary>
        new Type GetType();
        new string ToString();

        #endregion
    }
}
