/*
 * Defines the COM contract for one role. It has a name, a description, folder, instrument, project
 * and system flags, an IECMObjectID identity, its privilege collection, copying and XML
 * persistence. Each flag and text property has both a setter and a CustomSet_ counterpart. The ID
 * is get-only, so CustomSet_ID is its only setter in this interface.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface IRole
    {
        [DispIdAttribute(100)]
        IECM ixECMInstance { get; set; }

        [DispIdAttribute(101)]
        string Name { get; set; }
        [DispIdAttribute(102)]
        string Description { get; set; }
        [DispIdAttribute(103)]
        bool AvailableInFolder { get; set; }
        [DispIdAttribute(104)]
        bool IsInstrumentRole { get; set; }
        [DispIdAttribute(105)]
        bool IsProjectRole { get; set; }

        /// <summary>
        /// Read-only here, so CustomSet_ID at 111 is this interface's only way to assign the ID.
        /// </summary>
        [DispIdAttribute(106)]
        IECMObjectID ixID { get; }
        /// <summary>
        /// Returns the role's IPrivileges collection, whose ixRoleID is typed as an IECMObjectID
        /// like this ID.
        /// </summary>
        [DispIdAttribute(108)]
        IPrivileges ixGetPrivileges();

        [DispIdAttribute(109)]
        bool CustomSet_Name(string token, string value);
        [DispIdAttribute(110)]
        bool CustomSet_Description(string token, string value);
        [DispIdAttribute(111)]
        bool CustomSet_ID(string token, IECMObjectID value);
        [DispIdAttribute(113)]
        bool CustomSet_AvailableInFolder(string token, bool value);
        [DispIdAttribute(114)]
        bool CustomSet_IsInstrumentRole(string token, bool value);
        [DispIdAttribute(115)]
        bool CustomSet_IsProjectRole(string token, bool value);
        /// <summary>
        /// IsSystemRole is declared later at 119; this is its token-based setter.
        /// </summary>
        [DispIdAttribute(116)]
        bool CustomSet_IsSystemRole(string token, bool value);

        /// <summary>
        /// Dispatch IDs 107 and 112 are skipped, and 117–118 are used for copy.
        /// </summary>
        [DispIdAttribute(117)]
        IRole ixCopy();
        [DispIdAttribute(118)]
        void ixCopyFrom(IRole role);

        [DispIdAttribute(119)]
        bool IsSystemRole {get; set;}

        /// <summary>
        /// Persistence takes the last IDs, 120 and 121.
        /// </summary>
        [DispIdAttribute(120)]
        string SaveToXML();
        [DispIdAttribute(121)]
        void LoadFromXML(string data);
    }   
}
