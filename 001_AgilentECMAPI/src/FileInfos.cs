/*
 * Holds the FileInfo items of one folder in a COM-visible collection that an ECM instance fills,
 * either all at once through LoadFromECM or one page at a time through LoadNextChunk. Both loads
 * need ECMInstance to be set first. Paging reads FolderID, ChunkSize and ChunkFetchOrder, then
 * stores the next index the ECM reports so that repeated calls move forward. The collection can be
 * saved to and loaded from a FileInfos XML element holding CLASSVERSION, Loaded, FolderID and one
 * FileInfo element per item. The ix-prefixed members offer the same operations through interface
 * types and cast them to the concrete classes, so other implementations of those interfaces fail
 * the cast.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

namespace Agilent.ECMAPI
{
    [Guid("61F0BE27-60DA-4ee2-A56A-A40CD7024575")]
	[ProgId("Agilent.ECMAPI.FileInfos")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FileInfos : System.Collections.CollectionBase, IFileInfos, IFileInfos_api
    {
        //
        // THIS CLASS NEED NOT BE INTERNALLY VERSIONED AS IT IS ALWAYS PERSISTED SIMPLY.
        // THE INDIVIDUAL ITEMS IT HOLDS (E.G. FILEINFO) WILL BE CORRECTLY VERSIONED INDIVIDUALLY
        // AND THIS CLASS SIMPLY PROVIDES A WRAPPER.
        //
        internal const uint CLASSVERSION = 1;
        /// <summary>
        /// Folder that these files belong to. LoadFromECM and LoadFromDOM set it, and LoadNextChunk
        /// reads it as the folder to page through.
        /// </summary>
        ECMObjectID m_folderID = new ECMObjectID("");
        ECM m_ecm;
        /// <summary>
        /// True once a load has filled the collection. The Loaded property reports it and SaveToDOM
        /// writes it to XML.
        /// </summary>
        bool m_loadedFromECM;
        /// <summary>
        /// Number of files requested per page. LoadNextChunk rejects zero and negative values, and
        /// the ECM constructor uses -1 when the ECM does not chunk by default.
        /// </summary>
        int m_chunkSize;
        /// <summary>
        /// Chunk index that LoadNextChunk will request next. Any value of zero or less restarts
        /// paging at chunk 1.
        /// </summary>
        int m_nextChunkIndex;
        /// <summary>
        /// Sort order for paged fetches, passed to the ECM as its integer value.
        /// </summary>
        enumChunkFetchOrder m_chunkFetchOrder;
        public bool Loaded { get { return m_loadedFromECM; } }

        public ECMObjectID FolderID
        {
            get { return m_folderID; }
            set { m_folderID = value; }
        }

        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }

        public Int32 ChunkSize
        {
            get { return m_chunkSize; }
            set { m_chunkSize = value; }
        }

        public enumChunkFetchOrder ChunkFetchOrder
        {
            get { return m_chunkFetchOrder; }
            set { m_chunkFetchOrder = value; }
        }

        public int NextChunkIndex
        {
            get { return m_nextChunkIndex; }
            set { m_nextChunkIndex = value; }
        }

        /// <summary>
        /// Setting this to false also resets the chunk index to -1, so the next LoadNextChunk
        /// starts again at chunk 1. Setting it to true keeps the current index.
        /// </summary>
        internal bool _Loaded
        {
            set
            {
                m_loadedFromECM = value;
                if (value == false)
                {
                    // Never loaded
                    m_nextChunkIndex = -1;
                }
            }
        }

        internal ECMObjectID _FolderID
        {
            set
            {
                m_folderID = value;
            }
        }

        /// <summary>
        /// Returns false and changes nothing when ECM.IsFriend rejects the token. Otherwise the
        /// value goes through _Loaded, including its reset of the chunk index.
        /// </summary>
        public bool CustomSet_Loaded(string token, bool value)
        {
            if (!ECM.IsFriend(token)) return false;
            _Loaded = value;
            return true;
        }

        /// <summary>
        /// Uses the same token check, and casts the value to the concrete ECMObjectID.
        /// </summary>
        public bool CustomSet_FolderID(string token, IECMObjectID value)
        {
            if (!ECM.IsFriend(token)) return false;
            _FolderID = (ECMObjectID)value;
            return true;
        }	
        
         public IECM ixECMInstance
        {
            get
            {
                return ECMInstance;
            }
            set
            {
                ECMInstance = (ECM)value;
            }
        }

        public IECMObjectID ixFolderID
        {
            get
            {
                return FolderID;
            }
            set
            {
                FolderID = (ECMObjectID)value;
            }
        }
     
        public void ixLoadFromECM(IECMObjectID parentID)
        {
            LoadFromECM((ECMObjectID)parentID);
        }

        public IFileInfo ixFindByFileID(IECMObjectID id)
        {
            return FindByFileID((ECMObjectID)id);
        }


        public int ixCount
        {
            get
            {
                return base.Count;
            }
        }

        public void ixAdd(IFileInfo item)
        {
            Add((FileInfo)item);
        }

        public void ixRemove(IFileInfo item)
        {
            Remove((FileInfo)item);
        }


        public IFileInfo ixItem(int index)
        {
            return this[index];
        }


        /// <summary>
        /// Starts with no ECM, a page size of 1000, ascending order and no load. ECMInstance must
        /// be assigned before either load, or ValidateECM raises ECMNotSet.
        /// </summary>
        public FileInfos()
        {
            ECMAPILog.LogEntry();

            m_ecm = null;
            m_loadedFromECM = false;
            m_chunkSize = 1000;
            m_nextChunkIndex = -1;
            m_chunkFetchOrder = enumChunkFetchOrder.Ascending; 
           
            ECMAPILog.LogExit();
        }
       
        /// <summary>
        /// Copies the ECM's default page size when ChunkFilesByDefault is set. Otherwise the size
        /// is -1, and LoadNextChunk raises ChunkSizeNotValid until ChunkSize is given a positive
        /// value.
        /// </summary>
        public FileInfos(ECM ecm)
        {
            ECMAPILog.LogEntry();

            m_ecm = ecm;
            m_loadedFromECM = false;
            if (ecm.ChunkFilesByDefault)
                m_chunkSize = ecm.ChunkSizeFilesDefault;
            else
                m_chunkSize = -1;   // special signal: NO CHUNKING

            m_nextChunkIndex = -1;
            m_chunkFetchOrder = enumChunkFetchOrder.Ascending;

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Goes through CollectionBase's list, which accepts duplicates. Remove takes out the first
        /// equal item and does nothing if the item is absent.
        /// </summary>
        public void Add(FileInfo item)
        {
            List.Add(item);
        }

        public void Remove(FileInfo item)
        {
            List.Remove(item);
        }
        public FileInfo this[int index]
        {
            get { return (FileInfo)List[index]; }
            set { List[index] = value; }
        }



        /// <summary>
        /// Hands the folder id string and this collection to the ECM, which adds the folder's files
        /// to it. The call then records parentID as FolderID and marks the collection loaded.
        /// Unlike LoadNextChunk, this call does not clear existing items first.
        /// </summary>
        public void LoadFromECM(ECMObjectID parentID)
        {
            ECMAPILog.LogEntry();
            string folderID = parentID.StringValue;

            ValidateECM();
            ECM ecm = ECMInstance;
            if (ecm == null)
            {
                ECMAPILog.LogExit();
                return;
            }

            ecm.internalGetFileInfos(folderID, this);
            if (parentID != null)
                m_folderID = parentID; // Save the ID of the item I used to fetch these
            _Loaded = true;

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Replaces the contents with one page of files. Example: with ChunkSize 1000 and
        /// NextChunkIndex -1, the call requests chunk 1 of up to 1000 files, then stores the index
        /// the ECM returns, so the next call asks for that chunk. The total count the ECM reports
        /// is not kept.
        /// </summary>
        public void LoadNextChunk()
        {
            ECMAPILog.LogEntry();
            ValidateECM();

            // The -1 set by the ECM constructor when chunking is off fails this check.
            if (m_chunkSize <= 0)
            {
                ECMErrorCode err = ECMErrorCode.ChunkSizeNotValid;
                int ecode = 0;
                string emsg = "";
                ECMResource.GetInfo(err, ref ecode, ref emsg);
                ECMAPILog.LogExit();
                ECMException.DoThrow(new ECMException(ecode, emsg));
            }

            // Covers the first call and any call after _Loaded was set to false.
            if (m_nextChunkIndex <= 0)
            {
                m_nextChunkIndex = 1;
            }
            // Otherwise the valid value should already be set to a positive value

            // Clear out the values in the list
            Clear();

            int total = 0;
            int nextChunkIndex = 0;
            // FolderID must already be set, for example by an earlier LoadFromECM or by
            // LoadFromDOM, because only its string value is sent.
            m_ecm.internalGetFileInfosChunk(m_folderID.StringValue, this,
                                    m_nextChunkIndex,
                                    m_chunkSize,
                                    (int)m_chunkFetchOrder,
                                    ref nextChunkIndex,
                                    ref total);
            m_nextChunkIndex = nextChunkIndex;

            _Loaded = true;

            ECMAPILog.LogExit();
        }


        /// <summary>
        /// Scans the items in order and compares IDs after upper-casing both, so "abc1" matches
        /// "ABC1". Returns the first match, or null when nothing matches or the collection is
        /// empty.
        /// </summary>
        public FileInfo FindByFileID(ECMObjectID id)
        {
            ECMAPILog.LogEntry();
            foreach (FileInfo fi in this)
            {
                if (fi.ID.StringValue.ToUpper() == id.StringValue.ToUpper())
                {
                    ECMAPILog.LogExit();
                    return fi;
                }

                // else continue
            }
            ECMAPILog.LogExit();
            return null;
        }

        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            this.SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            return doc.InnerXml;
        }

        /// <summary>
        /// Only a root element named FileInfos is read; any other document loads nothing and raises
        /// no error. Parsed items are appended to the current contents. Setting XmlResolver to null
        /// stops external resources from being resolved while parsing.
        /// </summary>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            XmlNode fiEl = doc.SelectSingleNode("FileInfos");
            if (fiEl != null)
                this.LoadFromDOM(fiEl);

            ECMAPILog.LogExit();
        }


        /// <summary>
        /// Writes a FileInfos element under parentNode, or as the document root when parentNode is
        /// null. Each item adds its own element through FileInfo.SaveToDOM. The method always
        /// returns true.
        /// </summary>
        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            XmlNode fileInfosNode = doc.CreateNode(XmlNodeType.Element, "FileInfos", "");
            if (parentNode == null)
                doc.AppendChild(fileInfosNode);
            else
                parentNode.AppendChild(fileInfosNode);


            CMiscUtil.AddChildElement(doc, fileInfosNode, "CLASSVERSION", CLASSVERSION.ToString());
            CMiscUtil.AddChildElement(doc, fileInfosNode, "Loaded", this.Loaded.ToString());
            CMiscUtil.AddChildElement(doc, fileInfosNode, "FolderID", this.FolderID.StringValue);

            foreach (FileInfo fi in this)
            {
                fi.SaveToDOM(doc, fileInfosNode);
            }
            ECMAPILog.LogExit();
            return true;
        }


        /// <summary>
        /// CLASSVERSION must be present and must not exceed 1; non-numeric text makes
        /// Convert.ToUInt32 throw. Loaded is compared in lower case, so the "True" or "False" that
        /// SaveToDOM writes round-trips. A saved false also resets the chunk index. Unknown child
        /// elements are skipped.
        /// </summary>
        internal bool LoadFromDOM(System.Xml.XmlNode node)
        {
            ECMAPILog.LogEntry();

            uint version = 0;
            string txt;

            XmlNode clnode = node.SelectSingleNode("CLASSVERSION");
            if (clnode == null)
                throw new System.Exception("Expected CLASSVERSION missing");

            txt = clnode.InnerText;
            version = Convert.ToUInt32(txt);

            // Ensure I know what version this is
            if (version > CLASSVERSION)
                throw new System.Exception("Attempted to load unsupported version");

            if (node.HasChildNodes)
            {
                XmlNodeList nodes = node.ChildNodes;
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode nd = nodes[i];
                    string name = nd.Name;
                    switch (name)
                    {
                        case "Loaded":
                            {
                                txt = nd.InnerText.ToLower();
                                _Loaded = (txt == "true");
                                break;
                            }
                        case "FolderID":
                            {
                                txt = nd.InnerText;
                                _FolderID = new ECMObjectID(txt);
                                break;
                            }
                        case "FileInfo":
                            {
                                // Each restored item shares this collection's ECM, which may still
                                // be null on a default-constructed collection.
                                FileInfo fi = new FileInfo(this.m_ecm);
                                fi.LoadFromDOM(nd);
                                this.Add(fi);
                                break;
                            }

                        default:
                            {
                                break;
                            }
                    }
                }
            }

            ECMAPILog.LogExit();

            return true;
        }

        /// <summary>
        /// Raises the ECMNotSet error through ECMException.DoThrow when no ECM instance is
        /// assigned.
        /// </summary>
        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            if (this.ECMInstance == null)
            {
                ECMErrorCode err = ECMErrorCode.ECMNotSet;
                int ecode = 0;
                string emsg = "";
                ECMResource.GetInfo(err, ref ecode, ref emsg);

                ECMException.DoThrow(new ECMException(ecode, emsg));
            }
            ECMAPILog.LogExit();
        }
        /// <summary>
        /// Gives interface callers the runtime type of the object.
        /// </summary>
        System.Type IFileInfos_api.GetType() { return base.GetType(); }

    }

}
