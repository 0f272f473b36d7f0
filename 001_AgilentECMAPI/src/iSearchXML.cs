/*
 * Exposes a parsed search: Parse takes an XML string, and the other members give read-only access
 * to the type, expression, original XML and folder ID.
 */
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    [ComVisible(true)]	
    public interface ISearchXML
    {
        [DispIdAttribute(100)]
        enumSearchType SearchType { get; }
        [DispIdAttribute(101)]
        string Expression { get; }
        [DispIdAttribute(102)]
        string OriginalXML { get; }
        [DispIdAttribute(103)]
        void Parse(string xml);
        /// <summary>
        /// DefaultsXML is the only member with a setter.
        /// </summary>
        [DispIdAttribute(104)]
        string DefaultsXML { get; set; }
        [DispIdAttribute(105)]
        string FolderID { get; }
    }  
}
