/*
 * Defines the COM contract for the privileges of one role, identified by an IECMObjectID. It
 * covers loading by role ID, XML persistence, copying, and indexed add, remove and lookup. Loaded
 * and the role ID are get-only here, and their CustomSet_ methods are the way to assign them.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IPrivileges
    {
        [DispIdAttribute(100)]
        bool Loaded { get; }
        /// <summary>
        /// Sets the Loaded flag directly, given a token, and returns a bool.
        /// </summary>
        [DispIdAttribute(101)]
        bool CustomSet_Loaded(string token, bool value);

        [DispIdAttribute(102)]
        bool CustomSet_RoleID(string token, IECMObjectID value);

        [DispIdAttribute(103)]
        IECM ixECMInstance { get; set; }

        [DispIdAttribute(104)]
        IECMObjectID ixRoleID { get; }
        
        /// <summary>
        /// Takes the role ID as an IECMObjectID, the same type that ixRoleID reports.
        /// </summary>
        [DispIdAttribute(105)]
        void ixLoadFromECM(IECMObjectID roleID);

        [DispIdAttribute(106)]
        string SaveToXML();

        [DispIdAttribute(107)]
        void LoadFromXML(string data);
		/// <summary>
		/// ixCopy yields a new IPrivileges. ixCopyFrom fills this one from another.
		/// </summary>
		[DispIdAttribute(108)]
        IPrivileges ixCopy();
        [DispIdAttribute(109)]
        void ixCopyFrom(IPrivileges privileges);

        #region ILongDictionary members
        /// <summary>
        /// Dispatch IDs 200–203 match the collection numbering of the other interfaces.
        /// </summary>
        [DispIdAttribute(200)]
        int ixCount { get; }
        [DispIdAttribute(201)]
        void ixAdd(IPrivilege item);
        [DispIdAttribute(202)]
        void ixRemove(IPrivilege item);
        [DispIdAttribute(203)]
        IPrivilege ixItem(Int32 index);
        #endregion
    }    
}
