using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Class which contains information about a FileFinder search operation which
    ///  was conducted asynchronously.
    /// </summary>
    [ProgId("Agilent.ECMAPI.AsyncSearchStatus"),
    ClassInterfaceAttribute(ClassInterfaceType.None),
    GuidAttribute("4FD6D3CA-F241-4f17-81F5-A1B6807E8D70")]
    public class AsyncSearchStatus : IAsyncSearchStatus, IAsyncSearchStatus_api
    {
        //==================================================================
        //  members
        //==================================================================
        private enumAsyncSearchStatusCode m_statusCode = enumAsyncSearchStatusCode.Complete;
        /// <summary>
        /// The defaults describe a finished search with no error: Complete, code 0 and an empty
        /// message.
        /// </summary>
        private int m_errorCode = 0;
        private string m_errorMessage = "";
        private enumSearchType m_originalSearchType = enumSearchType.GetFolderFiles;

        //public properties
        /// <summary>
        /// The current status of this search operation
        /// </summary>
        public enumAsyncSearchStatusCode StatusCode { get { return m_statusCode; } }
        /// <summary>
        /// If an error occurred during the search, this is the error code
        /// </summary>
        public int ErrorCode { get { return m_errorCode; } }
        /// <summary>
        /// If an error occurred during the search, this is the error message
        /// </summary>
        public string ErrorMessage { get { return m_errorMessage; } }

        //internal access to member vars
        internal enumAsyncSearchStatusCode _StatusCode { set { m_statusCode = value; } }
        internal int _ErrorCode { set { m_errorCode = value; } }
        internal string _ErrorMessage { set { m_errorMessage = value; } }


        //==================================================================
        //  ctor
        //==================================================================
        /// <summary>
        /// Constructor.
        /// </summary>
        public AsyncSearchStatus()
        {
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
        }


        //==================================================================
        //
        //  Friend methods exposed for member vars
        //
        //==================================================================
        //no get method because property has it
        public bool CustomSet_StatusCode(string token, enumAsyncSearchStatusCode value)
        {
            // Every path logs an exit before returning, including the early return when the friend
            // token is refused.
            ECMAPILog.LogEntry();
            if (ECM.IsFriend(token))
                _StatusCode = value;
            else
                {ECMAPILog.LogExit(); return false;}
            ECMAPILog.LogExit();
            return true;
        }
        //no get method because property has it
        public bool CustomSet_ErrorCode(string token, int value)
        {
            ECMAPILog.LogEntry();
            if (ECM.IsFriend(token))
                _ErrorCode = value;
            else
                {ECMAPILog.LogExit(); return false;}
            ECMAPILog.LogExit();
            return true;
        }
        //no get method because property has it
        public bool CustomSet_ErrorMessage(string token, string value)
        {
            ECMAPILog.LogEntry();
            if (ECM.IsFriend(token))
                _ErrorMessage = value;
            else
                {ECMAPILog.LogExit(); return false;}
            ECMAPILog.LogExit();
            return true;
        }

        //
        //  Other friend methods
        //
        public bool CustomSet_SetStatusCodeFromString(string token, string value)
        {
            ECMAPILog.LogEntry();
            // The string is parsed only when the token is accepted; a refused token returns false
            // and leaves the status as it was.
            if (ECM.IsFriend(token))
                SetStatusCodeFromString(value);
            else
                {ECMAPILog.LogExit(); return false;}
            ECMAPILog.LogExit();
            return true;
        }
        /// <summary>
        /// OriginalSearchType has only an internal getter, so this token-guarded method is the only
        /// public way to set it.
        /// </summary>
        public bool CustomSet_OriginalSearchType(string token, enumSearchType value)
        {
            ECMAPILog.LogEntry();
            if (ECM.IsFriend(token))
                OriginalSearchType = value;
            else
                {ECMAPILog.LogExit(); return false;}
            ECMAPILog.LogExit();
            return true;
        }


        /// <summary>
        /// The type of search request that was performed (GetFolderFiles, QuickSearch, Search, etc)
        /// </summary>
        internal enumSearchType OriginalSearchType { get { return m_originalSearchType; } set { m_originalSearchType = value; } }

        //==================================================================
        //  Utility methods
        //==================================================================
        internal void SetStatusCodeFromString(string sVal)
        {
            ECMAPILog.LogEntry();
            // Matching ignores case, so "S", "Searching" and "SEARCHING" all map to Searching. A
            // null string throws here.
            sVal = sVal.ToLower();
            switch (sVal)
            {
                case "s": //"S - searching" means the asynchronous search is still in progress
                case "searching":
                    _StatusCode = enumAsyncSearchStatusCode.Searching;
                    break;
                case "e": //an error occurred during the search
                case "error":
                    _StatusCode = enumAsyncSearchStatusCode.Error;
                    break;
                case "c": //the search completed with success
                case "complete":
                // Any unrecognised value, including an empty string, is treated as Complete, so an
                // unknown server code reads as success rather than as an error.
                default:
                    _StatusCode = enumAsyncSearchStatusCode.Complete;
                    break;
            }
            ECMAPILog.LogExit();
        }


    }//class AsyncSearchStatus
}//namespace Agilent.ECMAPI
