/*
 * Gives the concrete SystemUDK view, with list-style editing and typed FindByID and FindByName.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface ISystemUDKs_api
    {
        #region Properties (3)
      
        SystemUDK this[int index] { get; set; }

        int Count { get; }

        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }

        #endregion

        #region Methods (8)

        // Public Methods (8) 
        void Add(SystemUDK item);

        void Clear();

        /// <summary>
        /// FindByID takes 1002 and FindByName takes 1003. ID 1001 is unused.
        /// </summary>
        [DispIdAttribute(1002)]
        SystemUDK FindByID(Int32 id);

         [DispIdAttribute(1003)]
        SystemUDK FindByName(string name);

        /// <summary>
        /// Remove, RemoveAt and the indexer have no fixed dispatch ID.
        /// </summary>
        void Remove(SystemUDK item);

        void RemoveAt(int iIndex);
        new Type GetType();
        new string ToString();

        #endregion
    }
}
