using System;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{ 
  ///<summary>
  ///
  ///      Specifies the activity log type to be viewed
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("89CD57DF-197C-4efb-AA11-1A810E4D4ACC")]
  public enum enumActivityLogType
  {
    ///<summary>
    ///
    ///      [Enum]: View audit trail
    ///    
    ///</summary>
    AuditTrail  = 1,
    ///<summary>
    ///
    ///      [Enum]: View system log
    ///    
    ///</summary>
    SystemLog  = 2
  };
  
  ///<summary>
  ///
  ///      Specifies the async search status code
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("95217821-A185-49fe-82BB-C80349D0F47B")]
  public enum enumAsyncSearchStatusCode
  {
    ///<summary>
    ///
    ///      [Enum]: Searching
    ///    
    ///</summary>
    Searching  = 0,
    ///<summary>
    ///
    ///      [Enum]: Search error
    ///    
    ///</summary>
    Error  = 1,
    ///<summary>
    ///
    ///      [Enum]: Complete
    ///    
    ///</summary>
    Complete  = 2
  };
  
  ///<summary>
  ///
  ///      Specifies the check out state of a file
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("F148F4BE-48B0-4483-8E8F-37DA8DC10C08")]
  public enum enumCheckoutState
  {
    ///<summary>
    ///
    ///      [Enum]: An error occurred while checking the state
    ///    
    ///</summary>
    Unknown  = -1,
    ///<summary>
    ///
    ///      [Enum]: Not checked out
    ///    
    ///</summary>
    NotCheckedOut  = 0,
    ///<summary>
    ///
    ///      [Enum]: Pending check out by the current use
    ///    
    ///</summary>
    PendingCheckoutByCurrentUser  = 1,
    ///<summary>
    ///
    ///      [Enum]: Checked out by the current user
    ///    
    ///</summary>
    CheckedOutByCurrentUser  = 2,
    ///<summary>
    ///
    ///      [Enum]: Pending check out by another user
    ///    
    ///</summary>
    PendingCheckoutByAnotherUser  = 3,
    ///<summary>
    ///
    ///      [Enum]: Checked out by another user
    ///    
    ///</summary>
    CheckedOutByAnotherUser  = 4,
    ///<summary>
    ///
    ///      [Enum]: File is archived
    ///    
    ///</summary>
    FilesIsArchived  = 5,
    ///<summary>
    ///
    ///      [Enum]: File is read only
    ///    
    ///</summary>
    FileIsReadOnly  = 6,
    ///<summary>
    ///
    ///      [Enum]: File version is not the top revision
    ///    
    ///</summary>
    FileVersionIsNotTopRevision  = 7,
    ///<summary>
    ///
    ///      [Enum]: File is pending archive
    ///    
    ///</summary>
    FileIsPendingArchive  = 8,
    ///<summary>
    ///
    ///      [Enum]: File is pending purge
    ///    
    ///</summary>
    FileIsPendingPurge  = 9
  };
  
  ///<summary>
  ///
  ///      Specifies the result that is returned from requesting to undo
  ///    check out
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("A237F99D-C194-48d6-AD0C-99EF85510943")]
  public enum enumCheckoutStatusCode
  {
    ///<summary>
    ///
    ///      [Enum]: Successful
    ///    
    ///</summary>
    Successfull  = 0,
    ///<summary>
    ///
    ///      [Enum]: Unknown error
    ///    
    ///</summary>
    UnknownError  = 1,
    ///<summary>
    ///
    ///      [Enum]: Insufficient privileges
    ///    
    ///</summary>
    InsufficentPriviledges  = 2,
    ///<summary>
    ///
    ///      [Enum]: Already checked out to another user
    ///    
    ///</summary>
    AlreadyCheckedOutToAnotherUser  = 3,
    ///<summary>
    ///
    ///      [Enum]: Already checked out to a different location
    ///    
    ///</summary>
    AlreadyCheckedOutToADifferentLocation  = 4,
    ///<summary>
    ///
    ///      [Enum]: File is archived
    ///    
    ///</summary>
    FilesIsArchived  = 5,
    ///<summary>
    ///
    ///      [Enum]: File is read only
    ///    
    ///</summary>
    FileIsReadOnly  = 6,
    ///<summary>
    ///
    ///      [Enum]: File version is not the top revision
    ///    
    ///</summary>
    FileVersionIsNotTopRevision  = 7,
    ///<summary>
    ///
    ///      [Enum]: File is pending archive
    ///    
    ///</summary>
    FileIsPendingArchive  = 8,
    ///<summary>
    ///
    ///      [Enum]: File is pending purge
    ///    
    ///</summary>
    FileIsPendingPurge  = 9
  };
  
  ///<summary>
  ///
  ///      Specifies the location for fetching the chunk of files
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("30689278-FE06-4867-9BD0-3B090CF8E1DF")]
  public enum enumChunkFetchOrder
  {
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Descending  = 0,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Ascending  = 1
  };
  
  ///<summary>
  ///
  ///      Specifies whether content of a folder should also be deleted
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("C5F7E20D-DE9C-4e8c-AE53-EA3A16CA76BF")]
  public enum enumDeleteFolderMode
  {
    ///<summary>
    ///
    ///      [Enum]: Deleting folder only
    ///    
    ///</summary>
    Shallow  = 0,
    ///<summary>
    ///
    ///      [Enum]: Deleting folder and its contents
    ///    
    ///</summary>
    Deep  = 1
  };
  
  ///<summary>
  ///
  ///      Specifies the user-defined key data type
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("3C3DE849-E0E4-4902-A12E-B9F0B0A96E6F")]
  public enum enumFileKeyDataType
  {
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Unknown  = 100,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    String  = 0,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Number  = 1,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Datetime  = 3
  };
  
  ///<summary>
  ///
  ///      Specifies the access information type for a folder
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("314B1A1F-C872-4669-B24E-339C720EE799")]
  public enum enumFolderAccessInfoType
  {
    ///<summary>
    ///
    ///      [Enum]: Type User
    ///    
    ///</summary>
    User  = 0,
    ///<summary>
    ///
    ///      [Enum]: Type Group
    ///    
    ///</summary>
    Group  = 1
  };
  
  ///<summary>
  ///
  ///      Enumeration for System-wide Configuration Keys
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("B946AFA5-DEA0-436A-9DFE-435A21F6CC55")]
  public enum enumGlobalConfigurationType
  {
    ///<summary>
    ///
    ///      [Enum]: Datatype is number
    ///    
    ///</summary>
    Number  = 1,
    ///<summary>
    ///
    ///      [Enum]: Datatype is date/time
    ///    
    ///</summary>
    Datetime  = 2,
    ///<summary>
    ///
    ///      [Enum]: Datatype is string
    ///    
    ///</summary>
    String  = 3,
    ///<summary>
    ///
    ///      [Enum]: Datatype is CLOB
    ///    
    ///</summary>
    CLOB  = 4,
    ///<summary>
    ///      [Enum]: Source type codes of the server (the connector maps them)
    ///</summary>
    eGlobalConfigurationReadOnly  = 0,
    eGlobalConfigurationFile  = 1,
    eGlobalConfigurationFolder  = 3,
    eGlobalConfigurationUnknown  = 4
  };
  
  ///<summary>
  ///
  ///      Enumeration for User Configuration Keys
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("B897839F-2973-4C96-9CEE-21343F2694BB")]
  public enum enumLocalConfigurationType
  {
    ///<summary>
    ///
    ///      [Enum]: Datatype is text
    ///    
    ///</summary>
    Text  = 1,
    ///<summary>
    ///
    ///      [Enum]: Datatype is float
    ///    
    ///</summary>
    Float  = 2,
    ///<summary>
    ///
    ///      [Enum]: Datatype is date/time
    ///    
    ///</summary>
    Datetime  = 3,
    ///<summary>
    ///      [Enum]: Source type codes of the server (the connector maps them)
    ///</summary>
    eLocalConfigurationLocalName  = 1,
    eLocalConfigurationReadOnly  = 3,
    eLocalConfigurationUnknown  = 4
  };
  
  ///<summary>
  ///
  ///      Specifies the activity type of a log entry
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("50635E9F-8F67-4fdd-BDC6-8BFF32FE4879")]
  public enum enumLogActivityType
  {
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    None  = 0,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    File  = 1,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Folder  = 2,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    System  = 3,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Scheduler  = 4,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Storage  = 5,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Instrument  = 6
  };
  
  ///<summary>
  ///
  ///      Specifies the recorded object type in the log
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("43B7E371-2CC8-4b15-87B7-5134E0274052")]
  public enum enumLogObjectType
  {
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    None  = 0,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    File  = 1,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Folder  = 2
  };
  
  ///<summary>
  ///
  ///      Specifies the privilege action
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("1FECD1C9-0DC0-4b86-BC8D-B537261319E7")]
  public enum enumPrivilegeActionType
  {
    ///<summary>
    ///
    ///      [Enum]: Viewing a folder or file
    ///    
    ///</summary>
    View  = 1,
    ///<summary>
    ///
    ///      [Enum]: Editing a folder or file
    ///    
    ///</summary>
    Edit  = 2,
    ///<summary>
    ///
    ///      [Enum]: Deleting a folder or file
    ///    
    ///</summary>
    Delete  = 3,
    ///<summary>
    ///
    ///      [Enum]: Adding a file or folder
    ///    
    ///</summary>
    Add  = 4,
    ///<summary>
    ///
    ///      [Enum]: Running a configuration or wizard
    ///    
    ///</summary>
    Run  = 5
  };
  
  ///<summary>
  ///
  ///      Specifies a lsit of privileges
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("6C3D5F1A-3BD9-4db1-B94C-3F63F46AC8CB")]
  public enum enumPrivilegeType
  {
    ///<summary>
    ///
    ///      [Enum]: Viewing a folder
    ///    
    ///</summary>
    PrivFolderView  = 1012,
    ///<summary>
    ///
    ///      [Enum]: Editing a folder
    ///    
    ///</summary>
    PrivFolderEdit  = 1013,
    ///<summary>
    ///
    ///      [Enum]: Deleting a folder
    ///    
    ///</summary>
    PrivFolderDelete  = 1014,
    ///<summary>
    ///
    ///      [Enum]: Adding a sub-folder to the current folder
    ///    
    ///</summary>
    PrivFolderAdd  = 1015,
    ///<summary>
    ///
    ///      [Enum]: Execute a service by right clicking a folder location
    ///    
    ///</summary>
    PrivFolderRun  = 1224,
    ///<summary>
    ///
    ///      [Enum]: Viewing a file in a folder
    ///    
    ///</summary>
    PrivFileGeneralView  = 1016,
    ///<summary>
    ///
    ///      [Enum]: Deleting a file in a folder
    ///    
    ///</summary>
    PrivFileGeneralDelete  = 1018,
    ///<summary>
    ///
    ///      [Enum]: Adding a file to a folder
    ///    
    ///</summary>
    PrivFileGeneralAdd  = 1019,
    ///<summary>
    ///
    ///      [Enum]: Editing the user-defined keys of a file
    ///    
    ///</summary>
    PrivFileSecurityAttribsEdit  = 1021,
    ///<summary>
    ///
    ///      [Enum]: Execute a service by right clicking a file
    ///    
    ///</summary>
    PrivFileSecurityAttribsRun  = 1226,
    ///<summary>
    ///
    ///      [Enum]: Editing the description of a file
    ///    
    ///</summary>
    PrivFileDescriptionEdit  = 1025,
    ///<summary>
    ///
    ///      [Enum]: Searching for text in the file by double clicking a file
    ///    
    ///</summary>
    PrivFileDescriptionRun  = 1227,
    ///<summary>
    ///
    ///      [Enum]: Indexing a file for text search
    ///    
    ///</summary>
    PrivFileFullTextEdit  = 1029,
    ///<summary>
    ///
    ///      [Enum]: Indexing a file for text search by right clicking a file
    ///    
    ///</summary>
    PrivFileFullTextRun  = 1228,
    ///<summary>
    ///
    ///      [Enum]: Adding an esignature request to a file
    ///    
    ///</summary>
    PrivFileESigAdd  = 1035,
    ///<summary>
    ///
    ///      [Enum]: Adding an ESignature request by right clicking a file
    ///    
    ///</summary>
    PrivFileESigRun  = 1229,
    ///<summary>
    ///
    ///      [Enum]: Editing notification settings in a folder
    ///    
    ///</summary>
    PrivFolderNotificationEdit  = 1049,
    ///<summary>
    ///
    ///      [Enum]: Editing notification settings for a folder by right clicking
    ///    a folder
    ///        
    ///</summary>
    PrivFolderNotificationRun  = 1230,
    ///<summary>
    ///
    ///      [Enum]: Viewing the General configuration page
    ///    
    ///</summary>
    PrivConfigGeneralView  = 1052,
    ///<summary>
    ///
    ///      [Enum]: Editing the General configuration page
    ///    
    ///</summary>
    PrivConfigGeneralEdit  = 1053,
    ///<summary>
    ///
    ///      [Enum]: Viewing the Role configuration page
    ///    
    ///</summary>
    PrivConfigRolesView  = 1068,
    ///<summary>
    ///
    ///      [Enum]: Editing the Role configuration page
    ///    
    ///</summary>
    PrivConfigRolesEdit  = 1069,
    ///<summary>
    ///
    ///      [Enum]: Viewing the ESignature configuration page
    ///    
    ///</summary>
    PrivConfigESigView  = 1080,
    ///<summary>
    ///
    ///      [Enum]: Editing the ESignature configuration page
    ///    
    ///</summary>
    PrivConfigESigEdit  = 1081,
    ///<summary>
    ///
    ///      [Enum]: Viewing the Archive configuration page
    ///    
    ///</summary>
    PrivConfigArchiveView  = 1084,
    ///<summary>
    ///
    ///      [Enum]: Editing the archive configuration page
    ///    
    ///</summary>
    PrivConfigArchiveEdit  = 1085,
    ///<summary>
    ///
    ///      [Enum]: Viewing the Indexing configuration page
    ///    
    ///</summary>
    PrivConfigIndexingView  = 1096,
    ///<summary>
    ///
    ///      [Enum]: Editing the Indexing configuration page
    ///    
    ///</summary>
    PrivConfigIndexingEdit  = 1097,
    ///<summary>
    ///
    ///      [Enum]: Editing a scheduler
    ///    
    ///</summary>
    PrivSchedSvrDetailEdit  = 1109,
    ///<summary>
    ///
    ///      [Enum]: Searching for data files
    ///    
    ///</summary>
    PrivAdvSearchRun  = 1247,
    ///<summary>
    ///
    ///      [Enum]: Performing a quick search
    ///    
    ///</summary>
    PrivQuickSearchRun  = 1248,
    ///<summary>
    ///
    ///      [Enum]: Viewing the audit trail for an archived file
    ///    
    ///</summary>
    PrivAuditTrailView  = 1124,
    ///<summary>
    ///
    ///      [Enum]: Running audit trail search on archived files
    ///    
    ///</summary>
    PrivAuditTrailRun  = 1249,
    ///<summary>
    ///
    ///      [Enum]: Editing the access control for a folder
    ///    
    ///</summary>
    PrivFolderAccessEdit  = 1133,
    ///<summary>
    ///
    ///      [Enum]: Setting/viewing access control of a folder
    ///    
    ///</summary>
    PrivFolderAccessRun  = 1251,
    ///<summary>
    ///
    ///      [Enum]: Editing a archive/purge task
    ///    
    ///</summary>
    PrivArchiveTaskEdit  = 1145,
    ///<summary>
    ///
    ///      [Enum]: Scheduling a task to run
    ///    
    ///</summary>
    PrivArchiveTaskRun  = 1253,
    ///<summary>
    ///
    ///      [Enum]: Downloading utilities
    ///    
    ///</summary>
    PrivUtilityDownloadRun  = 1254,
    ///<summary>
    ///
    ///      [Enum]: Viewing a file history revision
    ///    
    ///</summary>
    PrivFileRevisionsView  = 1152,
    ///<summary>
    ///
    ///      [Enum]: Running a file history revision report
    ///    
    ///</summary>
    PrivFileRevisionsRun  = 1255,
    ///<summary>
    ///
    ///      [Enum]: Viewing a file group 
    ///    
    ///</summary>
    PrivFileGroupsView  = 1176,
    ///<summary>
    ///
    ///      [Enum]: Deleting a file group
    ///    
    ///</summary>
    PrivFileGroupsDelete  = 1178,
    ///<summary>
    ///
    ///      [Enum]: Adding a file group
    ///    
    ///</summary>
    PrivFileGroupsAdd  = 1179,
    ///<summary>
    ///
    ///      [Enum]: Viewing and performing action on a file group
    ///    
    ///</summary>
    PrivFileGroupsRun  = 1258,
    ///<summary>
    ///
    ///      [Enum]: Executing re-key on files
    ///    
    ///</summary>
    PrivFileRekeyRun  = 1259,
    ///<summary>
    ///
    ///      [Enum]: Running a file location report
    ///    
    ///</summary>
    PrivFileLocationRun  = 1261,
    ///<summary>
    ///
    ///      [Enum]: Run LCDF container placement on a location
    ///    
    ///</summary>
    PrivLCDFContainerLocationRun  = 1262,
    ///<summary>
    ///
    ///      [Enum]: Disabling/enabling archive agent
    ///    
    ///</summary>
    PrivArchiveAgentRun  = 1263,
    ///<summary>
    ///
    ///      [Enum]: Disabling/enabling scheduler agent
    ///    
    ///</summary>
    PrivSchedulerAgentRun  = 1264,
    ///<summary>
    ///
    ///      [Enum]: Editing and executing TDU
    ///    
    ///</summary>
    PrivTemplateDesignRun  = 1265,
    ///<summary>
    ///
    ///      [Enum]: Viewing an advanced search query
    ///    
    ///</summary>
    PrivAdvSearchQueriesView  = 1216,
    ///<summary>
    ///
    ///      [Enum]: Deleting a search query
    ///    
    ///</summary>
    PrivAdvSearchQueriesDelete  = 1218,
    ///<summary>
    ///
    ///      [Enum]: Adding a search query
    ///    
    ///</summary>
    PrivAdvSearchQueriesAdd  = 1219,
    ///<summary>
    ///
    ///      [Enum]: Viewing and performing actions on a search query
    ///    
    ///</summary>
    PrivAdvSearchQueriesRun  = 1266,
    ///<summary>
    ///
    ///      [Enum]: Editing filter setup
    ///    
    ///</summary>
    PrivFileFilteringEdit  = 1221,
    ///<summary>
    ///
    ///      [Enum]: Viewing and executing the filter
    ///    
    ///</summary>
    PrivFileFilteringRun  = 1267,
    ///<summary>
    ///
    ///      [Enum]: Viewing storage setup
    ///    
    ///</summary>
    PrivStorageSetupView  = 1268,
    ///<summary>
    ///
    ///      [Enum]: Editing storage setup
    ///    
    ///</summary>
    PrivStorageSetupEdit  = 1269,
    ///<summary>
    ///
    ///      [Enum]: Adding storage locations
    ///    
    ///</summary>
    PrivStorageSetupAdd  = 1271,
    ///<summary>
    ///
    ///      [Enum]: Viewing archive location page
    ///    
    ///</summary>
    PrivArchiveLocationView  = 1283,
    ///<summary>
    ///
    ///      [Enum]: Editing archive location page
    ///    
    ///</summary>
    PrivArchiveLocationEdit  = 1269,
    ///<summary>
    ///
    ///      [Enum]: Adding archive location
    ///    
    ///</summary>
    PrivArchiveLocationAdd  = 1271,
    ///<summary>
    ///
    ///      [Enum]: Viewing file-type filter configuration
    ///    
    ///</summary>
    PrivFilteringSetupView  = 1273,
    ///<summary>
    ///
    ///      [Enum]: Editing file-type filter configuration
    ///    
    ///</summary>
    PrivFilteringSetupEdit  = 1274,
    ///<summary>
    ///
    ///      [Enum]: Viewing users and groups
    ///    
    ///</summary>
    PrivUsersGroupsSetupView  = 1278,
    ///<summary>
    ///
    ///      [Enum]: Editing users and groups
    ///    
    ///</summary>
    PrivUsersGroupsSetupEdit  = 1279,
    ///<summary>
    ///
    ///      [Enum]: Viewing record retention configuration
    ///    
    ///</summary>
    PrivRecRetConfigView  = 1288,
    ///<summary>
    ///
    ///      [Enum]: Editing record retention configuration
    ///    
    ///</summary>
    PrivRecRetConfigEdit  = 1289,
    ///<summary>
    ///
    ///      [Enum]: Adding record retention configuration
    ///    
    ///</summary>
    PrivRecRetConfigAdd  = 1291,
    ///<summary>
    ///
    ///      [Enum]: Viewing an record retention box
    ///    
    ///</summary>
    PrivRecRetView  = 1293,
    ///<summary>
    ///
    ///      [Enum]: Editing an record retention box
    ///    
    ///</summary>
    PrivRecRetEdit  = 1294,
    ///<summary>
    ///
    ///      [Enum]: Adding an record retention box
    ///    
    ///</summary>
    PrivRecRetAdd  = 1296,
    ///<summary>
    ///
    ///      [Enum]: Running smart search queries
    ///    
    ///</summary>
    PrivSmartSearchRun  = 1302,
    ///<summary>
    ///
    ///      [Enum]: Running search to see all files
    ///    
    ///</summary>
    PrivSearchAllFilesRun  = 1307,
    ///<summary>
    ///
    ///      [Enum]: Viewing email notification setting
    ///    
    ///</summary>
    PrivEMailConfigView  = 1308,
    ///<summary>
    ///
    ///      [Enum]: Editing an email notification setting
    ///    
    ///</summary>
    PrivEMailConfigEdit  = 1309,
    ///<summary>
    ///
    ///      [Enum]: Deleting an email notification setting
    ///    
    ///</summary>
    PrivEMailConfigDelete  = 1310,
    ///<summary>
    ///
    ///      [Enum]: Adding an email notification setting
    ///    
    ///</summary>
    PrivEMailConfigAdd  = 1311,
    ///<summary>
    ///
    ///      [Enum]: Controlling all ECM services
    ///    
    ///</summary>
    PrivServiceAdminRun  = 1317,
    ///<summary>
    ///
    ///      [Enum]: Viewing an archived file
    ///    
    ///</summary>
    PrivArchiveFilesView  = 1318,
    ///<summary>
    ///
    ///      [Enum]: Maintains ECM license
    ///    
    ///</summary>
    PrivLicenseMgrRun  = 1327,
    ///<summary>
    ///
    ///      [Enum]: Editing search synonyms
    ///    
    ///</summary>
    PrivSynonymsEdit  = 1329,
    ///<summary>
    ///
    ///      [Enum]: Deleting a search synonym
    ///    
    ///</summary>
    PrivSynonymsDelete  = 1330,
    ///<summary>
    ///
    ///      [Enum]: Adding a search synonym
    ///    
    ///</summary>
    PrivSynonymsAdd  = 1331,
    ///<summary>
    ///
    ///      [Enum]: Adding a file filter configuration for xls
    ///    
    ///</summary>
    PrivFileTypeXLSAdd  = 1336
  };
  
  ///<summary>
  ///
  ///      Specifies the search query type 
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("B3FE0C1A-8F54-45b5-85AC-D0BAF8B1D5ED")]
  public enum enumSearchType
  {
    ///<summary>
    ///
    ///      [Enum]: Get files in a folder
    ///    
    ///</summary>
    GetFolderFiles  = 1,
    ///<summary>
    ///
    ///      [Enum]: Run a quick search
    ///    
    ///</summary>
    QuickSearch  = 2,
    ///<summary>
    ///
    ///      [Enum]: Run a smart search
    ///    
    ///</summary>
    SmartSearch  = 3,
    ///<summary>
    ///
    ///      [Enum]: Run an advance search
    ///    
    ///</summary>
    AdvancedSearch  = 4,
    ///<summary>
    ///
    ///      [Enum]: Get search results
    ///    
    ///</summary>
    GetResults  = 5,
    ///<summary>
    ///
    ///      [Enum]: Search for files in a record retention box
    ///    
    ///</summary>
    RecordRetentionInBox  = 6,
    ///<summary>
    ///
    ///      [Enum]: Search for files in a file group
    ///    
    ///</summary>
    FilesInFileGroup  = 7,
    ///<summary>
    ///
    ///      [Enum]: Search for a file history
    ///    
    ///</summary>
    FileRevisions  = 8
  };
  
  ///<summary>
  ///
  ///      Specifies the type of select file dialog
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("B1861A0F-40E7-4a83-9363-23AF5EBEB49D")]
  public enum enumSelectFilesDialogType
  {
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Open  = 0,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Save  = 1
  };
  
  ///<summary>
  ///
  ///      Specifies the system-wide user-defined key data type
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("66A89BB3-4C78-4173-B2F6-51CD201CAE40")]
  public enum enumSystemUDKDataType
  {
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    String  = 0,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Number  = 1,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Boolean  = 2,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Datetime  = 3,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Comment  = 4,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Custom  = 5
  };
  
  ///<summary>
  ///
  ///      Specifies the status code used when asking to undo checkout
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("E76FBFE4-0218-4c82-969C-BCF7BF0A2050")]
  public enum enumUndoCheckoutStatus
  {
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    Successful  = 0,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    UnknownError  = 1,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    InsufficientPrivileges  = 2,
    ///<summary>
    ///
    ///      [Enum]
    ///    
    ///</summary>
    NotCheckedOut  = 3
  };
  
  ///<summary>
  ///
  ///      Specifies the user-defined key data type
  ///        
  ///    
  ///</summary>	
  [ComVisible(true), Guid("CABE16E2-E532-464b-8E30-B2AB757FF898")]
  public enum enumUserDefinedKeyDataType
  {
    ///<summary>
    ///
    ///      Unknown datatype
    ///    
    ///</summary>
    Unknown  = 100,
    ///<summary>
    ///
    ///      String datatype
    ///    
    ///</summary>
    String  = 0,
    ///<summary>
    ///
    ///      Number datatype
    ///    
    ///</summary>
    Number  = 1,
    ///<summary>
    ///
    ///      Date/time datatype
    ///    
    ///</summary>
    Datetime  = 3
  };
}
