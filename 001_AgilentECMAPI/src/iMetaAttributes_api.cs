/*
 * Gives the concrete-typed, list-style view of the attribute collection. MetaCategoryID takes
 * dispatch ID 1001 beside ECMInstance at 1000.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaAttributes_api
    {
        #region Properties (4)

        /// <summary>
        /// The indexer, Count, Add, Clear and both Remove members have no DispIdAttribute, so their
        /// dispatch IDs are assigned automatically.
        /// </summary>
        MetaAttribute this[int index] { get; set; }

        int Count { get; }

        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }

        /// <summary>
        /// ixMetaCategoryID
        /// </summary>
        [DispIdAttribute(1001)]
        int MetaCategoryID { get; }
         
        #endregion

        #region Methods (6)

        // Public Methods (6) 
        void Add(MetaAttribute item);
        void Clear();

      
        void Remove(MetaAttribute item);
        void RemoveAt(int iIndex);
        /// <summary>
        /// Redeclared with new so that they are members of this COM-visible interface. The object
        /// methods every class inherits satisfy them.
        /// </summary>
        new Type GetType();
        new string ToString();

        #endregion
    }
}
