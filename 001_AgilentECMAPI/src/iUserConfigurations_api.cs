/*
 * Gives the concrete UserConfiguration view of the collection, with list-style editing. None of
 * its members has a fixed dispatch ID.
 */
using System;
using System.Runtime.InteropServices;
namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IUserConfigurations_api
    {
        #region Properties
       
        UserConfiguration this[int index] { get; set; }

        int Count { get; }
        #endregion

        #region Methods

        // Public Methods (6) 
        void Add(UserConfiguration item);

        void Clear();

        void Remove(UserConfiguration item);

        void RemoveAt(int iIndex);
        /// <summary>
        /// Redeclared with new and satisfied by object's own members.
        /// </summary>
        new Type GetType();
        new string ToString();

        #endregion
    }
}
