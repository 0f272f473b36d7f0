using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// A class which can be used to perform searches of file info data in ECM.
    /// </summary>
    [ProgId("Agilent.ECMAPI.FileFinder"),
    ClassInterfaceAttribute(ClassInterfaceType.None),
    GuidAttribute("28801506-31C4-4a38-A748-8C3D4969564A")]
    public class FileFinder : IFileFinder, IFileFinder_api
    {
        //property logic
        public IECM ixECMInstance { get { return ECMInstance; } set { ECMInstance = (ECM)value; } }
        /// <summary>
        /// These COM-facing wrappers cast to the concrete classes, so passing another
        /// implementation of the interface throws InvalidCastException.
        /// </summary>
        public IECMObjectID ixFolderID { get { return FolderID; } set { FolderID = (ECMObjectID)value; } }
        public IECMObjectID ixGroupID { get { return GroupID; } set { GroupID = (ECMObjectID)value; } }
        public IECMObjectID ixFileID { get { return FileID; } set { FileID = (ECMObjectID)value; } }
        public IAsyncSearchStatus ixSearchStatus { get { return SearchStatus; } }
        public IFileInfos ixFileResults { get { return FileResults; } }
        public IFolderInfos ixFolderResults { get { return FolderResults; } }

        //func logic
        public bool ixCustomSet_SearchStatus(string token, IAsyncSearchStatus value)
        {   return this.CustomSet_SearchStatus(token, (AsyncSearchStatus)value);   }
        public void ixInitFromSearchXML(ISearchXML oSearchXML)
        {   InitFromSearchXML((SearchXML)oSearchXML);   }

        //==================================================================
        //  members
        //==================================================================
        private ECM m_ecm = null;
        private enumSearchType m_searchType = enumSearchType.GetFolderFiles;
        private bool m_getCount = false;
        private bool m_getFoldersOnly = false;
        private string m_startDate = null;
        private string m_endDate = null;
        /// <summary>
        /// The ID fields start as empty ECMObjectID instances rather than null, so callers can read
        /// StringValue without a null check.
        /// </summary>
        private ECMObjectID m_folderID = new ECMObjectID("");
        private string[] m_filetypeFilter = null;
        private string m_searchExpression = "";
        private string[] m_sortColumns = null;
        private bool m_sortAscending = true;
        /// <summary>
        /// Row numbering is 1-based; the default 1 starts from the first result.
        /// </summary>
        private int m_startIndex = 1;
        private bool m_asyncronous = false;
        private string m_recordRetentionClass = "";
        private ECMObjectID m_groupID = new ECMObjectID("");
        private ECMObjectID m_fileID = new ECMObjectID("");
        /// <summary>
        /// 0 means no limit, so every matching file is returned.
        /// </summary>
        private int m_chunkSize = 0;
        private string[] m_displayColumns = null;
        /// <summary>
        /// -1 means search all metatables; any other value narrows the search to one table.
        /// </summary>
        private int m_metatableNumber = -1;         //the metatable number to search for. -1 if search all metatables.
        private int m_lastMetatableNumber = 1;      //the last metatable number to search for.
        private string m_searchGUID = "";
        private AsyncSearchStatus m_asyncSearchStatus = null;
        private int m_rowCount = 0;
        private FileInfos m_fileResults = null;
        private FolderInfos m_folderResults = null;
        
        //public properties
        /// <summary>
        /// The Document Manager object associated with this object. This must be set
        /// for any ECM operations to be performed.
        /// </summary>
        public ECM ECMInstance { get { return m_ecm; } set { m_ecm = value; } }
        /// <summary>
        /// The type of search to perform.
        /// </summary>
        public enumSearchType SrchType { get { return m_searchType; } set { m_searchType = value; } }
        /// <summary>
        /// When the search results are returned, should a count of returned 
        /// rows also be returned? Slows down search performance on large searches.
        /// </summary>
        public bool GetCount { get { return m_getCount; } set { m_getCount = value; } }
        /// <summary>
        /// When using GetFolderFiles, should only folders be returned? (optimization)
        /// </summary>
        public bool GetFoldersOnly { get { return m_getFoldersOnly; } set { m_getFoldersOnly = value; } }
        /// <summary>
        /// The search start date to search by - in the format YYYY-MM-DD
        /// </summary>
        public string StartDate { get { return m_startDate; } set { m_startDate = value; } }
        /// <summary>
        /// The search end date to search by - in the format YYYY-MM-DD
        /// </summary>
        public string EndDate { get { return m_endDate; } set { m_endDate = value; } }
        /// <summary>
        /// The folder to perform a GetFolderFiles subfolder search by
        /// </summary>
        public ECMObjectID FolderID { get { return m_folderID; } set { m_folderID = value; } }
        /// <summary>
        /// An array of file type extensions (starting with '.') to filter by:
        /// e.g. { ".doc", ".txt" } for MS Word Documents and Text files.
        /// </summary>
        public string[] FiletypeFilter { get { return m_filetypeFilter; } set { m_filetypeFilter = value; } }
        /// <summary>
        /// A text seach expression: e.g. (AAA OR BBB) AND (CCC or DDD);
        /// Valid operators: AND, OR; Invalid keywords: XOR
        /// Completely separate from date, filetype, and metadata filters.
        /// </summary>
        public string SearchExpression { get { return m_searchExpression; } set { m_searchExpression = value; } }
        /// <summary>
        /// An array of column names to sort the results by.
        /// e.g. for Acuum { "title,client,treenode,user_name,TimeStampCreated" }
        /// </summary>
        public string[] SortColumns { get { return m_sortColumns; } set { m_sortColumns = value; } }
        /// <summary>
        /// Should the results of the search be sorted in an ascending
        /// order or a descending order?
        /// </summary>
        public bool SortAscending { get { return m_sortAscending; } set { m_sortAscending = value; } }
        /// <summary>
        /// The row number from the search result that the caller would like to
        /// start retrieving results at, by default 1 (for the first row).
        /// </summary>
        public int StartIndex { get { return m_startIndex; } set { m_startIndex = value; } }
        /// <summary>
        /// Whether the search operation should be performed asynchronously 
        /// and return immediately back to the caller.
        /// </summary>
        public bool Asyncronous { get { return m_asyncronous; } set { m_asyncronous = value; } }
        /// <summary>
        /// The class of files which ECMAPI should return which have been tagged
        /// with one of our electronic retention classes.
        /// </summary>
        public string RecordRetentionClass { get { return m_recordRetentionClass; } set { m_recordRetentionClass = value; } }
        /// <summary>
        /// ID of file group to search for SrchType = GetFileGroupFiles
        /// </summary>
        public ECMObjectID GroupID { get { return m_groupID; } set { m_groupID = value; } }
        /// <summary>
        /// ID of file to search for (For example when SrchType = GetRelatedFiles.)
        /// </summary>
        public ECMObjectID FileID { get { return m_fileID; } set { m_fileID = value; } }
        /// <summary>
        /// Maximum number of files to be retrieved. Default is 0 for all files.
        /// </summary>
        public int ChunkSize { get { return m_chunkSize; } set { m_chunkSize = value; } }
        /// <summary>
        /// List of metadata items and/or columns to display in the list of files returned
        /// as results from a search for SrchType = DisplayList. Columns are specified
        /// first in the list, followed by metadata items
        /// </summary>
        public string[] DisplayColumns { get { return m_displayColumns; } set { m_displayColumns = value;} }

        /// <summary>
        /// The metatable number to narrow the search by.
        /// </summary>
        public int MetatableNumber { get { return m_metatableNumber; } set { m_metatableNumber = value; } }
        /// <summary>
        /// The last metatable number to narrow the search by.
        /// </summary>
        public int LastMetatableNumber { get { return m_lastMetatableNumber; } set { m_lastMetatableNumber = value; } }

        /// <summary>
        /// If an asynchronous search was performed, the caller can call GetAsyncSearchStatus to
        /// get more info about the status of the search.
        /// </summary>
        public string SearchGUID { get{ return m_searchGUID; } }
        /// <summary>
        /// The last time GetAsyncSearchStatus was called, if an asynchronous search was performed,
        /// more info about the status of the search was kept in this object. This property returns
        /// that object.
        /// </summary>
        public AsyncSearchStatus SearchStatus { get { return m_asyncSearchStatus; } }

        //
        // SEARCH RESULTS
        //
        /// <summary>
        /// If the GetCount flag was set in FileFinder, then this method will return 
        /// the number of rows returned by a search. Undefined otherwise.
        /// </summary>
        public int RowCount { get { return m_rowCount; } }
        /// <summary>
        /// Returns the list of desired file info objects from the search operation.
        /// </summary>
        public FileInfos FileResults { get { return m_fileResults; } }
        /// <summary>
        /// Returns the list of desired folder info objects from the search operation.
        /// </summary>
        public FolderInfos FolderResults { get { return m_folderResults; } }



        //==================================================================
        //
        //  Friend methods exposed for member vars
        //
        //==================================================================

        public bool CustomSet_MetatableNumber(string token, int value)
        {
            // Each CustomSet_ method writes its field only when ECM.IsFriend accepts the token,
            // returning false and changing nothing otherwise.
            if (ECM.IsFriend(token))
                 _MetatableNumber = value;
            else
                return false;
            return true;
        }
        public bool CustomSet_LastMetatableNumber(string token, int value)
        {
            if (ECM.IsFriend(token))
                 _LastMetatableNumber = value;
            else
                return false;
            return true;
        }
        public bool CustomSet_SearchStatus(string token, AsyncSearchStatus value)
        {
            if (ECM.IsFriend(token))
                 _SearchStatus = value;
            else
                return false;
            return true;
        }
        public bool CustomSet_SearchGUID(string token, string value)
        {
            if (ECM.IsFriend(token))
                 _SearchGUID = value;
            else
                return false;
            return true;
        }
        public bool CustomSet_RowCount(string token, int value)
        {
            if (ECM.IsFriend(token))
                 _RowCount = value;
            else
                return false;
            return true;
        }

        //
        //  Internal property and method setter accessors
        //
        internal int _MetatableNumber { set { m_metatableNumber = value; } }     //no get method because property has it
        internal int _LastMetatableNumber { set { m_lastMetatableNumber = value; } }     //no get method because property has it
        internal string _SearchGUID { set { m_searchGUID = value; } }  //no get method because property has it
        internal AsyncSearchStatus _SearchStatus { set { m_asyncSearchStatus = value; } }  //no get method because property has it
        internal int _RowCount { set { m_rowCount = value; } }  //no get method because property has it
        /// <summary>
        /// The result collections have no public setter, so DoSearch and the search code are the
        /// only places that replace them.
        /// </summary>
        internal FileInfos _FileResults { set { m_fileResults = value; } } //no get method because property has it
        internal FolderInfos _FolderResults { set { m_folderResults = value; } } //no get method because property has it

        //==================================================================
        //  ctor
        //==================================================================
        /// <summary>
        /// Constructor.
        /// </summary>
        public FileFinder()
        {
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public FileFinder(ECM ecm)
        {
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            ECMAPILog.LogExit();
        }

        //==================================================================
        //  Public methods
        //==================================================================
        
        /// <summary>
        /// Performs a search for file info object data in ECM based on the member 
        /// criteria variables and the desired type of search.
        /// </summary>
        public void DoSearch()
        {
            ECMAPILog.LogEntry();

            // Throws before the result collections are touched when ECMInstance is not set, so a
            // failed call leaves the previous results in place.
            ValidateECM();

            // Existing collections are cleared and reused rather than replaced, so a reference a
            // caller kept from FileResults or FolderResults is emptied by the next search.
            if (m_fileResults == null) m_fileResults = new FileInfos(m_ecm); else m_fileResults.Clear();
            if (m_folderResults == null) m_folderResults = new FolderInfos(m_ecm); else m_folderResults.Clear();

            // The search fills the result collections on this object, so they must exist before
            // this call.
            m_ecm.internalDoSearch(this);
            ECMAPILog.LogExit();
        }


        /// <summary>
        /// This method can preload a FileFinder object from an existing saved XML string -
        /// but doesn't repopulate the search results
        /// </summary>
        public void InitFromSearchXML(SearchXML oSearchXML)
        {
            ECMAPILog.LogEntry();
            // Only the search type, expression and folder are copied; dates, filters, sort order
            // and paging keep whatever values this object already had.
            SrchType = oSearchXML.SearchType;
            SearchExpression = oSearchXML.Expression;

            //only set the folder when one was given
            string folderID = oSearchXML.FolderID;
            // An empty folder ID in the saved search leaves the current FolderID unchanged instead
            // of clearing it. A null FolderID here throws.
            if (folderID.Length > 0)
            {
                // When an ID object already exists it is updated in place, so any reference a
                // caller holds to FolderID sees the new value.
                if (m_folderID == null)
                    m_folderID = new ECMObjectID(folderID);
                else
                    m_folderID.StringValue = folderID;
            }
            ECMAPILog.LogExit();
        }



        //====================================================================
        //
        //  Private methods
        //
        //====================================================================


        //Utility methods
        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            // Shared by the public methods that reach ECM; it throws an ECMException with the
            // ECMNotSet code instead of letting a null reference fail later.
            if (ECMInstance == null)
            {
                int errorCode = 0;
                string errorMessage = "";
                ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref errorCode, ref errorMessage);
                ECMException.DoThrow(new ECMException(errorCode, errorMessage));
            }
            ECMAPILog.LogExit();
        }

    }

}
