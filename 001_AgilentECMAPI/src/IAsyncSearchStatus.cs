using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary> 
    /// Represents the APIs.
    /// </summary> 
    public interface IAsyncSearchStatus
    {
        /// <summary> 
        /// Represents the status of the asynchronous operation.
        /// </summary>
        [DispId(100)] enumAsyncSearchStatusCode StatusCode { get; }

        /// <summary> 
        /// Represents the error code as reported by the ASyncSearch API.
        /// </summary>
        [DispId(101)] int ErrorCode { get; }

        /// <summary> 
        /// Represents the error message as reported by the ASyncSearch API.
        /// If the ASyncSearch completes successfully, this returns an empty string.
        /// </summary>
        [DispId(102)] string ErrorMessage { get; }

        /// <summary>
        /// The status fields are read-only to clients. These token-checked setters are how values
        /// get filled in.
        /// </summary>
        [DispId(103)] bool CustomSet_StatusCode(string token, enumAsyncSearchStatusCode value);

        [DispId(104)] bool CustomSet_ErrorCode(string token, int value);

        [DispId(105)] bool CustomSet_ErrorMessage(string token, string value);

        /// <summary>
        /// Sets StatusCode by parsing a string. The bool result reports success.
        /// </summary>
        [DispId(106)] bool CustomSet_SetStatusCodeFromString(string token, string value);

        /// <summary> 
        /// Sets what type of search was issued so it is known how to load
        /// the results when the search completes.
        /// </summary>
        [DispId(107)]
        bool CustomSet_OriginalSearchType(string token, enumSearchType value);

    }
}
