/*
 * Exposes the same collection through the concrete LocalConfiguration and ECM types, with
 * list-style Add, Clear, Remove and RemoveAt.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]
    public interface ILocalConfigurations_api
    {
        #region Properties (3)

        /// <summary>
        /// Only ECMInstance carries a DispIdAttribute here, so the runtime assigns the dispatch IDs
        /// of the other members.
        /// </summary>
        LocalConfiguration this[int index] { get; set; }

        int Count { get; }

        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }

        #endregion

        #region Methods (6)

        // Public Methods (6) 
        void Add(LocalConfiguration item);

        void Clear();

        void Remove(LocalConfiguration item);

        void RemoveAt(int iIndex);
        new Type GetType();
        new string ToString();

        #endregion
    }
}
