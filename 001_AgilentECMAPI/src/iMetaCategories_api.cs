/*
 * Gives the concrete MetaCategory view of the category collection. MetaBaseID at dispatch ID 1001
 * mirrors ixMetaBaseID.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface IMetaCategories_api
    {
        #region Properties (4)

        /// <summary>
        /// The indexer and the list members have no DispIdAttribute, so COM assigns their dispatch
        /// IDs rather than this declaration fixing them.
        /// </summary>
        MetaCategory this[int index] { get; set; }

        int Count { get; }

        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }

        /// <summary>
        /// ixMetaBaseID
        /// </summary>
        [DispIdAttribute(1001)]
        int MetaBaseID { get; }
        
        #endregion

        #region Methods (6)

        // Public Methods (4) 
        void Add(MetaCategory item);

        void Clear();

      
        void Remove(MetaCategory item);

        void RemoveAt(int iIndex);
          
      

        // From Object (2) 

        new Type GetType();
        /// <summary>
        /// GetType and ToString are redeclared with new and are satisfied by the members every
        /// object inherits.
        /// </summary>
        new string ToString();

        #endregion
    }
}
