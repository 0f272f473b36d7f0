/*
 * Gives the concrete-typed view of a role's privileges: ECM, an ECMObjectID role ID, loading from
 * the ECM instance, list-style editing, and Copy and CopyFrom using the Privileges class.
 */
using System;

using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IPrivileges_api
    {
        #region Properties (4)

        Privilege this[int index] { get; set; }

        int Count { get; }

        [DispIdAttribute(1000)]
        ECM ECMInstance { get; set; }

        /// <summary>
        /// RoleID is read-only here and takes dispatch ID 1001.
        /// </summary>
        [DispIdAttribute(1001)]
        ECMObjectID RoleID { get; }

        #endregion

        #region Methods (9)

        // Public Methods (9) 

        void Add(Privilege item);

        void Clear();

        /// <summary>
        /// Takes the role ID as a concrete ECMObjectID at ID 1002.
        /// </summary>
        [DispIdAttribute(1002)]
        void LoadFromECM(ECMObjectID roleID);


        void Remove(Privilege item);

        void RemoveAt(int iIndex);
        new Type GetType();
        new string ToString();
		/// <summary>
		/// Copy and CopyFrom take dispatch IDs 1003 and 1004.
		/// </summary>
		[DispIdAttribute(1003)]
        Privileges Copy();
        [DispIdAttribute(1004)]
        void CopyFrom(Privileges privileges);

        #endregion
    }    
}
