using System;
using System.Text;
using System.IO;

using System.Runtime.InteropServices;

using System.Web;

using System.Xml;

namespace Agilent.ECMAPI
{
	/// <summary>
	/// The FileInfo class exposes attributes of a File that is stored in ECM
	/// together with methods to to manipulate the collections contained by
	/// the FileInfo.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), Guid("8B246B90-D063-4a7a-8606-1A3F27FAF2EE"), ProgId("Agilent.ECMAPI.FileInfo")]
	public class FileInfo: IFileInfo, IFileInfo_api
	{
		/// <summary>
		/// LoadFromDOM refuses data whose CLASSVERSION is greater than this value. Raise it when
		/// the XML layout changes in a way older readers cannot handle.
		/// </summary>
		internal const uint CLASSVERSION = 1;

		private ECM m_ecm;						  // An internal pointer to the ECM object that the FileInfo is bound to via the ECMInstance public property
		
		private ECMObjectID			m_id;
		private string				m_createDate;
		private string				m_modifiedDate;
		private long				m_fileSize;
		private bool				m_isPermanent;
		private string				m_originalName;
		private long				m_revisionNumber;
		private long				m_maxRevisions;
		private bool				m_canHaveRevisions;
		private bool				m_canHaveSignatures;
		private long				m_checkSum;
		private string				m_comment;
		private string				m_sourceFolder;				 
		private string				m_sourceComputerName;		 
		private string				m_uploadReason;								 
		private string				m_uploadDate;
		private string				m_uploadUser;
		private bool				m_isReadOnly;
		private string				m_shortDisplayName;
		private ECMObjectID			m_folderID;
		private string				m_OSOwnerAtUpload;			 
		private string				m_LoggedInUserAtUpload;		 
		private string				m_documentRetentionClass;
		private string				m_domainID;
		private string				m_MD5Checksum;
		private string				m_displayName;
		private long				m_numSignatures;
		private bool				m_isLatestRevision;
		private enumCheckoutState	m_checkOutState;

		private FileGroupInfos		m_fileGroups;
		private UserDefinedKeys		m_userDefinedKeys;
		private FileActivityLogEntries	m_activityLogEntries;
		private ElectronicSignatures	m_electronicSignatures;
		private FileKeySets				m_fileKeySets;

		private string				m_checkoutUser;
		private string				m_checkoutTime;
		private string				m_checkoutLocation;
		private string				m_checkoutReason;

		private string				m_processingState;  // A file that has been put into a purge or archive batch job is exposed
														// as being interim during the time that it is being processed.
														// Files are in one of these states: interim, purgable, or archivable.  
														//
														// Values for this field: "Interim", "Purgable", or "Archivable"

		private string				m_compoundUserID;

		private string	m_SearchResult_FolderName;  // This value is used to bind search results to lists.
		private string	m_SearchResult_FullPath;    // This value is used to bind search results to lists.
		private string	m_SearchResult_FinalDisposition;  // This value is used to bind search results to lists.

		public ECM ECMInstance 
		{
			get { return m_ecm; }
			// The setter goes through InitWithECM, so rebinding also rebuilds every child
			// collection and discards any loaded contents.
			set { InitWithECM(value); }
		}
		
		/// <summary>
		/// The ID is the unique ECM ID for the file within the ECM system.
		/// </summary>
		public ECMObjectID ID 
		{
			get { return m_id; }
			set { m_id = value; }
		}

		/// <summary>
		/// The CreateDate property exposes the date and time the file was created.
		/// </summary>
		public string CreateDate			{ get { return m_createDate; } }
		/// <summary>
		/// The ModifiedDate property exposes the date and time the file was last 
		/// modified.
		/// </summary>
		public string ModifiedDate			{ get { return m_modifiedDate; } }
		/// <summary>
		/// The FileSize property exposes the file size for the file in bytes.
		/// </summary>
		public long FileSize				{ get { return m_fileSize; } }
		public bool Permanent				{ get { return m_isPermanent; } }
		/// <summary>
		/// The OriginalName property exposes the original file name of the file when 
		/// it was first uploaded to ECM.
		/// </summary>
		public string OriginalName			{ get { return m_originalName; } }
		public long RevisionNumber			{ get { return m_revisionNumber; } }
		public long MaxRevisions			{ get { return m_maxRevisions; } }
		public bool CanHaveRevisions		{ get { return m_canHaveRevisions; } }
		public bool CanHaveSignatures		{ get { return m_canHaveSignatures; } }
		public long CheckSum				{ get { return m_checkSum; } }
		/// <summary>
		/// The Comment property exposes the comment return property for a file.
		/// </summary>
		public string Comment				{ get { return m_comment; } }
		
		public string SourceFolder			{ get { return m_sourceFolder; } }
		public string SourceComputerName	{ get { return m_sourceComputerName; } }
		public string UploadReason			{ get { return m_uploadReason; } }
		public string UploadDate 			{ get { return m_uploadDate; } }
		public string UploadUser 			{ get { return m_uploadUser; } }
		public bool ReadOnly				{ get { return m_isReadOnly; } }
		/// <summary>
		/// The ShortDisplayName property exposes a display string that has the form 
		/// [short_original_name]-R[Revision#].  If Original name is [original_file_name]
		/// and revision is [revision_number],
		/// then ShortDisplayMame is [original_file_name].R[revision_number].
		/// </summary>
		public string ShortDisplayName 		{ get { return m_shortDisplayName; } }
		public ECMObjectID FolderID			{ get { return m_folderID; } }
		public string OSOwnerAtUpload		{ get { return m_OSOwnerAtUpload; } }
		public string LoggedInUserAtUpload	{ get { return m_LoggedInUserAtUpload; } }
		public string DocumentRetentionClass { get { return m_documentRetentionClass; } }
		public string DomainID				{ get { return m_domainID; } }
		public string MD5Checksum			{ get { return m_MD5Checksum; } }
		/// <summary>
		/// The DisplayName property exposes the original file name for the file.  This name is used for 
		/// display purposes.
		/// </summary>
		public string DisplayName 			{ get { return m_displayName; } }
		/// <summary>
		/// The NumSignatures property exposes the number of electronic signatures
		/// that a file has.
		/// </summary>
		public long NumSignatures			{ get { return m_numSignatures; } }
		/// <summary>
		/// The LatestRevision property exposes whether the file is the latest 
		/// revision of a particular original name.
		/// </summary>
		public bool LatestRevision 			{ get { return m_isLatestRevision; } }
		/// <summary>
		/// The COState property exposes whether the file is checked out, and if so
		/// by who.  The possible values are:
		///		public enum enumCheckoutState
		///		{
		///			NotCheckedOut,				// not checked out
		///			PendingCheckoutByCurrentUser,	// a checkout request for the file has been placed by the current user
		///			CheckedOutByCurrentUser,		// the file is currently accessible by the current user
		///			PendingCheckoutByAnotherUser,	// a checkout request for the file has been placed by another user
		///			CheckedOutByAnotherUser,		// the file is currentl being accessed by another user
		///			
		///			FilesIsArchived,			// The file is archived.  It needs to be restored before 
		///									//   it can be checked out.
		///			
		///			FileIsReadOnly,				// The fle is read-only and cannot be checked out.
		///			FileVersionIsNotTopRevision	// The file is an earlier revision than the latest revision.
		///										//   It cannot be checked out.
		/// 
		///			FileIsPendingArchive,		// The file has been put into an archive batch job and is in a transitory phase (until the job is completed).
		///			FileIsPendingPurge,			// The file has been put into a purge batch job and is in a transitory phase (until the job is completed).
		///			
		///			Unknown						// The ECM Folder/File manager has not been initialized.
		///
		///		}
		/// </summary>
		public enumCheckoutState COState	{ get { return m_checkOutState; } }
		/// <summary>
		/// The CheckoutUser property exposes the user ID of the user that has a file checked out.
		/// </summary>
		public string CheckoutUser			{ get { return m_checkoutUser; } }
		/// <summary>
		/// The CheckoutTime property exposes the time that the file was most recently checked out.
		/// </summary>
		public string CheckoutTime			{ get { return m_checkoutTime; } }
		/// <summary>
		/// The CheckoutLocation property exposes the computer name from which the file was most recently
		/// checked out.
		/// </summary>
		public string CheckoutLocation		{ get { return m_checkoutLocation; } }
		/// <summary>
		/// The CheckoutReason property exposes the checkout reason for the most recent checkout on
		/// the file.
		/// </summary>
		public string CheckoutReason		{ get { return m_checkoutReason; } }
		/// <summary>
		/// The CompoundUserID is a combined userid/comment value.  Parsing
		/// rules are specific to the agent.  Compound value support is agent-
		/// sepcific and is not generic.
		/// 
		/// You must observe the following agent-specific rules for this compound value:
		/// 
		/// [userid_no_whitespace;comment]
		///    -userid does not contain any whitespace
		///    -";" separates userid and comment
		///    -The comment can contain whitespace if needed.
		///    -Including the ";" delimiter is optional; however, it is recommend that 
		///     you specify this delimiter explictly (even if the comment is not specified but defaulted to
		///     empty).
		/// </summary>
		public string CompoundUserID		{ get { return m_compoundUserID; } }
		/// <summary>
		/// The _SearchResult_FolderName property exposes bound search results for the simple query agent
		/// as a text field in the repository bound list combo
		/// box.
		/// </summary>
		public string SearchResult_FolderName	{ get { return m_SearchResult_FolderName; } }
		/// <summary>
		/// The _SearchResult_FullPath property exposes bound search results for the simple query agent
		/// as a text field in the repository bound list combo
		/// box.
		/// </summary>
		public string SearchResult_FullPath		{ get { return m_SearchResult_FullPath; } }
		/// <summary>
		/// The _SearchResult_FinalDisposition property exposes bound search results for the simple query agent
		/// as a text field in the repository bound list combo
		/// box.
		/// </summary>
		public string SearchResult_FinalDisposition	{ get { return m_SearchResult_FinalDisposition; } }
		
		//
		// hack (poor binding support)
		//
		public int FileSizeAsInt			{ get { return (int)m_fileSize; } }
		public int RevisionNumberAsInt		{ get { return (int)m_revisionNumber; } }
		public int CheckSumAtInt			{ get { return (int)m_checkSum; } }
		public int MaxRevisionsAsInt		{ get { return (int)m_maxRevisions; } }
		public int NumSignaturesAsInt		{ get { return (int)m_numSignatures; } }
		
		// private setters ----------------------------------------
		// only friends=ECM classes use these setters
		//

		internal string _CreateDate
		{
			set { m_createDate = value; }
		}
		internal string _ModifiedDate
		{
			set { m_modifiedDate = value; }
		}
		internal long _FileSize
		{
			set { m_fileSize = value; }
		}
		internal bool _Permanent
		{
			set { m_isPermanent = value; }
		}
		internal string _OriginalName
		{
			set { m_originalName = value; }
		}
		internal long _RevisionNumber
		{
			set { m_revisionNumber = value; }
		}
		internal long _MaxRevisions
		{
			set { m_maxRevisions = value; }
		}
		internal bool _CanHaveRevisions
		{
			set { m_canHaveRevisions = value; }
		}
		internal bool _CanHaveSignatures
		{
			set { m_canHaveSignatures = value; }
		}
		internal long _CheckSum
		{
			set { m_checkSum = value; }
		}
		internal string _Comment
		{
			set { m_comment = value; }
		}
		internal string _SourceFolder
		{
			set { m_sourceFolder = value; }
		}
		internal string _SourceComputerName
		{
			set { m_sourceComputerName = value; }
		}
		internal string _UploadReason
		{
			set { m_uploadReason = value; }
		}
		internal string _UploadDate
		{
			set { m_uploadDate = value; }
		}
		internal string _UploadUser
		{
			set { m_uploadUser = value; }
		}
		internal bool _ReadOnly
		{
			set { m_isReadOnly = value; }
		}
		internal string _ShortDisplayName
		{
			set { m_shortDisplayName = value; }
		}
		internal ECMObjectID _FolderID
		{
			set { m_folderID = value; }
		}
		internal string _OSOwnerAtUpload
		{
			set { m_OSOwnerAtUpload = value; }
		}
		internal string _LoggedInUserAtUpload
		{
			set { m_LoggedInUserAtUpload = value; }
		}
		internal string _DocumentRetentionClass
		{
			set { m_documentRetentionClass = value; }
		}
		internal string _DomainID
		{
			set { m_domainID = value; }
		}
		internal string _MD5Checksum
		{
			set { m_MD5Checksum = value; }
		}
		internal string _DisplayName
		{
			set { m_displayName = value; }
		}
		internal long _NumSignatures
		{
			set { m_numSignatures = value; }
		}
		internal bool _LatestRevision
		{
			set { m_isLatestRevision = value; }
		}
		internal enumCheckoutState _COState
		{
			set { m_checkOutState = value; }
		}
		internal string _CheckoutUser
		{
			set { m_checkoutUser = value; }
		}
		internal string _CheckoutTime
		{
			set { m_checkoutTime = value; }
		}
		internal string _CheckoutLocation
		{
			set { m_checkoutLocation = value; }
		}
		internal string _CheckoutReason
		{
			set { m_checkoutReason = value; }
		}
		internal string _CompoundUserID
		{
			set { m_compoundUserID = value; }
		}
		internal string _SearchResult_FolderName
		{
			set { m_SearchResult_FolderName = value; }
		}
		internal string _SearchResult_FullPath
		{
			set { m_SearchResult_FullPath = value; }
		}
		internal string _SearchResult_FinalDisposition
		{
			set { m_SearchResult_FinalDisposition = value; }
		}
		internal string _ProcessingState
		{
			// This reads and writes the same field as the public ProcessingState property.
			get { return m_processingState; }
			set { m_processingState = value; }
		}

		//
		// new attributes (FileFlagChange)
		// 
		/// <summary>
		/// This field indicates whether the file is put into an archive or purge batch job and is pending
		/// completion of that job.
		/// 
		/// If the getter is used, the possible values for this field are:
		///		public const string s_Pending_InterimState = "Interim";
		///		public const string s_Pending_PurgableState = "Purgeable";
		///		public const string s_Pending_ArchivableState = "Archivable";
		/// </summary>
		public string ProcessingState		
		{ 
			get { return m_processingState; }
			set { m_processingState = value; }
		}
		
		/// <summary>
		/// CustomSet_CreateDate is a method used to set the value for
		/// the _CreateDate variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_CreateDate(string token, string value)
		{
			// A rejected token returns false and leaves the field untouched. No exception is
			// thrown, so callers must check the result.
			if (ECM.IsFriend(token) == false) return false;
			_CreateDate = value;
			return true;
		}
		/// <summary>
		/// CustomSet_ModifiedDate is a method used to set the value for
		/// the _ModifiedDate variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_ModifiedDate(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_ModifiedDate = value;
			return true;
		}
		/// <summary>
		/// CustomSet_FileSize is a method used to set the value for
		/// the _FileSize variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_FileSize(string token, long value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_FileSize = value;
			return true;
		}
		/// <summary>
		/// CustomSet_Permanent is a method used to set the value for
		/// the _Permanent variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_Permanent(string token, bool value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_Permanent = value;
			return true;
		}
		/// <summary>
		/// CustomSet_OriginalName is a method used to set the value for
		/// the _OriginalName variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_OriginalName(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_OriginalName = value;
			return true;
		}
		/// <summary>
		/// CustomSet_RevisionNumber is a method used to set the value for
		/// the _RevisionNumber variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_RevisionNumber(string token, long value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_RevisionNumber = value;
			return true;
		}
		/// <summary>
		/// CustomSet_MaxRevisions is a method used to set the value for
		/// the _MaxRevisions variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_MaxRevisions(string token, long value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_MaxRevisions = value;
			return true;
		}
		/// <summary>
		/// CustomSet_CanHaveRevisions is a method used to set the value for
		/// the _CanHaveRevisions variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_CanHaveRevisions(string token, bool value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_CanHaveRevisions = value;
			return true;
		}
		/// <summary>
		/// CustomSet_CanHaveSignatures is a method used to set the value for
		/// the _CanHaveSignatures variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_CanHaveSignatures(string token, bool value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_CanHaveSignatures = value;
			return true;
		}
		/// <summary>
		/// CustomSet_CheckSum is a method used to set the value for
		/// the _CheckSum variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_CheckSum(string token, long value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_CheckSum = value;
			return true;
		}
		/// <summary>
		/// CustomSet_Comment is a method used to set the value for
		/// the _Comment variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_Comment(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_Comment = value;
			return true;
		}
		/// <summary>
		/// CustomSet_SourceFolder is a method used to set the value for
		/// the _SourceFolder variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_SourceFolder(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_SourceFolder = value;
			return true;
		}
		/// <summary>
		/// CustomSet_SourceComputerName is a method used to set the value for
		/// the _SourceComputerName variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_SourceComputerName(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_SourceComputerName = value;
			return true;
		}
		/// <summary>
		/// CustomSet_UploadReason is a method used to set the value for
		/// the _UploadReason variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_UploadReason(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_UploadReason = value;
			return true;
		}
		/// <summary>
		/// CustomSet_UploadDate is a method used to set the value for
		/// the _UploadDate variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_UploadDate(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_UploadDate = value;
			return true;
		}
		/// <summary>
		/// CustomSet_UploadUser is a method used to set the value for
		/// the _UploadUser variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_UploadUser(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_UploadUser = value;
			return true;
		}
		/// <summary>
		/// CustomSet_ReadOnly is a method used to set the value for
		/// the _ReadOnly variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_ReadOnly(string token, bool value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_ReadOnly = value;
			return true;
		}
		/// <summary>
		/// CustomSet_ShortDisplayName is a method used to set the value for
		/// the _ShortDisplayName variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_ShortDisplayName(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_ShortDisplayName = value;
			return true;
		}
		/// <summary>
		/// CustomSet_FolderID is a method used to set the value for
		/// the _FolderID variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_FolderID(string token, ECMObjectID value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_FolderID = value;
			return true;
		}
		/// <summary>
		/// CustomSet_OSOwnerAtUpload is a method used to set the value for
		/// the _OSOwnerAtUpload variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_OSOwnerAtUpload(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_OSOwnerAtUpload = value;
			return true;
		}
		/// <summary>
		/// CustomSet_LoggedInUserAtUpload is a method used to set the value for
		/// the _LoggedInUserAtUpload variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_LoggedInUserAtUpload(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_LoggedInUserAtUpload = value;
			return true;
		}
		/// <summary>
		/// CustomSet_DocumentRetentionClass is a method used to set the value for
		/// the _DocumentRetentionClass variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_DocumentRetentionClass(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_DocumentRetentionClass = value;
			return true;
		}
		/// <summary>
		/// CustomSet_DomainID is a method used to set the value for
		/// the _DomainID variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_DomainID(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_DomainID = value;
			return true;
		}
		/// <summary>
		/// CustomSet_MD5Checksum is a method used to set the value for
		/// the _MD5Checksum variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_MD5Checksum(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_MD5Checksum = value;
			return true;
		}
		/// <summary>
		/// CustomSet_DisplayName is a method used to set the value for
		/// the _DisplayName variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_DisplayName(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_DisplayName = value;
			return true;
		}
		/// <summary>
		/// CustomSet_NumSignatures is a method used to set the value for
		/// the _NumSignatures variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_NumSignatures(string token, long value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_NumSignatures = value;
			return true;
		}
		/// <summary>
		/// CustomSet_LatestRevision is a method used to set the value for
		/// the _LatestRevision variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_LatestRevision(string token, bool value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_LatestRevision = value;
			return true;
		}
		/// <summary>
		/// CustomSet_COState is a method used to set the value for
		/// the _COState variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_COState(string token, enumCheckoutState value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_COState = value;
			return true;
		}
		/// <summary>
		/// CustomSet_CheckoutUser is a method used to set the value for
		/// the _CheckoutUser variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_CheckoutUser(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_CheckoutUser = value;
			return true;
		}
		/// <summary>
		/// CustomSet_CheckoutTime is a method used to set the value for
		/// the _CheckoutTime variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_CheckoutTime(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_CheckoutTime = value;
			return true;
		}
		/// <summary>
		/// CustomSet_CheckoutLocation is a method used to set the value for
		/// the _CheckoutLocation variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_CheckoutLocation(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_CheckoutLocation = value;
			return true;
		}
		/// <summary>
		/// CustomSet_CheckoutReason is a method used to set the value for
		/// the _CheckoutReason variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_CheckoutReason(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_CheckoutReason = value;
			return true;
		}
		/// <summary>
		/// CustomSet_CompoundUserID is a method used to set the value for
		/// the _CompoundUserID variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_CompoundUserID(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_CompoundUserID = value;
			return true;
		}
		/// <summary>
		/// CustomSet_SearchResult_FolderName is a method used to set the value for
		/// the _SearchResult_FolderName variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_SearchResult_FolderName(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_SearchResult_FolderName = value;
			return true;
		}
		/// <summary>
		/// CustomSet_SearchResult_FullPath is a method used to set the value for
		/// the _SearchResult_FullPath variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_SearchResult_FullPath(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_SearchResult_FullPath = value;
			return true;
		}
		/// <summary>
		/// CustomSet_SearchResult_FinalDisposition is a method used to set the value for
		/// the _SearchResult_FinalDisposition variable.  You must supply the customized
		/// set token to use this method.
		/// </summary>
		public bool CustomSet_SearchResult_FinalDisposition(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_SearchResult_FinalDisposition = value;
			return true;
		}
		
		//
		// new attributes (FileFlagChange)
		public bool CustomSet_ProcessingState(string token, string value)
		{
			if (ECM.IsFriend(token) == false) return false;
			_ProcessingState = value;
			return true;
		}

		/// <summary>
		/// This static member function converts checkout states to their string equivalents
		/// </summary>
		static public string CheckoutStateAsString(enumCheckoutState eState)
		{
			// NotCheckedOut, Unknown and any undefined value have no case, so they yield the empty
			// string.
			string strState = "";
			switch (eState)
			{
				case enumCheckoutState.PendingCheckoutByCurrentUser:  // a checkout request for the file has been placed by the current user
					strState = ECMResource.GetString(ECMStringCode.s_PendingCheckoutByCurrentUser);
					break;
				case enumCheckoutState.CheckedOutByCurrentUser:		// the file is currently accessible by the current user
					strState = ECMResource.GetString(ECMStringCode.s_CheckedOutByCurrentUser);
					break;
				case enumCheckoutState.PendingCheckoutByAnotherUser:  // a checkout request for the file has been placed by another user
					strState = ECMResource.GetString(ECMStringCode.s_PendingCheckoutByAnotherUser);
					break;
				case enumCheckoutState.CheckedOutByAnotherUser:		// the file is currentl being accessed by another user
					strState = ECMResource.GetString(ECMStringCode.s_CheckedOutByAnotherUser);
					break;
				case enumCheckoutState.FilesIsArchived:			// The file is archived.  It needs to be restored before 
																	//   it can be checked out.
					strState = ECMResource.GetString(ECMStringCode.s_FilesIsArchived);
					break;
				case enumCheckoutState.FileIsReadOnly:				// The fle is read-only and cannot be checked out.
					strState = ECMResource.GetString(ECMStringCode.s_FileIsReadOnly);
					break;
				case enumCheckoutState.FileVersionIsNotTopRevision:	// The file is an earlier revision than the latest revision.
					strState = ECMResource.GetString(ECMStringCode.s_FileVersionIsNotTopRevision);
					break;
				case enumCheckoutState.FileIsPendingArchive:		// The file has been put into an archive batch job and is in a transitory phase (until the job is completed).
					strState = ECMResource.GetString(ECMStringCode.s_FileIsPendingArchive);
					break;
				case enumCheckoutState.FileIsPendingPurge:			// The file has been put into a purge batch job and is in a transitory phase (until the job is completed).
					strState = ECMResource.GetString(ECMStringCode.s_FileIsPendingPurge);
					break;
			}
			return strState;
		} // end of CheckoutStateAsString


		#region ix Methods


		public IECM ixECMInstance
		{
			get { return this.ECMInstance; }
			// The cast throws InvalidCastException when the IECM passed in is not this library's
			// ECM class.
			set { this.ECMInstance = (ECM)value; }
		}
		public IECMObjectID ixID
		{
			get { return this.ID; }
			// As above, only an ECMObjectID instance is accepted.
			set { this.ID = (ECMObjectID)value; }
		}
		public IECMObjectID ixFolderID
		{
			get { return this.FolderID; }
		}
  
		public IFileGroupInfos ixGetFileGroupInfos()
		{
			return this.GetFileGroupInfos();
		}
		public IUserDefinedKeys ixGetUserDefinedKeys()
		{
			return this.GetUserDefinedKeys();
		}
		public IFileKeySets ixGetFileKeySets()
		{
			return this.GetFileKeySets();
		}
		public IFileActivityLogEntries ixGetActivityLogEntries()
		{
			return this.GetActivityLogEntries();
		}
		public IElectronicSignatures ixGetElectronicSignatures()
		{
			return this.GetElectronicSignatures();
		}

  

		public bool ixCustomSet_FolderID(string token, IECMObjectID value)
		{
			// The cast happens before the token check, so a foreign IECMObjectID throws even when
			// the token would have been rejected.
			return this.CustomSet_FolderID(token, (ECMObjectID)value);
		}
		public IFileActivityLogEntries ixGetActivityLogEntries(bool dontLoadFromECM)
		{
			return this.GetActivityLogEntries(dontLoadFromECM);
		}
  
		#endregion ix Methods

		/// <summary>
		/// This constructor initializes the FileInfo attributes to a default
		/// state.
		/// 
		/// <example>
		/// To create a FileInfo, one uses code of the form:
		/// 
		/// VisualBasic.NET:
		/// 
		/// Dim fileInfo As ECMAPI.FileInfo = New ECMAPI.FileInfo
		/// 
		/// C#:
		/// 
		/// ECMAPI.FileInfo fileInfo = new ECMAPI.FileInfo();
		/// </example>
		/// </summary>
		public FileInfo()
		{
			// No ECM is bound here, so all five collections stay null until ECMInstance is set or
			// LoadFromDOM creates them. Calling a Get method before then dereferences a null
			// collection.
			ECMAPILog.LogEntry();
			m_ecm = null;

			m_fileGroups = null;
			m_userDefinedKeys = null;
			m_activityLogEntries = null;
			m_electronicSignatures = null;
			m_fileKeySets = null;
			// Unknown marks a record whose state has not been read from the server yet.
			m_checkOutState = enumCheckoutState.Unknown;
			m_numSignatures = 0;

			// initialize
			m_id = new ECMObjectID("");
			m_createDate= "";
			m_modifiedDate = "";
			m_fileSize= 0;
			// Permanent, CanHaveRevisions and CanHaveSignatures start as true, and ReadOnly and
			// LatestRevision start as false. These remain in effect until GetDetails or
			// LoadFromXML overwrites them.
			m_isPermanent = true;
			m_originalName = "";
			m_revisionNumber = 0;
			m_maxRevisions = 0;
			m_canHaveRevisions = true;
			m_canHaveSignatures = true;
			m_checkSum = 0;
			m_comment = "";
			m_sourceFolder = "";			 
			m_sourceComputerName = "";		 
			m_uploadReason = "";
			m_uploadDate = "";
			m_uploadUser = "";
			m_isReadOnly = false;
			m_shortDisplayName = "";
			m_folderID = new ECMObjectID("");
			m_OSOwnerAtUpload = "";			 
			m_LoggedInUserAtUpload = "";		 
			m_documentRetentionClass = "";
			m_domainID = "";
			m_MD5Checksum = "";
			m_displayName = "";
			m_numSignatures = 0;
			m_isLatestRevision = false;
			m_checkoutUser = "";
			m_checkoutTime = "";
			m_checkoutLocation = "";
			m_checkoutReason = "";

			m_processingState = "";

			m_compoundUserID = "";

			m_SearchResult_FolderName = "";
			m_SearchResult_FullPath = "";
			m_SearchResult_FinalDisposition = "";

			ECMAPILog.LogExit();
		}

		/// <summary>
		/// This constructor initializes FileInfo with an ECM instance.
		/// </summary>
		/// <param name="ecm">specifies the ECM instance with which the FileInfo
		/// will be initialized.</param>
		public FileInfo(ECM ecm)
		{
			ECMAPILog.LogEntry();
			// InitWithECM runs before the scalar fields are set. It touches only m_ecm and the
			// collections, so this order does not matter to the assignments below.
			InitWithECM(ecm);
			m_checkOutState = enumCheckoutState.Unknown;
			m_numSignatures = 0;

			// initialize
			m_id = new ECMObjectID("");
			m_createDate= "";
			m_modifiedDate = "";
			m_fileSize= 0;
			m_isPermanent = true;
			m_originalName = "";
			m_revisionNumber = 0;
			m_maxRevisions = 0;
			m_canHaveRevisions = true;
			m_canHaveSignatures = true;
			m_checkSum = 0;
			m_comment = "";
			m_sourceFolder = "";			 
			m_sourceComputerName = "";		 
			m_uploadReason = "";
			m_uploadDate = "";
			m_uploadUser = "";
			m_isReadOnly = false;
			m_shortDisplayName = "";
			m_folderID = new ECMObjectID("");
			m_OSOwnerAtUpload = "";			 
			m_LoggedInUserAtUpload = "";		 
			m_documentRetentionClass = "";
			m_domainID = "";
			m_MD5Checksum = "";
			m_displayName = "";
			m_numSignatures = 0;
			m_isLatestRevision = false;
			m_checkoutUser = "";
			m_checkoutTime = "";
			m_checkoutLocation = "";
			m_checkoutReason = "";
			
			m_processingState = "";

			m_compoundUserID = "";

			m_SearchResult_FolderName = "";
			m_SearchResult_FullPath = "";
			m_SearchResult_FinalDisposition = "";
			


			ECMAPILog.LogExit();
		}

		/// <summary>
		/// The GetDetails method populates the file info member variables.  Call this method on a 
		/// file info structure that has been updated to access a different file in ECM.
		/// <example>
		/// This code allows you to see attributes about the file exposed by the
		/// FileInfo class.
		/// 
		/// Dim nCurrent as Long, nTotal as Long
		/// Dim fileInfo as Agilent.ECMAPI.FileInfo
		///		
		///
		/// fileInfo = userECM.GetFileInfo("150-181")
		/// 
		/// response.write "ID: " & fileInfo.ID.StringValue & "&lt;br&gt;"
		/// response.write "Create Date: " & fileInfo.CreateDate & "&lt;br&gt;"
		/// response.write "Modified Date: " & fileInfo.ModifiedDate & "&lt;br&gt;"
		/// response.write "Filesize: " & fileInfo.FileSize & "&lt;br&gt;"
		/// response.write "Permanent: " & fileInfo.Permanent & "&lt;br&gt;"
		/// response.write "Original Name: " & fileInfo.OriginalName & "&lt;br&gt;"
		/// response.write "RevisionNumber: " & fileInfo.RevisionNumber & "&lt;br&gt;"
		/// response.write "Max Revisions: " & fileInfo.MaxRevisions & "&lt;br&gt;"
		/// response.write "Can Have Revisions: " & fileInfo.CanHaveRevisions & "&lt;br&gt;"
		/// response.write "Can Have Signatures: " & fileInfo.CanHaveSignatures & "&lt;br&gt;"
		/// response.write "Checksum: " & fileInfo.CheckSum & "&lt;br&gt;"
		/// response.write "Comment: " & fileInfo.Comment & "&lt;br&gt;"
		/// 
		/// response.write "Source Folder: " & fileInfo.SourceFolder & "&lt;br&gt;"
		/// response.write "Source Computer Name: " & fileInfo.SourceComputerName & "&lt;br&gt;"
		/// response.write "Upload Date: " & fileInfo.UploadDate & "&lt;br&gt;"
		/// response.write "Upload Reason: " & fileInfo.UploadReason & "&lt;br&gt;"
		/// response.write "Upload User: " & fileInfo.UploadUser & "&lt;br&gt;"
		/// response.write "ReadOnly: " & fileInfo.ReadOnly & "&lt;br&gt;"
		/// response.write "ShortDisplayName: " & fileInfo.ShortDisplayName & "&lt;br&gt;"
		/// response.write "FolderID: " & fileInfo.FolderID._FolderID_Int & "&lt;br&gt;"
		/// response.write "OSOwnerAtUpload: " & fileInfo.OSOwnerAtUpload & "&lt;br&gt;"
		/// response.write "LoggedInUserAtUpload: " & fileInfo.LoggedInUserAtUpload & "&lt;br&gt;"
		/// response.write "Document Retention Class: " & fileInfo.DocumentRetentionClass & "&lt;br&gt;"
		/// response.write "Domain ID: " & fileInfo.DomainID & "&lt;br&gt;"
		/// response.write "MD5Checksum: " & fileInfo.MD5Checksum & "&lt;br&gt;"
		/// response.write "Display Name: " & fileInfo.DisplayName & "&lt;br&gt;"
		/// response.write "NumSignatures: " & fileInfo.NumSignatures & "&lt;br&gt;"
		/// response.write "Is Latest Revision: " & fileInfo.LatestRevision & "&lt;br&gt;"
		/// response.write "Check Out State: " & fileInfo.COState & "&lt;br&gt;"
		/// 
		/// response.write "Checkout user: " & fileinfo.CheckoutUser & "&lt;br&gt;"
		/// response.write "Checkout time: " & fileinfo.CheckoutTime & "&lt;br&gt;"
		/// response.write "Checkout location: " & fileinfo.CheckoutLocation & "&lt;br&gt;"
		/// response.write "Checkout reason: " & fileinfo.CheckoutReason & "&lt;br&gt;"
		/// response.write "Compound user id: " & fileinfo.CompoundUserID & "&lt;br&gt;"
		///	
		///Response.write "Folder name (Search results): " &lt; SearchResult_FolderName & "&lt;br&gt;"
		///Response.write "Full path (Search results): " &lt; SearchResult_FullPath & "&lt;br&gt;"
		///Response.write "Final disposition (Search results): " &lt; SearchResult_FinalDisposition & "&lt;br&gt;"
		/// %&gt;
		/// </example>
		/// </summary>
		public void GetDetails()
		{
			ECMAPILog.LogEntry();
			ValidateECM();
			// An empty ID is rejected before the server is contacted. ValidateECM runs first, so a
			// missing ECM instance is reported ahead of a missing ID.
			if (ID.StringValue.Length == 0)
			{	// fileinfo needs an ID to query
				int nErrorCode = 0;
				string strMessageText = ""; 
				ECMResource.GetInfo(ECMErrorCode.IDIsMissing, ref nErrorCode, ref strMessageText);
				ECMException.DoThrow(new ECMException(nErrorCode, strMessageText));
			}

			// The server result is written back into this same object through its internal
			// setters, replacing the current field values.
			m_ecm.internalGetFileInfo(ID.StringValue, this);
			ECMAPILog.LogExit();
		}

		/// <summary>
		/// The GetFileGroupInfos method populates the file group collection with
		/// information about the file groups that the file is a member of.  Calling
		/// this method will initialize the fileInfos.fileGroupInfos attribute.
		/// 
		/// <example>
		/// This code demonstrates how to call GetFileGroups and access the file
		/// group collection attribute attached to the fileInfo class.
		/// 
		/// Dim nCurrent as Long, nTotal as Long
		/// Dim fileInfo As Agilent.ECMAPI.FileInfo
		///	
		/// fileInfo.GetFileGroupInfos()
		/// 
		/// for nCurrent=0 to fileInfo.fileGroupInfos.NumFilesInCollection -1
		///	response.write fileInfo.fileGroupInfos(nCurrent).ID.IntValue() & "&lt;br&gt;"
		/// next
		/// %&gt;
		/// </example>
		/// </summary>
		public FileGroupInfos GetFileGroupInfos()
		{
			ECMAPILog.LogEntry();
			ValidateECM();

			//
			// load the data the first time someone requests the info
			//
			if (m_fileGroups.Loaded == false) 
			{
				m_fileGroups.LoadFromECM(ID);
			}
			ECMAPILog.LogExit();
			return m_fileGroups;
		} // end of FileInfo.GetFileGroupInfos

		/// <summary>
		/// The GetUserDefinedKeys method populates the user defined keys collection
		/// with information about the user defined keys that have been set on the
		/// file.  Calling this method will initialize the fileInfos.userDefinedKeys
		/// attribute.
		/// 
		/// <example>
		/// This code demonstrates how to call GetUserDefinedKeys and how to access the returned 
		/// attributes of the method call.
		/// 
		/// Dim nCurrent as Long, nTotal as Long
		/// Dim fileInfo As Agilent.ECMAPI.FileInfo
		///	
		/// fileInfo.GetUserDefinedKeys
		/// 
		/// for nCurrent=0 to fileInfo.userDefinedKeys.NumFilesInCollection -1
		///	response.write fileInfo.userDefinedKeys(nCurrent).ID.IntValue & "&lt;br&gt;"
		///	response.write fileInfo.userDefinedKeys(nCurrent).Key & "&lt;br&gt;"
		///	response.write fileInfo.userDefinedKeys(nCurrent).Value & "&lt;br&gt;"
		/// Next
		/// %&gt;
		/// </example>
		/// </summary>
		public UserDefinedKeys GetUserDefinedKeys()
		{
			ECMAPILog.LogEntry();
			ValidateECM();

			//
			// load the data the first time someone requests the info
			//
			if (m_userDefinedKeys.Loaded == false) 
			{
				m_userDefinedKeys.LoadFromECM(ID);
			}
			ECMAPILog.LogExit();
			return m_userDefinedKeys;
		} // end of FileInfo.GetUserDefinedKeys

		/// <summary>
		/// The GetFileKeySets method populates the file key sets collection
		/// with information about the file key sets that have been set on the
		/// file.  Calling this method will initialize the fileInfos.fileKeySets
		/// attribute.
		/// 
		/// <example>
		/// This code demonstrates how to call GetFileKeySets and how to access the
		/// returned file key sets collection.
		/// 
		/// Dim nCurrent as Long, nTotal as Long
		/// Dim fileInfo As Agilent.ECMAPI.FileInfo
		/// 
		/// fileInfo.GetFileKeySets()
		/// 
		/// for nCurrent=0 to fileInfo.fileKeySets.NumFilesInCollection -1
		///	response.write fileInfo.fileKeySets(nCurrent).ID.IntValue & "&lt;br&gt;"
		///	response.write  fileInfo.fileKeySets(nCurrent).Name & "&lt;br&gt;"
		///	response.write  fileInfo.fileKeySets(nCurrent).CreateDate & "&lt;br&gt;"
		/// Next
		/// %&gt;
		/// </example>
		/// </summary>
		public FileKeySets GetFileKeySets()
		{
			ECMAPILog.LogEntry();
			ValidateECM();

			//
			// load the data the first time someone requests the info
			//
			if (m_fileKeySets == null) 
			{
				ECMAPILog.LogError("FileInfos::GetFileKeySets: m_fileKeySets is NULL - unexpected");
				return null;
			}
			if (m_fileKeySets.Loaded == false) 
			{
				m_fileKeySets.LoadFromECM(ID);
			}
			ECMAPILog.LogExit();
			return m_fileKeySets;
		} // end of FileInfo.GetFileKeySets

		/// <summary>
		/// The GetActivityLogEntries method populates the activity log entry collection
		/// with information about the activity log entries that exist on files in ECM.  
		/// 
		/// <example>
		/// This code demonstrates how to call GetActivityLogEntries and how to access the
		/// returned activity log entries collection.
		/// 
		/// Dim nCurrent as Long, nTotal as Long
		/// Dim fileInfo As Agilent.ECMAPI.ECMAPI.FileInfo	
		/// 
		/// fileInfo.GetActivityLogEntries
		/// 
		/// for nCurrent=0 to fileInfo.activityLogEntries.NumFilesInCollection -1
		///	response.write fileInfo.activityLogEntries(nCurrent).ActivityID & "&lt;br&gt;"
		///	response.write fileInfo.activityLogEntries(nCurrent).UserID & "&lt;br&gt;"
		///	response.write fileInfo.activityLogEntries(nCurrent).Hostname & "&lt;br&gt;"
		///	response.write fileInfo.activityLogEntries(nCurrent).ActivityType & "&lt;br&gt;"
		///	response.write fileInfo.activityLogEntries(nCurrent).TimeData & "&lt;br&gt;"
		///	response.write fileInfo.activityLogEntries(nCurrent).AddInfo & "&lt;br&gt;"
		///	response.write fileInfo.activityLogEntries(nCurrent).OSOwner & "&lt;br&gt;"
		///	response.write fileInfo.activityLogEntries(nCurrent).HostnameLoggedIn & "&lt;br&gt;"
		/// Next
		/// %&gt;
		/// </example>
		/// </summary>
		public FileActivityLogEntries GetActivityLogEntries()
		{
			ECMAPILog.LogEntry();
			// The file ID is copied in before any load so that chunked loading queries the current
			// file.
			m_activityLogEntries._FileID = ID;

			// With a positive ChunkSize only the next chunk is fetched, and only while Loaded is
			// false. Otherwise the whole log is loaded at once through LoadFromECM.
			if (m_activityLogEntries.ChunkSize > 0)
			{
				if (m_activityLogEntries.Loaded == false) 
				{
					m_activityLogEntries.LoadNextChunk();
				}
			}
			else
			{
				if (m_activityLogEntries.Loaded == false) 
				{
					m_activityLogEntries.LoadFromECM(ID);
				}
			}
			ECMAPILog.LogExit();
			return m_activityLogEntries;
		} // end of FileInfo.GetActivityLogEntries

		/// <summary>
		/// The GetActivityLogEntries method populates the activity log entry collection
		/// with information about the activity log entries that exist on files in ECM. 
		/// 
		/// <param name="dontLoadFromECM">A flag that specifies whether to load the activity log entries from ECM before returning them. </param>
		/// </summary>
		public FileActivityLogEntries GetActivityLogEntries(bool dontLoadFromECM)
		{
			ECMAPILog.LogEntry();
			// This returns the collection as it stands, with no server call. Only the file ID is
			// refreshed.
			if (dontLoadFromECM == true)
			{
				m_activityLogEntries._FileID = ID;
				ECMAPILog.LogExit();
				return m_activityLogEntries;
			}
			// Delegates so that the chunked and non-chunked rules above apply in one place.
			FileActivityLogEntries pEntries = GetActivityLogEntries();
			ECMAPILog.LogExit();
			return pEntries;
		}

		
		/// <summary>
		/// The GetElectronicSignatures method populates the electronic signatures collection
		/// with information about the electronic signatures that exist on files.
		/// 
		/// <example>
		/// This code demonstrates how to call GetElectronicSignatures and how to access the
		/// returned file group collection.
		/// 
		/// Dim nCurrent as Long, nTotal as Long
		/// Dim fileInfo As Agilent.ECMAPI.FileInfo
		/// 
		/// fileInfo.GetElectronicSignatures()
		/// 
		///	for nCurrent=0 to fileInfo.electronicSignatures.NumFilesInCollection -1
		///		response.write fileInfo.electronicSignatures(nCurrent).ID & "&lt;br&gt;"
		///		response.write fileInfo.electronicSignatures(nCurrent).Comment & "&lt;br&gt;"
		///		response.write fileInfo.electronicSignatures(nCurrent).UserLongName & "&lt;br&gt;"
		///		response.write fileInfo.electronicSignatures(nCurrent).UserID & "&lt;br&gt;"
		///		response.write fileInfo.electronicSignatures(nCurrent).SignatureDate & "&lt;br&gt;"
		///		response.write fileInfo.electronicSignatures(nCurrent).State & "&lt;br&gt;"
		///	Next
		/// %&gt;
		/// </example>
		/// </summary>
		public ElectronicSignatures GetElectronicSignatures()
		{
			ECMAPILog.LogEntry();
			ValidateECM();

			//
			// load the data the first time someone requests the info
			//
			if (m_electronicSignatures.Loaded == false) 
			{
				m_electronicSignatures.LoadFromECM(ID);
			}
			ECMAPILog.LogExit();
			return m_electronicSignatures;
		} // end of FileInfo.GetElectronicSignatures

    public string SaveToXML()
    {
      ECMAPILog.LogEntry();
      XmlDocument doc = new XmlDocument();
      // A null parent makes FileInfo the document root. That is the shape LoadFromXML looks for.
      SaveToDOM(doc, null);

      ECMAPILog.LogExit();
      return doc.InnerXml;
    }




    public void LoadFromXML(string data)
    {
      ECMAPILog.LogEntry();

      XmlDocument doc = new XmlDocument();
      // With no resolver, LoadXml does not fetch external DTDs or entities named in the input.
      doc.XmlResolver = null;
      doc.LoadXml(data);
      // This path only matches a FileInfo element at the document root. Any other root name makes
      // the method return without changing anything and without any error.
      XmlNode node = doc.SelectSingleNode("FileInfo");
      if (node != null)
      {
        // The document element is passed in, so LoadFromDOM reads its children. This mirrors
        // SaveToXML, which puts FileInfo at the root.
        LoadFromDOM(node);
      }

      ECMAPILog.LogExit();
    }

    internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
    {
      ECMAPILog.LogEntry();

      XmlNode fileInfoNode = doc.CreateNode(XmlNodeType.Element, "FileInfo", "");
      if (parentNode == null)
      {
        // XmlDocument allows a single root element. Calling this twice on the same document with a
        // null parent makes the second AppendChild throw.
        doc.AppendChild(fileInfoNode);
      }
      else
      {
        parentNode.AppendChild(fileInfoNode);
      }

      // This must stay the first child and must be raised whenever the element layout changes
      // incompatibly, because LoadFromDOM rejects any value greater than its own CLASSVERSION.
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CLASSVERSION", CLASSVERSION.ToString());

      CMiscUtil.AddChildElement(doc, fileInfoNode, "ID", this.ID.StringValue);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CreateDate", this.CreateDate);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "ModifiedDate", this.ModifiedDate);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "FileSize", this.FileSize.ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "Permanent", this.Permanent.ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "OriginalName", this.OriginalName);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "RevisionNumber", this.RevisionNumber.ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "MaxRevisions", this.MaxRevisions.ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CanHaveRevisions", this.CanHaveRevisions.ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CanHaveSignatures", this.CanHaveSignatures.ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CheckSum", this.CheckSum.ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "Comment", this.Comment);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "SourceFolder", this.SourceFolder);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "SourceComputerName", this.SourceComputerName);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "UploadReason", this.UploadReason);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "UploadDate", this.UploadDate);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "UploadUser", this.UploadUser);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "ReadOnly", this.ReadOnly.ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "ShortDisplayName", this.ShortDisplayName);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "FolderID", this.FolderID.StringValue);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "OSOwnerAtUpload", this.OSOwnerAtUpload);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "LoggedInUserAtUpload", this.LoggedInUserAtUpload);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "DocumentRetentionClass", this.DocumentRetentionClass);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "DomainID", this.DomainID);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "MD5Checksum", this.MD5Checksum);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "DisplayName", this.DisplayName);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "NumSignatures", this.NumSignatures.ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "LatestRevision", this.LatestRevision.ToString());
      // The enum is written as its number, not its name, so reordering enumCheckoutState members
      // would change the meaning of saved records.
      CMiscUtil.AddChildElement(doc, fileInfoNode, "COState", ((int)this.COState).ToString());
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CheckoutUser", this.CheckoutUser);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CheckoutTime", this.CheckoutTime);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CheckoutLocation", this.CheckoutLocation);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CheckoutReason", this.CheckoutReason);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "CompoundUserID", this.CompoundUserID);

      CMiscUtil.AddChildElement(doc, fileInfoNode, "ProcessingState", this.ProcessingState);

      CMiscUtil.AddChildElement(doc, fileInfoNode, "SearchResult_FolderName", this.SearchResult_FolderName);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "SearchResult_FullPath", this.SearchResult_FullPath);
      CMiscUtil.AddChildElement(doc, fileInfoNode, "SearchResult_FinalDisposition", this.SearchResult_FinalDisposition);

      // these are always set on a FileInfo object
      // if they are not needed, then they will not impact the SaveToXML call
      if (m_fileGroups != null) m_fileGroups.SaveToDOM(doc, fileInfoNode);
      if (m_userDefinedKeys != null) m_userDefinedKeys.SaveToDOM(doc, fileInfoNode);
      if (m_activityLogEntries != null) m_activityLogEntries.SaveToDOM(doc, fileInfoNode);
      if (m_electronicSignatures != null) m_electronicSignatures.SaveToDOM(doc, fileInfoNode);
      if (m_fileKeySets != null) m_fileKeySets.SaveToDOM(doc, fileInfoNode);

      ECMAPILog.LogExit();
      return true;
    }

    internal bool LoadFromDOM(XmlNode node)
    {
      ECMAPILog.LogEntry();

      uint classVersion = 0;

      string tokenText;

      XmlNode tokenNode = node.SelectSingleNode("CLASSVERSION");
      // A record without CLASSVERSION is refused outright, so every writer must emit it. SaveToDOM
      // does this as the first child.
      if (tokenNode == null)
      {
        throw (new Exception("Expected CLASSVERSION missing"));
      }
      tokenText = tokenNode.InnerText;

      // Convert.ToUInt32 throws a FormatException for non-numeric text and an OverflowException
      // for a negative or oversized value. Either one escapes before any field has been changed.
      classVersion = Convert.ToUInt32(tokenText);
      // Only versions newer than this build's CLASSVERSION are rejected. Equal or older data is
      // read by name through the switch below, so an older record simply leaves any fields it
      // lacks at their current values.
      if (classVersion > CLASSVERSION)
      {
        throw (new Exception("Attempted to load unsupported version"));
      }

      // Children are matched by element name, not by position, so their order in the XML does not
      // matter. Unknown names, including CLASSVERSION itself, fall through the switch and are
      // ignored. A field whose element is absent keeps whatever value this object already held.
      if (node.HasChildNodes)
      {
        System.Xml.XmlNodeList childNodes = node.ChildNodes;
        for (int i=0; i<childNodes.Count; i++)
        {
          XmlNode childNode = childNodes[i];
          string strChildNodeName = childNode.Name;

          switch (strChildNodeName)
          {
            case "ID":
              tokenText = childNode.InnerText;
              this.ID = new ECMObjectID(tokenText);
              break;
            case "CreateDate":
              tokenText = childNode.InnerText;
              this._CreateDate = tokenText;
              break;
            case "ModifiedDate":
              tokenText = childNode.InnerText;
              this._ModifiedDate = tokenText;
              break;
            case "FileSize":
              tokenText = childNode.InnerText;
              // Empty text leaves the previous value in place instead of resetting it to 0.
              // Non-numeric text makes Convert.ToInt64 throw part way through the load, leaving
              // the fields read so far already applied.
              if (tokenText.Length > 0)
              {
                this._FileSize = Convert.ToInt64(tokenText);
              }
              break;
            case "Permanent":
              // Any text other than "true", compared case-insensitively, becomes false, including
              // empty text. The "True" that bool.ToString writes in SaveToDOM therefore reads back
              // as true.
              tokenText = childNode.InnerText.ToLower();
              // Same rule as Permanent: only "true" in any letter case counts as true.
              this._Permanent = (tokenText == "true" ? true : false);
              break;
            case "OriginalName":
              tokenText = childNode.InnerText;
              this._OriginalName = tokenText;
              break;
            case "RevisionNumber":
              tokenText = childNode.InnerText;
              if (tokenText.Length > 0)
              {
                this._RevisionNumber = Convert.ToInt64(tokenText);
              }
              break;
            case "MaxRevisions":
              tokenText = childNode.InnerText;
              if (tokenText.Length > 0)
              {
                this._MaxRevisions = Convert.ToInt64(tokenText);
              }
              break;
            case "CanHaveRevisions":
              tokenText = childNode.InnerText.ToLower();
              this._CanHaveRevisions = (tokenText == "true" ? true : false);
              break;
            case "CanHaveSignatures":
              tokenText = childNode.InnerText.ToLower();
              this._CanHaveSignatures = (tokenText == "true" ? true : false);
              break;
            case "CheckSum":
              tokenText = childNode.InnerText;
              if (tokenText.Length > 0)
              {
                this._CheckSum = Convert.ToInt64(tokenText);
              }
              break;
            case "Comment":
              tokenText = childNode.InnerText;
              this._Comment = tokenText;
              break;
            case "SourceFolder":
              tokenText = childNode.InnerText;
              this._SourceFolder = tokenText;
              break;
            case "SourceComputerName":
              tokenText = childNode.InnerText;
              this._SourceComputerName = tokenText;
              break;
            case "UploadReason":
              tokenText = childNode.InnerText;
              this._UploadReason = tokenText;
              break;
            case "UploadDate":
              tokenText = childNode.InnerText;
              this._UploadDate = tokenText;
              break;
            case "UploadUser":
              tokenText = childNode.InnerText;
              this._UploadUser = tokenText;
              break;
            case "ReadOnly":
              tokenText = childNode.InnerText.ToLower();
              this._ReadOnly = (tokenText == "true" ? true : false);
              break;
            case "ShortDisplayName":
              tokenText = childNode.InnerText;
              this._ShortDisplayName = tokenText;
              break;
            case "FolderID":
              tokenText = childNode.InnerText;
              this._FolderID = new ECMObjectID(tokenText);
              break;
            case "OSOwnerAtUpload":
              tokenText = childNode.InnerText;
              this._OSOwnerAtUpload = tokenText;
              break;
            case "LoggedInUserAtUpload":
              tokenText = childNode.InnerText;
              this._LoggedInUserAtUpload = tokenText;
              break;
            case "DocumentRetentionClass":
              tokenText = childNode.InnerText;
              this._DocumentRetentionClass = tokenText;
              break;
            case "DomainID":
              tokenText = childNode.InnerText;
              this._DomainID = tokenText;
              break;
            case "MD5Checksum":
              tokenText = childNode.InnerText;
              this._MD5Checksum = tokenText;
              break;
            case "DisplayName":
              tokenText = childNode.InnerText;
              this._DisplayName = tokenText;
              break;
            case "NumSignatures":
              tokenText = childNode.InnerText;
              if (tokenText.Length > 0)
              {
                this._NumSignatures = Convert.ToInt64(tokenText);
              }
              break;
            case "LatestRevision":
              tokenText = childNode.InnerText.ToLower();
              this._LatestRevision = (tokenText == "true" ? true : false);
              break;
            case "COState":
              tokenText = childNode.InnerText;
              if (tokenText.Length > 0)
              {
                // COState travels as its integer value, written in SaveToDOM as (int)COState. The
                // cast does not check that the number is a defined enumCheckoutState member, so an
                // out-of-range number is stored as is.
                this._COState = (enumCheckoutState)Convert.ToInt32(tokenText);
              }
              break;
            case "CheckoutUser":
              tokenText = childNode.InnerText;
              this._CheckoutUser = tokenText;
              break;
            case "CheckoutTime":
              tokenText = childNode.InnerText;
              this._CheckoutTime = tokenText;
              break;
            case "CheckoutLocation":
              tokenText = childNode.InnerText;
              this._CheckoutLocation = tokenText;
              break;
            case "CheckoutReason":
              tokenText = childNode.InnerText;
              this._CheckoutReason = tokenText;
              break;
            case "CompoundUserID":
              tokenText = childNode.InnerText;
              this._CompoundUserID = tokenText;
              break;

            case "ProcessingState":
              tokenText = childNode.InnerText;
              this.ProcessingState = tokenText;
              break;
            case "SearchResult_FolderName":
              tokenText = childNode.InnerText;
              this._SearchResult_FolderName = tokenText;
              break;
            case "SearchResult_FullPath":
              tokenText = childNode.InnerText;
              this._SearchResult_FullPath = tokenText;
              break;
            case "SearchResult_FinalDisposition":
              tokenText = childNode.InnerText;
              this._SearchResult_FinalDisposition = tokenText;
              break;

            case "FileGroupInfos":
              // A collection that was never created, as after the parameterless constructor, is
              // built here from m_ecm, which may still be null. Its data then comes from the XML
              // rather than from the server.
              if (m_fileGroups == null) m_fileGroups = new FileGroupInfos(m_ecm);
              m_fileGroups.LoadFromDOM(childNode);
              break;
            case "UserDefinedKeys":
              if (m_userDefinedKeys == null) m_userDefinedKeys = new UserDefinedKeys(m_ecm);
              m_userDefinedKeys.LoadFromDOM(childNode);
              break;
            case "FileActivityLogEntries":
              if (m_activityLogEntries == null) m_activityLogEntries = new FileActivityLogEntries(m_ecm);
              m_activityLogEntries.LoadFromDOM(childNode);
              break;
            case "ElectronicSignatures":
              if (m_electronicSignatures == null) m_electronicSignatures = new ElectronicSignatures(m_ecm);
              m_electronicSignatures.LoadFromDOM(childNode);
              break;
            case "FileKeySets":
              if (m_fileKeySets == null) m_fileKeySets = new FileKeySets(m_ecm);
              m_fileKeySets.LoadFromDOM(childNode);
              break;
          }
        }
      }

      ECMAPILog.LogExit();

      return true;
    }




		internal void InitWithECM(ECM oECM)
		{
			ECMAPILog.LogEntry();
			// This assignment is made even when oECM is null. In that case ValidateECM throws on
			// every later server call that checks it.
			m_ecm = oECM;
			// All five collections are replaced by new, unloaded instances bound to oECM.
			// Assigning ECMInstance therefore drops anything already loaded or read from XML, and
			// the next Get call loads again.
			m_fileGroups = new FileGroupInfos(oECM);
			m_userDefinedKeys = new UserDefinedKeys(oECM);
			m_activityLogEntries = new FileActivityLogEntries(oECM);
			m_electronicSignatures = new ElectronicSignatures(oECM);
			m_fileKeySets = new FileKeySets(oECM);
			ECMAPILog.LogExit();
		}

		// This method validates that the ECM property is set (for
		//  methods that touch the server), and throws an exception/error
		//  if the property is still not set.
		internal void ValidateECM()
		{
			ECMAPILog.LogEntry();
			// Only the server-touching methods call this. They throw through ECMException.DoThrow
			// with the ECMNotSet code.
			if (this.ECMInstance == null)
			{  // no ECM instance available
				int nErrorCode = 0;
				string strMessageText = ""; 
				ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref nErrorCode,
					                ref strMessageText);
				ECMException.DoThrow(new ECMException(nErrorCode, strMessageText));
			}
			ECMAPILog.LogExit();
		}// end of FileInfo.ValidateECM




	} // end of class FileInfo
} // end of namespace Agilent.ECMAPI
