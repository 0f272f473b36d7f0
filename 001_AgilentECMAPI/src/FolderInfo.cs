using System;
using System.Xml;

namespace Agilent.ECMAPI
{
	/// <summary>
	/// This class manages information about a folder.  It contains a list of FileInfo objects
	///	and a list of other FolderInfo objects.  FolderInfo is how ECM structures
	///	an answer for a "Get all objects in folder" query.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.FolderInfo")]
	[System.Runtime.InteropServices.Guid("E82BA120-AF46-4a71-9D70-A213EAA840F2")]
	public class FolderInfo : Agilent.ECMAPI.IFolderInfo, IFolderInfo_api
	{
		/// <summary>
		/// Passed as the first argument to every server detail call in GetDetails. Keep it exactly
		/// as written.
		/// </summary>
		private const String m_magic = "71B847E1-4CD7-4759-BA11-4256FE313EE3";
		internal const UInt32 CLASSVERSION= 1;//	This is the version of this class
        private ECM m_ecm;//	The ECM object being used
        private String m_name;//	The name of this folder
        private String m_path;//	The path to the folder
        /// <summary>
        /// Starts as an empty object rather than null, so ID.StringValue can be read without a null
        /// check.
        /// </summary>
        private ECMObjectID m_id = new ECMObjectID();//	The id of this folder
        /// <summary>
        /// Same for ParentID. The row loaders write ParentID.StringValue into this object in place.
        /// </summary>
        private ECMObjectID m_parentId = new ECMObjectID();//	The id of the containing folder
        private UserDefinedKeyDefaults m_UDKDefaults;//	The user defined keys associated with this folder
        private FileInfos m_files;//	The FileInfo objects associated with this folder
        private FolderInfos m_folders;//	The FolderInfo object associated with this folder
        /// <summary>
        /// Both constructors set this to true.
        /// </summary>
        internal bool m_visible;
        private FolderInfo m_parentFolder;
        /// <summary>
        /// -1 means GetDetails has not succeeded yet. GetFolderLevel reports 0 in that case.
        /// </summary>
        private Int32 m_folderLevel;


        /// <summary>
        /// A property to indicate whether or not the folder info should be visible in a browser
        /// </summary>
        internal bool Visible
        {
            get { return ( m_visible ); }
            set { m_visible = value; }
        }

        /// <summary>
        /// A property for the name of this folder object
        /// </summary>
        public string Name
        {
            get { return ( m_name ); }
            set { m_name = value; }
        }

        /// <summary>
        /// A property for the the id of this folder object
        /// </summary>
        public ECMObjectID ID
        {
            get
            {
                return (m_id);
            }
            set
            {
                // Keeps the file list's folder id pointing at the same object. The _ID and
                // CustomSet_ID paths do not do this, so after them m_files may still hold the old
                // id.
                m_id = value;
                // m_files is null on an instance from the parameterless constructor until
                // something creates it.
                if (m_files != null)
                    m_files._FolderID = m_id;
            }
        }

        /// <summary>
        /// A property for the path of this folder object
        /// </summary>
        public string Path
        {
            get
            {
                return (m_path);
            }
        }

        /// <summary>
        /// A property for the parent ID of this folder object
        /// </summary>
        public ECMObjectID ParentID
        {
            get
            {
                return (m_parentId);
            }
        }

        /// <summary>
        /// A property that provides reference to the underlying ECM object
        /// that is used in all operations
        /// </summary>
        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { InitWithECM(value); }
        }

        /// <summary>
        /// A property that provides reference to the folder object that contain this object
        /// If null you can determine this with GetFolderLevel()
        /// </summary>
        public FolderInfo ParentFolder
        {
            get { return m_parentFolder; }
            set { m_parentFolder = value; }
        }

        internal String _Name
        {
            set { m_name = value; }
        }

        internal String _Path
        {
            set { m_path = value; }
        }

        internal ECMObjectID _ParentID
        {
            set { m_parentId = value; }
        }

        internal FolderInfo _ParentFolder
        {
            set { m_parentFolder = value; }
        }

        internal ECMObjectID _ID
        {
            set { m_id = value; }
        }

        /// <summary>
        /// Each CustomSet_ method writes only when ECM.IsFriend accepts the token. Otherwise it
        /// returns false and leaves the field unchanged.
        /// </summary>
        public bool CustomSet_Name(string token, string value)
        {
            if (ECM.IsFriend(token) == false)
                return (false);
            _Name = value;
            return (true);
        }

        public bool CustomSet_Path(string token, string value)
        {
            if (ECM.IsFriend(token) == false)
                return (false);
            _Path = value;
            return (true);
        }

        public bool CustomSet_ParentID(string token, ECMObjectID value)
        {
            if (ECM.IsFriend(token) == false)
                return (false);
            _ParentID = value;
            return (true);
        }

        public bool CustomSet_ParentFolder(string token, FolderInfo value)
        {
            if (ECM.IsFriend(token) == false)
                return (false);
            _ParentFolder = value;
            return (true);
        }

        public bool CustomSet_ID(string token, ECMObjectID value)
        {
            if (ECM.IsFriend(token) == false)
                return (false);
            _ID = value;
            return (true);
        }

        /// <summary>
        /// A property that provides reference to the underlying ECM object
        /// that is used in all operations
        /// </summary>
        public IECM ixECMInstance
        {
            get { return this.ECMInstance; }
            set { this.ECMInstance = (ECM)value; }
        }

        /// <summary>
        /// A property for the the id of this folder object
        /// </summary>
        public IECMObjectID ixID
        {
            get { return this.ID; }
            // The cast needs the concrete ECMObjectID. The setter also retargets the file list's
            // folder id.
            set { this.ID = (ECMObjectID)value; }
        }

        /// <summary>
        /// A property for the parent ID of this folder object
        /// </summary>
        public IECMObjectID ixParentID
        {
            get { return this.ParentID; }
        }

        /// <summary>
        /// A property that provides reference to the folder object that contain this object
        /// If null you can determine this with GetFolderLevel()
        /// </summary>
        public IFolderInfo ixParentFolder
        {
            get { return this.ParentFolder; }
            set { this.ParentFolder = (FolderInfo)value; }
        }

        /// <summary>
        /// Method to return a reference to the FileInfos that are contained by this folder
        /// May cause an ECM call to complete the retreival
        /// </summary>
        /// <returns></returns>
        public IFileInfos ixGetFileInfos()
        {
            return this.GetFileInfos();
        }

        /// <summary>
        /// Method to return a reference to the FolderInfos that are contained by this folder
        /// May cause an ECM call to complete the retreival
        /// </summary>
        /// <returns></returns>
        public IFolderInfos ixGetFolderInfos()
        {
            return this.GetFolderInfos();
        }

        /// <summary>
        /// Method to return a reference to the FolderInfos that are contained by this folder
        /// May cause an ECM call to complete the retreival
        /// </summary>
        /// <param name="dontLoadFromECM">operate only on the currently loaded data</param>
        /// <returns></returns>
        public IFolderInfos ixGetFolderInfos(bool dontLoadFromECM)
        {
            return this.GetFolderInfos(dontLoadFromECM);
        }

        public IUserDefinedKeyDefaults ixGetUserDefinedKeyDefaults()
        {
            return this.GetUserDefinedKeyDefaults();
        }

        public bool ixCustomSet_ParentID(string token, IECMObjectID value)
        {
            return this.CustomSet_ParentID(token, (ECMObjectID)value);
        }

        public bool ixCustomSet_ParentFolder(string token, IFolderInfo value)
        {
            return this.CustomSet_ParentFolder(token, (FolderInfo)value);
        }

        /// <summary>
        /// Method to return a reference to the FileInfos that are contained by this folder
        /// May cause an ECM call to complete the retreival
        /// </summary>
        /// <param name="dontLoadFromECM">operate only on the currently loaded data</param>
        /// <returns></returns>
        public IFileInfos ixGetFileInfos(bool dontLoadFromECM)
        {
            return this.GetFileInfos(dontLoadFromECM);
        }

        public bool ixCustomSet_ID(string token, IECMObjectID value)
        {
            return this.CustomSet_ID(token, (ECMObjectID)value);
        }

        public void ixSetUserDefinedKeyDefaults(IUserDefinedKeyDefaults oUserDefinedKeyDefaults)
        {
            this.SetUserDefinedKeyDefaults((UserDefinedKeyDefaults)oUserDefinedKeyDefaults);
        }

        public void ixSaveUserDefinedKeyDefaultsToECM(IUserDefinedKeyDefaults oUserDefinedKeyDefaults)
        {
            this.SaveUserDefinedKeyDefaultsToECM((UserDefinedKeyDefaults)oUserDefinedKeyDefaults);
        }

        /// <summary>
        ///  Folder Info constructor method
        /// </summary>
        public FolderInfo()
        {
            // Child collections stay null here. GetFileInfos creates m_files on demand, and
            // LoadFromDOM creates whichever children appear in the XML.
            ECMAPILog.LogEntry();
            m_ecm = null;
            m_files = null;
            m_folders = null;
            m_UDKDefaults = null;
            m_visible = true;
            m_parentFolder = null;
            m_folderLevel = -1;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Constructor for this object that takes an ECM object
        /// so that it can setup its member objects to point at it
        /// </summary>
        public FolderInfo(ECM ecm)
        {
            ECMAPILog.LogEntry();
            //	Init ECM member stuff
            InitWithECM(ecm);
            m_visible = true;
            m_parentFolder = null;
            m_folderLevel = -1;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to return a reference to the FileInfos that are contained by this folder
        /// May cause an ECM call to complete the retreival
        /// </summary>
        /// <returns></returns>
        public FileInfos GetFileInfos()
        {
            ECMAPILog.LogEntry();
            try
            {
                // Created lazily so a folder built without an ECM still gets a list to return.
                if (m_files == null)
                    m_files = new FileInfos(this.m_ecm);

                ECMObjectID oFolderID = m_files.FolderID;
                // Only an empty folder id is filled in. An id set earlier on the file list is
                // kept, even if it differs from this folder's ID.
                if (oFolderID == null || oFolderID.StringValue.Length == 0)
                    m_files._FolderID = this.m_id;

                // With chunking, each call fetches at most one more chunk while the list reports
                // not Loaded. Without it, the whole list is fetched once.
                if (m_files.ChunkSize > 0)
                {
                    if (!m_files.Loaded)
                        m_files.LoadNextChunk();
                }
                else
                {
                    if (!m_files.Loaded)
                        m_files.LoadFromECM(this.ID);
                }
            }
            catch (ECMException e)
            {
                // Error -2030 is swallowed, so the caller gets whatever m_files holds, possibly
                // empty. Any other ECMException propagates.
                if (e.ECMCode != -2030)
                    throw e;
                // just eat this message, if no folder has been loaded, then effectively
                // a empty list of files to return back to the caller
            }
            // Return reference to the FileInfos object
            ECMAPILog.LogExit();
            return m_files;
        }

        /// <summary>
        /// Method to return a reference to the FileInfos that are contained by this folder
        /// May cause an ECM call to complete the retreival
        /// </summary>
        /// <returns></returns>
        public FileInfos GetFileInfos(Boolean dontLoadFromECM)
        {
            ECMAPILog.LogEntry();
            if (dontLoadFromECM)
            {
                ECMAPILog.LogExit();
                // Returns the field as it stands, which can be null if nothing has created the
                // file list yet.
                return m_files;
            }
            FileInfos aFileInfos = GetFileInfos();
            ECMAPILog.LogExit();
            return aFileInfos;
        }

        /// <summary>
        /// Method to clear the file infos data for this folder so that it is reloaded from ECM
        /// </summary>
        public void ClearFilesInfos()
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();
            m_files.Clear();
            // Marking it unloaded makes the next GetFileInfos query the server again.
            m_files._Loaded = false;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to return a reference to the FolderInfos that are contained by this folder
        /// May cause an ECM call to complete the retreival
        /// </summary>
        /// <returns></returns>
        public FolderInfos GetFolderInfos()
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();

            if (m_folders.ChunkSize > 0)
            {
                if (!m_folders.Loaded)
                {
                    // The parent id is set only on the first chunk request. A preset FolderID is
                    // left alone.
                    if( m_folders.FolderID.IsEmpty() )
                        m_folders.FolderID = ID;
                    m_folders.LoadNextChunk();
                    // Walks every entry, including those from earlier chunks, and points each one
                    // back at this folder.
                    foreach (FolderInfo fi in m_folders)
                    {
                        fi.ParentFolder = this;
                    }
                }
            }
            else
            {
                if (!m_folders.Loaded)
                    m_folders.LoadFromECM(ID, this);
            }
            ECMAPILog.LogExit();
            return m_folders;
        }

        /// <summary>
        /// Method to return a reference to the FolderInfos that are contained by this folder
        /// May cause an ECM call to complete the retreival
        /// </summary>
        /// <returns></returns>
        public FolderInfos GetFolderInfos(Boolean dontLoadFromECM)
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();
            // Even with dontLoadFromECM, ValidateECM above has already required an ECM instance.
            if (dontLoadFromECM == true)
            {
                ECMAPILog.LogExit();
                return m_folders;
            }

            FolderInfos oFolderInfos = GetFolderInfos();
            ECMAPILog.LogExit();
            return oFolderInfos;
        }

        /// <summary>
        /// Method to clear the sub folder infos data so that it is reloaded from ECM
        /// </summary>
        public void ClearFolderInfos()
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();
            m_folders.Clear();
            m_folders._Loaded = false;
            // Resetting the chunk index makes the next chunked load start from the first chunk
            // instead of continuing.
            m_folders.ResetNextChunkIndex();
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to return the level of this folder object when compared to its containing parents
        /// </summary>
        /// <returns></returns>
        public int GetFolderLevel()
        {
            ECMAPILog.LogEntry();
            // Without a parent chain, the level is the one GetDetails recorded: 0 for location up
            // to 3 for folder, or 0 if never set. With a parent, m_folderLevel is ignored and the
            // links are counted instead.
            if (ParentFolder == null)
            {
                if (m_folderLevel == -1)
                {
                    ECMAPILog.LogExit();
                    return 0;
                }
                else
                {
                    ECMAPILog.LogExit();
                    return m_folderLevel;
                }
            }
            else
            {
                // Counts parent links up to the root. For example, folder → drawer → cabinet with
                // no parent above the cabinet gives 2.
                int iLevel = 0;

                FolderInfo aFolder = this;
                FolderInfo pFolder = aFolder.ParentFolder;
                while (pFolder != null)
                {
                    iLevel++;
                    aFolder = pFolder;
                    pFolder = aFolder.ParentFolder;
                }
                ECMAPILog.LogExit();
                return iLevel;
            }
        }

        /// <summary>
        /// Method to return a reference to the user defined key defaults object
        /// May cause an ECM call to perform the retrieval
        /// </summary>
        /// <returns></returns>
        public UserDefinedKeyDefaults GetUserDefinedKeyDefaults()
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();

            // Check to see if this FolderInfo has its user defined defaults initialized
            if (m_UDKDefaults == null)
            {
                m_UDKDefaults = new UserDefinedKeyDefaults(m_ecm);
            }
            // Check to see if the list is loaded
            // If not, return data from the folder
            if (!(m_UDKDefaults.Loaded))
            {
                m_UDKDefaults.LoadFromECM(ID);
            }
            ECMAPILog.LogExit();
            return m_UDKDefaults;
        }

        /// <summary>
        /// Method to return a reference to the user defined key defaults object
        /// </summary>
        /// <returns></returns>
        public UserDefinedKeyDefaults GetUserDefinedKeyDefaults(Boolean dontLoadFromECM)
        {
            ECMAPILog.LogEntry();
            // Check to see if this FolderInfo has its user defined defaults initialized
            if (m_UDKDefaults == null)
            {
                // Never returns null. With dontLoadFromECM the object may be empty and not yet
                // loaded.
                m_UDKDefaults = new UserDefinedKeyDefaults(m_ecm);
            }
            // Check to see if the list is loaded
            // If not, return data from the folder
            if (dontLoadFromECM == false)
            {
                if (!(m_UDKDefaults.Loaded))
                {
                    m_UDKDefaults.LoadFromECM(ID);
                }
            }
            ECMAPILog.LogExit();
            return m_UDKDefaults;
        }

        /// <summary>
        /// Method to assign a UserDefinedKeyDefaults object to the folder info
        /// </summary>
        /// <param name="oUserDefinedKeyDefaults">A UserDefinedKeyDefaults object</param>
        public void SetUserDefinedKeyDefaults(UserDefinedKeyDefaults oUserDefinedKeyDefaults)
        {
            ECMAPILog.LogEntry();
            m_UDKDefaults = oUserDefinedKeyDefaults;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to save the current UserDefinedKeyDefaults instance in this folder to ECM for this folder
        /// </summary>
        public void SaveUserDefinedKeyDefaultsToECM()
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();
            // Sends the cached defaults, which may be null on an instance that never created them.
            // The folder is keyed by ID.StringValue.
            m_ecm.internalSaveUDKDefaultsForFolder(ID.StringValue, m_UDKDefaults);
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to save the given user defined key defaults info to ECM for this folder
        /// </summary>
        /// <param name="oUserDefinedKeyDefaults">A UserDefinedKeyDefaults object</param>
        public void SaveUserDefinedKeyDefaultsToECM(UserDefinedKeyDefaults oUserDefinedKeyDefaults)
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();
            m_ecm.internalSaveUDKDefaultsForFolder(ID.StringValue, oUserDefinedKeyDefaults);
            // make sure the folder object has this in it too
            m_UDKDefaults = oUserDefinedKeyDefaults;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to retrieve folder detail data from ECM
        /// </summary>
        public void GetDetails()
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();
            // Setup error vars
            int iErrorCode = 0;
            string szErrorMsg = "";

            ECM theECM = this.ECMInstance;
            if (theECM == null)
            {
                ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref iErrorCode, ref szErrorMsg);
                ECMException.DoThrow(new ECMException(iErrorCode, szErrorMsg));
            }

            // An empty id is rejected before any server call, with InvalidInputParm.
            if (this.ID.StringValue.Length == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref iErrorCode, ref szErrorMsg);
                ECMException.DoThrow(new ECMException(iErrorCode, szErrorMsg));
            }
            int iType = -1;

            // The server reports the object type for this id. Only 0 to 3 are handled below.
            theECM.internalDetermineObjectTypeFromID(ID.StringValue, ref iType);

            // Any type outside 0..3 throws ECMObjectTypeNotValid before a connection is used.
            if ((iType < (int)ECMObjectType.Location) || (iType > (int)ECMObjectType.Folder))
            {
                ECMResource.GetInfo(ECMErrorCode.ECMObjectTypeNotValid, ref iErrorCode, ref szErrorMsg);
                ECMException.DoThrow(new ECMException(iErrorCode, szErrorMsg));
            }

            ECMConnection aECMConnection = theECM.ECMConnection;
            // Domain and user come from the ECM connection, not from this folder.
            string szDomainID = aECMConnection.DomainID;
            string szUserID = aECMConnection.UserID;
            string szObjID = ID.StringValue;

            Boolean bException = false;
            try
            {
                bool bRetVal = false;
                FolderInfo oFolderInfo = this;
                // Type 0 uses the location call, 1 cabinet, 2 drawer and 3 folder. Each fills this
                // object's fields through the server call.
                switch (iType)
                {
                    case (int)ECMObjectType.Location:
                        IECMInterface iLocationECM = theECM.GetValidatedECMInterfaceForMethod("GetLocationDetails");
                        bRetVal = iLocationECM.GetLocationDetails(m_magic, szDomainID, szUserID, szObjID, oFolderInfo,
                                                            ref iErrorCode, ref szErrorMsg);
                        break;
                    case (int)ECMObjectType.Cabinet:
                        IECMInterface iCabinetECM = theECM.GetValidatedECMInterfaceForMethod("GetCabinetDetails");
                        bRetVal = iCabinetECM.GetCabinetDetails(m_magic, szDomainID, szUserID, szObjID, oFolderInfo,
                                                            ref iErrorCode, ref szErrorMsg);
                        break;
                    case (int)ECMObjectType.Drawer:
                        IECMInterface iDrawerECM = theECM.GetValidatedECMInterfaceForMethod("GetDrawerDetails");
                        bRetVal = iDrawerECM.GetDrawerDetails(m_magic, szDomainID, szUserID, szObjID, oFolderInfo,
                                                            ref iErrorCode, ref szErrorMsg);
                        break;
                    case (int)ECMObjectType.Folder:
                        IECMInterface iFolderECM = theECM.GetValidatedECMInterfaceForMethod("GetFolderDetails");
                        bRetVal = iFolderECM.GetFolderDetails(m_magic, szDomainID, szUserID, szObjID, oFolderInfo,
                                                            ref iErrorCode, ref szErrorMsg);
                        break;
                }

                // A false return is turned into an exception after the try block. The error code
                // and message left by the call first go through SetErrorDefaults.
                if (!(bRetVal))	// Handle Failure So We Can Get It
                {
                    ECMException.SetErrorDefaults(ref iErrorCode, ref szErrorMsg);
                    bException = true;
                }
                else
                {
                    // On success the folder level equals the type code, so a location is level 0
                    // and a folder is level 3.
                    switch (iType)
                    {
                        case (int)ECMObjectType.Location:
                            this.m_folderLevel = 0;
                            break;
                        case (int)ECMObjectType.Cabinet:
                            this.m_folderLevel = 1;
                            break;
                        case (int)ECMObjectType.Drawer:
                            this.m_folderLevel = 2;
                            break;
                        case (int)ECMObjectType.Folder:
                            this.m_folderLevel = 3;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                iErrorCode = (int)ECMErrorCode.GeneralException;	// Internal Error
                szErrorMsg = e.Message;
                bException = true;
            }

            // Throwing after the try block keeps this exception from being caught again by the
            // catch above.
            if (bException == true)
            {
                ECMException.DoThrow(new ECMException(iErrorCode, szErrorMsg));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to return a string representing a XML encoded version of thsi object and its member data
        /// </summary>
        /// <returns></returns>
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        /// <summary>
        /// Method to load the objects internal variables
        ///	with the information contained in a XML string
        /// </summary>
        /// <param name="data">A XML formatted string</param>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities in the caller's text are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // The root must be named FolderInfo. Any other root leaves the object unchanged
            // without an error.
            XmlNode node = doc.SelectSingleNode("FolderInfo");
            if (node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load the basic fields of a row recordset for GetLocationDetails
        /// </summary>
        internal void internalLoadLocationDetailSINGLE(System.Array saRecordSet, Int32 iIndex)
        {
            // Reads one row of a two-dimensional array addressed as (column, row). Column 0
            // becomes Name and column 1 becomes Path. A null cell leaves the current value.
            ECMAPILog.LogEntry();
            string szBuffer = "";

            object oBuffer = null;

            // O_Path
            oBuffer = saRecordSet.GetValue(0, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Name = szBuffer;
            }

            // O_HierName
            oBuffer = saRecordSet.GetValue(1, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Path = szBuffer;
            }

            // O_ObjType  
            oBuffer = saRecordSet.GetValue(2, iIndex);
            // Column 2 is read but nothing is stored from it.
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load the basic fields of a row recordset for GetCabinetDetails
        /// </summary>
        internal void internalLoadCabinetDetailSINGLE(System.Array saRecordSet, Int32 iIndex)
        {
            // Cabinet row layout: column 0 is the parent id, 1 is Name, 2 is Path and 3 is not
            // stored. Null cells keep the current values.
            ECMAPILog.LogEntry();
            string szBuffer = "";

            object oBuffer = null;

            //O_ParentPath
            oBuffer = saRecordSet.GetValue(0, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                // Writes into the existing ParentID object in place, so anyone holding that same
                // object sees the new value.
                this.ParentID.StringValue = szBuffer;
            }

            //O_Path
            oBuffer = saRecordSet.GetValue(1, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Name = szBuffer;
            }

            //O_HierName
            oBuffer = saRecordSet.GetValue(2, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Path = szBuffer;
            }

            //O_ObjType  
            oBuffer = saRecordSet.GetValue(3, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load the basic fields of a row recordset for GetDrawerDetails
        /// </summary>
        internal void internalLoadDrawerDetailSINGLE(System.Array saRecordSet, Int32 iIndex)
        {
            // Drawer row layout is the same as the cabinet one: parent id, Name, Path, then an
            // unstored column.
            ECMAPILog.LogEntry();
            string szBuffer = "";

            object oBuffer = null;

            //O_ParentPath
            oBuffer = saRecordSet.GetValue(0, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this.ParentID.StringValue = szBuffer;
            }

            //O_Path
            oBuffer = saRecordSet.GetValue(1, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Name = szBuffer;
            }

            //O_HierName
            oBuffer = saRecordSet.GetValue(2, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Path = szBuffer;
            }

            //O_ObjType  
            oBuffer = saRecordSet.GetValue(3, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load the basic fields of a row recordset for GetFolderDetails
        /// </summary>
        internal void internalLoadFolderDetailSINGLE(System.Array saRecordSet, Int32 iIndex)
        {
            // Folder row layout: column 0 is the parent folder id, 1 is Name, 2 is Path and 3 is
            // not stored.
            ECMAPILog.LogEntry();
            string szBuffer = "";

            object oBuffer = null;

            // O_ParentFolderID
            oBuffer = saRecordSet.GetValue(0, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this.ParentID.StringValue = szBuffer;
            }

            // O_Path - take care of it
            oBuffer = saRecordSet.GetValue(1, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Name = szBuffer;
            }

            //O_HierName
            oBuffer = saRecordSet.GetValue(2, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Path = szBuffer;
            }

            //O_ObjType  
            oBuffer = saRecordSet.GetValue(3, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load the basic fields of a row recordset for GetLocationDetails
        /// </summary>
        internal void internalLoadLocationDetail(System.Array saRecordSet, Int32 iIndex)
        {
            // Location row with the id first: column 0 is the id, 1 is Name, 2 is Path. Columns 3
            // and 4 are read but not stored.
            ECMAPILog.LogEntry();
            string szBuffer = "";
            object oBuffer = null;

            // M_FolderID  
            oBuffer = saRecordSet.GetValue(0, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                // Changes ID in place. Since the ID setter shares this object with the file list,
                // the file list's folder id changes with it.
                this.ID.StringValue = szBuffer;
            }

            // O_Name
            oBuffer = saRecordSet.GetValue(1, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Name = szBuffer;
            }

            // O_Path
            oBuffer = saRecordSet.GetValue(2, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Path = szBuffer;
            }

            // O_ParentFolder
            oBuffer = saRecordSet.GetValue(3, iIndex);

            // O_ObjType  
            oBuffer = saRecordSet.GetValue(4, iIndex);
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load the basic fields of a row recordset for GetCabinetDetails
        /// </summary>
        internal void internalLoadCabinetDetail(System.Array saRecordSet, Int32 iIndex)
        {
            // Cabinet row with the id first. The layout matches the location variant.
            ECMAPILog.LogEntry();
            string szBuffer = "";
            object oBuffer = null;

            // M_CabinetID  
            oBuffer = saRecordSet.GetValue(0, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this.ID.StringValue = szBuffer;
            }

            // O_Name
            oBuffer = saRecordSet.GetValue(1, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Name = szBuffer;
            }

            // O_Path
            oBuffer = saRecordSet.GetValue(2, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Path = szBuffer;
            }

            // O_ParentFolder
            oBuffer = saRecordSet.GetValue(3, iIndex);

            // O_ObjType  
            oBuffer = saRecordSet.GetValue(4, iIndex);
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load the basic fields of a row recordset for GetDrawerDetails
        /// </summary>
        internal void internalLoadDrawerDetail(System.Array saRecordSet, Int32 iIndex)
        {
            // Drawer row with the id first. The layout matches the location variant.
            ECMAPILog.LogEntry();
            string szBuffer = "";
            object oBuffer = null;

            // M_DrawerID  
            oBuffer = saRecordSet.GetValue(0, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this.ID.StringValue = szBuffer;
            }

            // O_Name
            oBuffer = saRecordSet.GetValue(1, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Name = szBuffer;
            }

            // O_Path
            oBuffer = saRecordSet.GetValue(2, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Path = szBuffer;
            }

            // O_ParentFolder
            oBuffer = saRecordSet.GetValue(3, iIndex);

            // O_ObjType  
            oBuffer = saRecordSet.GetValue(4, iIndex);
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load the basic fields of a row recordset for GetFolderDetails
        /// </summary>
        internal void internalLoadFolderDetail(System.Array saRecordSet, Int32 iIndex)
        {
            // Folder row with the id first. The layout matches the location variant.
            ECMAPILog.LogEntry();
            string szBuffer = "";
            object oBuffer = null;

            // M_FolderID  
            oBuffer = saRecordSet.GetValue(0, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this.ID.StringValue = szBuffer;
            }

            // O_Name
            oBuffer = saRecordSet.GetValue(1, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Name = szBuffer;
            }

            // O_Path
            oBuffer = saRecordSet.GetValue(2, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Path = szBuffer;
            }

            // O_ParentFolder
            oBuffer = saRecordSet.GetValue(3, iIndex);

            // O_ObjType  
            oBuffer = saRecordSet.GetValue(4, iIndex);
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load the basic fields of a row recordset for GetFolderDetails using chunking
        /// </summary>
        internal void internalLoadFolderDetailChunk(System.Array saRecordSet, Int32 iIndex)
        {
            // Chunked rows carry only the id in column 0 and Name in column 1. Path and ParentID
            // keep their previous values.
            ECMAPILog.LogEntry();
            string szBuffer = "";
            object oBuffer = null;

            // M_FolderID  
            oBuffer = saRecordSet.GetValue(0, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this.ID.StringValue = szBuffer;
            }

            // O_Name
            oBuffer = saRecordSet.GetValue(1, iIndex);
            if (oBuffer != null) // could be null
            {
                szBuffer = oBuffer.ToString();
                this._Name = szBuffer;
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to set the folder ID string in the FolderInfos in this folder object
        /// </summary>
        /// <param name="oID"></param>
        internal void SetFolderInfosFolderID(ECMObjectID oID)
        {
            ECMAPILog.LogEntry();
            // Sets the id the subfolder list uses for its own server loads.
            this.m_folders.FolderID = oID;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to populate a XmlDocument DOM with this objects member variables
        /// </summary>
        /// <param name="doc">A XmlDocument that is created and populated by this method</param>
        /// <param name="parentNode">A XmlNode that represents the parent node in the DOM</param>
        /// <returns></returns>
        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            // Output order is CLASSVERSION, Name, ID, Path, ParentID, then only the child
            // collections that exist.
            XmlNode newClass = doc.CreateNode(XmlNodeType.Element, "FolderInfo", "");

            // Add it either to the document or the given parent
            if (parentNode == null)
                doc.AppendChild(newClass);
            else
                parentNode.AppendChild(newClass);

            // Add in our class version
            CMiscUtil.AddChildElement(doc, newClass, "CLASSVERSION", FolderInfo.CLASSVERSION.ToString());

            // add in the typed fields
            CMiscUtil.AddChildElement(doc, newClass, "Name", Name);
            // The ID and ParentID objects are always present, so their StringValue can be read
            // here without a null check.
            CMiscUtil.AddChildElement(doc, newClass, "ID", ID.StringValue);
            CMiscUtil.AddChildElement(doc, newClass, "Path", Path);
            CMiscUtil.AddChildElement(doc, newClass, "ParentID", ParentID.StringValue);
            // Save out Member class objects

            if (m_UDKDefaults != null)
                m_UDKDefaults.SaveToDOM(doc, newClass);

            // A child collection that was never created is left out of the XML, not written empty.
            if (m_files != null)
                m_files.SaveToDOM(doc, newClass);
            if (m_folders != null)
                m_folders.SaveToDOM(doc, newClass);
            ECMAPILog.LogExit();
            return true;
        }

        internal bool LoadFromDOM(XmlNode node, FolderInfo oParentFolder)
        {
            ECMAPILog.LogEntry();
            // The parent is set before loading, so it is already in place when the single-argument
            // overload runs.
            m_parentFolder = oParentFolder;
            ECMAPILog.LogExit();
            return LoadFromDOM(node);
        }

        /// <summary>
        /// Method to load the objects internal variables
        ///	with the information contained in a XmlNode
        /// </summary>
        /// <param name="node">The node that is described by this class in a dom</param>
        /// <returns></returns>
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32 ulClassVersion = 0;
            string szBuffer;

            // Give ourselves stylish versioning
            XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
            if (versionNode == null)
                throw new Exception("Expected CLASSVERSION missing");

            szBuffer = versionNode.InnerText;
            ulClassVersion = System.Convert.ToUInt32(szBuffer);

            // Stored versions equal to or below 1 are accepted. For example, 2 throws.
            if (ulClassVersion > FolderInfo.CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");

            // Children are matched by element name. Unknown elements are ignored, missing ones
            // leave current values, and a repeated scalar element keeps its last value.
            if (node.HasChildNodes)
            {
                XmlNodeList aNodeList = node.ChildNodes;
                for (int i = 0; i < aNodeList.Count; i++)
                {
                    XmlNode aNode = aNodeList[i];
                    string szCurrentNodeName = aNode.Name;

                    switch (szCurrentNodeName)
                    {
                        case "Name":
                            szBuffer = aNode.InnerText;
                            this._Name = szBuffer;
                            break;

                        case "ID":
                            szBuffer = aNode.InnerText;
                            // Written into the existing ID object in place, not through the ID
                            // setter, so the file list is not retargeted here.
                            this.ID.StringValue = szBuffer;
                            break;

                        case "Path":
                            szBuffer = aNode.InnerText;
                            this._Path = szBuffer;
                            break;

                        case "ParentID":
                            szBuffer = aNode.InnerText;
                            this.ParentID.StringValue = szBuffer;
                            break;

                        case "UserDefinedKeyDefaults":
                            if (this.m_UDKDefaults == null)
                                this.m_UDKDefaults = new UserDefinedKeyDefaults(this.m_ecm);
                            this.m_UDKDefaults.LoadFromDOM(aNode);
                            break;

                        case "FileInfos":
                            if (this.m_files == null)
                                this.m_files = new FileInfos(this.m_ecm);
                            this.m_files.LoadFromDOM(aNode);
                            break;

                        case "FolderInfos":
                            if (this.m_folders == null)
                                this.m_folders = new FolderInfos(this.m_ecm);
                            // Passes this folder so nested FolderInfo entries get it as their
                            // parent.
                            this.m_folders.LoadFromDOM(aNode, this);
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Method to initialize the object with a ECM object
        /// </summary>
        /// <param name="oECM">A ECM object to aid in initialization</param>
        internal void InitWithECM(ECM oECM)
        {
            ECMAPILog.LogEntry();
            m_ecm = oECM;
            // Replaces all three child collections with new empty ones, discarding anything
            // already loaded. Setting ECMInstance also runs this.
            m_files = new FileInfos(oECM);
            m_folders = new FolderInfos(oECM);
            m_UDKDefaults = new UserDefinedKeyDefaults(oECM);
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// A private method to validate the ECM module
        /// </summary>
        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            // Reads through ECMInstance, which returns m_ecm. A null ECM throws ECMNotSet.
            if (this.ECMInstance == null)
            {
                // Setup error vars
                int iErrorCode = 0;
                string szErrorMsg = "";
                ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref iErrorCode, ref szErrorMsg);
                ECMException.DoThrow(new ECMException(iErrorCode, szErrorMsg));
            }
            ECMAPILog.LogExit();
        }
    }//	End of class FolderInfo
}
