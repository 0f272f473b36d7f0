using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Encapsulates a list of file info objects which have been combined
    /// into a group - with one file info representing the Primary File,
    /// and the rest of the file infos representing secondary files.
    /// 
    /// This class also supports importing and exporting from XML, for
    /// interoperability and file importing / exporting,
    /// </summary>
    [ProgId("Agilent.ECMAPI.FileGroupInfo"),
    ClassInterfaceAttribute(ClassInterfaceType.None),
    GuidAttribute("53DBB357-673D-4fb9-A1D2-989D46423038")]
    public class FileGroupInfo : IFileGroupInfo, IFileGroupInfo_api
    {
        //property logic
        public IECM ixECMInstance { get { return ECMInstance; } set { ECMInstance = (ECM)value; } }
        /// <summary>
        /// The casts fail with InvalidCastException when the COM caller passes an interface
        /// implementation that is not the concrete ECMAPI class.
        /// </summary>
        public IECMObjectID ixID { get { return ID; } set { ID = (ECMObjectID)value; } }

        //func logic
        public IFileInfos ixGetFileInfos() { return GetFileInfos(); }
        public void ixAddFiles(IFileInfos fileInfos) { AddFiles((FileInfos)fileInfos); }
        public void ixRemoveFiles(IFileInfos fileInfos, out bool groupWasRemoved) { RemoveFiles((FileInfos)fileInfos, out groupWasRemoved); }
        public IFileInfo ixFindFileInfoByFileID(IECMObjectID id) { return FindFileInfoByFileID((ECMObjectID)id); }


        /// <summary>
        /// Written into the XML as CLASSVERSION; LoadFromDOM rejects any stored version greater
        /// than this.
        /// </summary>
        internal const uint CLASSVERSION = 1;

        //member variables
        private ECM m_ecm;
        private ECMObjectID m_ID;        
        private FileInfos m_fileInfos;

        //properties
        /// <summary>
        /// The ECMAPI group id
        /// </summary>
        public ECMObjectID ID { get { return m_ID;} set {m_ID = value ;} }
        
        /// <summary>
        /// The Document Manager object associated with this object. This must be set
        /// for any ECM operations to be performed.
        /// </summary>
        public ECM ECMInstance { get { return m_ecm; } set { m_ecm = value; m_fileInfos = null; m_fileInfos = new FileInfos(m_ecm); } }


        //==================================================================
        //  ctor
        //==================================================================
        /// <summary>
        /// Constructor.
        /// </summary>
        public FileGroupInfo()
        {
            ECMAPILog.LogEntry();
            m_ecm = null;
            // With the default constructor the file list stays null until ECMInstance is set, so
            // GetFileInfos returns null and FindFileInfoByFileID throws until then.
            m_fileInfos = null;
            m_ID = new ECMObjectID("");
            ECMAPILog.LogExit();
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public FileGroupInfo(ECM ecm)
        {
            ECMAPILog.LogEntry();
            m_ecm = ecm;
            m_fileInfos = new FileInfos(m_ecm);
            m_ID = new ECMObjectID("");
            ECMAPILog.LogExit();
        }

        //==================================================================
        //  public methods
        //==================================================================

        /// <summary>
        /// Gets the list of file infos in this group.
        /// </summary>
        public FileInfos GetFileInfos()
        {
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
            return m_fileInfos;
        }

        /// <summary>
        /// Associates a list of file info objects together into a file group. The
        /// first file info in the array is treated as the primary file and the rest
        /// are secondary.
        /// </summary>
        /// <param name="fileInfos">To be added</param>
        public void AddFiles(FileInfos fileInfos)
        {
            ECMAPILog.LogEntry();
            ValidateECM();
            int errCode = 0;
            string errMsg = "";

            // Null or empty input is rejected before anything is sent to ECM.
            if (fileInfos == null || fileInfos.Count == 0)
            {
                ECMResource.GetInfo(ECMErrorCode.InvalidInputParm, ref errCode, ref errMsg);
                ECMException.DoThrow(new ECMException(errCode, errMsg));
            }

            //validate the caller - no dups in the fileinfo list
            foreach (FileInfo oInfo in fileInfos)
            {
                FileInfo oFindInfo = FindFileInfoByFileID(oInfo.ID);
                if (oFindInfo != null)
                {
                    //can't put the same file in here more than once
                    ECMResource.GetInfo(ECMErrorCode.FileAlreadyinFileGroup, ref errCode, ref errMsg);
                    ECMException.DoThrow(new ECMException(errCode, errMsg));
                }
            }//foreach

            //call associate file method - this will add these files to the group in ECM
            string sID = this.ID.StringValue;
            m_ecm.internalAddFilesToGroup(fileInfos, ref sID);
            this.ID.StringValue = sID;

            //add the file info objects to this object
            foreach (FileInfo fileInfo in fileInfos)
            {
                m_fileInfos.Add(fileInfo);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Removes the given list of files from this file group. If all files are removed,
        /// the entire file group is removed.
        /// </summary>
        /// <param name="fileInfos">List of files to remove.</param>
        /// <param name="groupWasRemoved">A boolean indicating whether every file in the group was removed.</param>
        public void RemoveFiles(FileInfos fileInfos, out bool groupWasRemoved)
        {
            ECMAPILog.LogEntry();
            ValidateECM();
            groupWasRemoved = false;

            // Removing files needs an existing group, so an empty ID throws before ECM is called.
            if (this.m_ID.IsEmpty())
                ECMException.DoThrow(new ECMException(-1, "FileGroupInfo ID is missing in call to RemoveFiles"));

            //remove this list of files from the database
            m_ecm.internalBreakFileAssociation(fileInfos, this.m_ID.StringValue, ref groupWasRemoved);

            //if the entire group was removed, clear the ID here
            if (groupWasRemoved)
                m_ID.StringValue = "";

            //remove the given list of files from this group
            foreach(FileInfo inFileInfo in fileInfos)
            {
                ECMObjectID id = inFileInfo.ID;
                // Files that are not in this group are skipped here without an error.
                FileInfo fileInfo = m_fileInfos.FindByFileID(id);
                if (fileInfo != null)
                    m_fileInfos.Remove(fileInfo);
            }
            ECMAPILog.LogExit();
        }


        /// <summary>
        /// Saves this object to an XML string.
        /// </summary>
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        /// <summary>
        /// Loads this object from an XML string.
        /// </summary>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(data);
            // Only a root element named exactly FileGroupInfo is read; any other root is ignored
            // silently.
            XmlNode node = xmlDoc.SelectSingleNode("FileGroupInfo");
            if (node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Finds a file info by file id.
        /// </summary>
        /// <param name="id">Object id of file to look up</param>
        /// <returns>Returns the found file info, or null if not found</returns>
        public FileInfo FindFileInfoByFileID(ECMObjectID id)
        {
            ECMAPILog.LogEntry();
            foreach (FileInfo oInfo in m_fileInfos)
            {
                // IDs are compared without regard to case, so "ab12" and "AB12" are the same file.
                if (oInfo.ID.StringValue.ToUpper() == id.StringValue.ToUpper())
                {
                    ECMAPILog.LogExit();
                    return oInfo;
                }
            } 
            ECMAPILog.LogExit();
            return null;
        }

        //============================================================
        //  Public utility functions

        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlNode node = doc.CreateNode(System.Xml.XmlNodeType.Element, "FileGroupInfo", "");
            if (parentNode == null)
                doc.AppendChild(node);
            else
                parentNode.AppendChild(node);

            CMiscUtil.AddChildElement(doc, node, "CLASSVERSION", CLASSVERSION.ToString());
            // Only the group ID is saved; the member files are not written, so a load restores the
            // ID and leaves the file list as it was.
            CMiscUtil.AddChildElement(doc, node, "ID", this.ID.StringValue);
            ECMAPILog.LogExit();
            return true;
        }

        internal bool LoadFromDOM(System.Xml.XmlNode node)
        {
            ECMAPILog.LogEntry();
            uint classVersion = 0;
            string szValue = "";
            System.Xml.XmlNode verNode = node.SelectSingleNode("CLASSVERSION");
            if (verNode == null)
                throw new Exception("Expected CLASSVERSION missing");
            szValue = verNode.InnerText;
            // Convert.ToUInt32 throws on empty or non-numeric text, so a damaged version element
            // aborts the load.
            classVersion = System.Convert.ToUInt32(szValue);
            if (classVersion > CLASSVERSION)
                throw new Exception("Attempted to load unsupported version");

            if (node.HasChildNodes)
            {
                XmlNodeList nodeList = node.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlNode oChildNode = nodeList[i];
                    switch (oChildNode.Name)
                    {
                        case "ID":
                            szValue = oChildNode.InnerText;
                            // Updates the existing ID object in place rather than replacing it, so
                            // references already handed out through ID see the loaded value.
                            this.ID.StringValue = szValue;
                            break;
                    }//switch
                }//for
            }//if has children
            ECMAPILog.LogExit();
            return true;
        }
        //  End - Public Utility Functions
        //=========================================================

        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            if (ECMInstance == null)
            {
                int errorCode = 0;
                string errorMessage = "";
                ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref errorCode, ref errorMessage);
                ECMException.DoThrow(new ECMException(errorCode, errorMessage));
            }
            ECMAPILog.LogExit();
        }



    }//class FileGroupInfo
}//namespace Agilent.ECMAPI
