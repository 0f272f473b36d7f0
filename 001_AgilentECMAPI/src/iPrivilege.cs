/*
 * Defines the COM contract for one privilege. Its identity is an IPrivilegeID object rather than
 * an int. It also carries name, alternate ID, group, action type and enabled and system flags,
 * plus XML persistence and copying. Every property has a setter, and there is also a CustomSet_
 * method for each property except IsSystem.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IPrivilege
    {
        [DispIdAttribute(100)]
        IECM ixECMInstance { get; set; }

        /// <summary>
        /// Typed as IPrivilegeID, so identity comparison goes through that interface's ixEquals,
        /// and copying goes through its ixCopy and ixCopyFrom.
        /// </summary>
        [DispIdAttribute(101)]
        IPrivilegeID ixID { get; set;}
        [DispIdAttribute(102)]
        string Name { get; set; }
        [DispIdAttribute(103)]
        string AlternateID { get; set; }
        [DispIdAttribute(104)]
        int GroupID { get; set; }
        [DispIdAttribute(105)]
        enumPrivilegeActionType ActionType { get; set; }

        [DispIdAttribute(106)]
        bool IsEnabled { get; set; }

        /// <summary>
        /// Each CustomSet_ method takes a string token with the value and returns a bool, alongside
        /// the plain setters.
        /// </summary>
        [DispIdAttribute(107)]
        bool CustomSet_ID(string token, IPrivilegeID value);
        [DispIdAttribute(108)]
        bool CustomSet_Name(string token, string value);
        [DispIdAttribute(109)]
        bool CustomSet_AlternateID(string token, string value);
        [DispIdAttribute(110)]
        bool CustomSet_GroupID(string token, Int32 value);
        [DispIdAttribute(111)]
        bool CustomSet_ActionType(string token, enumPrivilegeActionType value);
        [DispIdAttribute(112)]
        bool CustomSet_IsEnabled(string token, bool value);

        [DispIdAttribute(113)]
        string SaveToXML();
        [DispIdAttribute(114)]
        void LoadFromXML(string data);

        /// <summary>
        /// ixCopy returns a new IPrivilege. ixCopyFrom fills the current one from another.
        /// </summary>
        [DispIdAttribute(115)]
        IPrivilege ixCopy();
        [DispIdAttribute(116)]
        void ixCopyFrom(IPrivilege privilege);

        /// <summary>
        /// IsSystem takes ID 117, after the persistence and copy members.
        /// </summary>
        [DispIdAttribute(117)]
        bool IsSystem {get; set;}
    }    
}
