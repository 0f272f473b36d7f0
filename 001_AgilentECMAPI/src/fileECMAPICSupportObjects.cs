/*
 * Holds one user's identity (user ID, group ID, domain name and user name) as read-only public
 * properties, and a typed list of such records for COM callers. Code inside the assembly fills the
 * fields through the internal setters. Outside callers use the CustomSet_ methods, which write a
 * field only when ECM.IsFriend accepts their token. UserGroupInfos wraps CollectionBase, and its
 * ix members accept and return the interface types, casting to the concrete class before
 * forwarding to the typed Add, Remove and indexer.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    // UserGroupInfo, part of UserGroupInfos collection
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.UserGroupInfo")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("455D986B-EF29-4115-A403-068F191641D1")]
    public class UserGroupInfo : IUserGroupInfo, IUserGroupInfo_api
    {

        // private member variables
        private string m_userID = "";
        /// <summary>
        /// All four fields start as empty strings, so the getters return "" rather than null until
        /// a setter stores something else.
        /// </summary>
        private string m_groupID = "";
        private string m_domainName = "";
        private string m_userName = "";

        // read-access properties
        public string UserID
        { get { return m_userID; } }

        public string GroupID
        { get { return m_groupID; } }

        public string DomainName
        { get { return m_domainName; } }

        public string UserName
        { get { return m_userName; } }

        // friend property member setters
        internal string _UserID { set { m_userID = value; } }
        internal string _GroupID { set { m_groupID = value; } }
        internal string _DomainName { set { m_domainName = value; } }
        internal string _UserName { set { m_userName = value; } }

        public bool CustomSet_UserID(string token, string value)
        {
            // A rejected token leaves the field as it was and returns false, with no exception;
            // the same rule holds for the other three CustomSet_ methods.
            if (false == ECM.IsFriend(token)) return false;
            _UserID = value;
            return true;
        }

        public bool CustomSet_GroupID(string token, string value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _GroupID = value;
            return true;
        }

        public bool CustomSet_DomainName(string token, string value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _DomainName = value;
            return true;
        }

        public bool CustomSet_UserName(string token, string value)
        {
            if (false == ECM.IsFriend(token)) return false;
            _UserName = value;
            return true;
        }

    }

    // UserGroupInfos, a collection of UserGroupInfo objects.
    [System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.UserGroupInfos")]
    [System.Runtime.InteropServices.Guid("AF2B6909-F4D3-4197-8723-7EBF87A2BC29")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class UserGroupInfos : CollectionBase, IUserGroupInfos, IUserGroupInfos_api
    {

        public int ixCount
        {
            get { return this.Count; }
        }

        public void ixAdd(IUserGroupInfo item)
        {
            // The cast throws InvalidCastException if a COM caller passes an IUserGroupInfo
            // implemented by any class other than UserGroupInfo.
            this.Add((UserGroupInfo)item);
        }

        public void ixRemove(IUserGroupInfo item)
        {
            this.Remove((UserGroupInfo)item);
        }

        public IUserGroupInfo ixItem(int index)
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the underlying
            // list.
            return this[index];
        }

        public UserGroupInfos()
        {
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
        }

        public void Add(UserGroupInfo item)
        {
            List.Add(item);
        }

        public void Remove(UserGroupInfo item)
        {
            List.Remove(item);
        }

        public UserGroupInfo this[int index]
        {
            get
            {
                return (UserGroupInfo)(List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Explicit implementation for the COM interface; base.GetType() returns the runtime type
        /// of this object, so a derived collection reports its own type.
        /// </summary>
        Type IUserGroupInfos_api.GetType()
        {
            return base.GetType();
        }
    }

}
