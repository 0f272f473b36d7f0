/*
 * Holds file groups read from XML in memory. A CAssObjectList contains CAssObject groups, and each
 * group has an id, a name and a CAssFileObjectList of CAssFileObject records. LoadFromXML creates
 * one group for every FileGroup element that has children and fills in its id and name. It adds
 * one file record per FileInfo child, filling only FileID and FileName, so FullPath and FullFolder
 * stay empty. CopyFrom builds a group whose file list holds new record objects, so later changes
 * to the copy do not reach the source records.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace Agilent.ECMAPI {
    [ComVisible(false)]
    internal class CAssFileObject // file assoc. object
    {
        /// <summary>
        /// The fields are public, so they can be set directly as well as through the properties.
        /// </summary>
        public string m_strFileID;
        public string m_strFileName;
        public string m_strFullPath;
        public string m_strFullFolder;


        public string FileID { get { return m_strFileID; } set { m_strFileID = value; } }
        public string FileName { get { return m_strFileName; } set { m_strFileName = value; } }
        public string FullPath { get { return m_strFullPath; } set { m_strFullPath = value; } }
        public string FullFolder { get { return m_strFullFolder; } set { m_strFullFolder = value; } }

        /// <summary>
        /// All four strings start as empty strings, not null, so records built by the loader with
        /// missing elements still hold "".
        /// </summary>
        public CAssFileObject() { m_strFileID = ""; m_strFileName = ""; m_strFullPath = ""; m_strFullFolder = ""; }
        public void CopyFrom(CAssFileObject from) { m_strFileID = from.m_strFileID; m_strFileName = from.m_strFileName; m_strFullPath = from.m_strFullPath; m_strFullFolder = from.m_strFullFolder; }
    }

    [ComVisible(false)]
    internal class CAssFileObjectList : ArrayList // file assoc. collection
    {
        public CAssFileObjectList() : base() { }
    }

    [ComVisible(false)]
    internal class CAssObject
    {
        public string m_strGroupName;
        public string m_strGroupID;
        /// <summary>
        /// Created by the constructor, so a new group starts with an empty, non-null list.
        /// </summary>
        public CAssFileObjectList m_fileObjects;

        public void SetGroupName(string val) { m_strGroupName = val; }
        public void SetGroupID(string val) { m_strGroupID = val; }

        public string GetGroupName() { return m_strGroupName; }
        public string GetGroupID() { return m_strGroupID; }

        public CAssObject() { m_fileObjects = new CAssFileObjectList(); }

        public CAssFileObjectList GetAssFileObjectList() { return m_fileObjects; }

        /// <summary>
        /// Only the id and name are stored, and FullPath and FullFolder stay empty.
        /// </summary>
        public void AddFileInfo(string strFileID, string strFileName)
        {
            CAssFileObject object1 = new CAssFileObject();
            object1.m_strFileID = strFileID;
            object1.m_strFileName = strFileName; // don't fill in url !!
            m_fileObjects.Add(object1);
        }

        /// <summary>
        /// Copies the id and name, then replaces this group's whole file list with copies of the
        /// source records.
        /// </summary>
        public void CopyFrom(CAssObject pFrom)
        {
            SetGroupID(pFrom.GetGroupID());
            SetGroupName(pFrom.GetGroupName());

            // clear old
            m_fileObjects.Clear();

            // A new CAssFileObject is made for each source record, so editing the copy's records
            // leaves the source's records unchanged.
            for (int i = 0; i < pFrom.m_fileObjects.Count; i++)
            {
                CAssFileObject source = (CAssFileObject)pFrom.m_fileObjects[i];
                CAssFileObject pNewFile = new CAssFileObject();
                pNewFile.CopyFrom(source);
                m_fileObjects.Add(pNewFile);
            }
        }
    }

    [ComVisible(false)]
    internal class CAssObjectList : ArrayList
    {
        public CAssObjectList() : base() { }

        public void LoadFromXML(string sXML)
        {
            // Any exception while parsing or reading is caught and ignored. After malformed input,
            // the list keeps whatever groups were added before the failure.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(sXML);
                // GetElementsByTagName finds FileGroup elements at any depth, in document order.
                XmlNodeList nodeList = doc.GetElementsByTagName("FileGroup");
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlNode nodeFileGroup = nodeList[i];
                    // A FileGroup with no child nodes produces no group. A group with children is
                    // added before its fields are read, so unknown children leave its id and name
                    // null.
                    if (nodeFileGroup.HasChildNodes)
                    {
                        CAssObject newItem = new CAssObject();
                        Add(newItem);
                        XmlNodeList fileChildNodes = nodeFileGroup.ChildNodes;
                        for (int j = 0; j < fileChildNodes.Count; j++)
                        {
                            XmlNode nodeChild = fileChildNodes[j];
                            string name = nodeChild.Name;
                            string data = nodeChild.InnerText;
                            // When an element appears more than once, the last GroupID or
                            // GroupName wins.
                            if (name == "GroupID")
                            {
                                newItem.SetGroupID(data);
                                continue;
                            }
                            if (name == "GroupName")
                            {
                                newItem.SetGroupName(data);
                                continue;
                            }
                            if (name == "FileInfo")
                            {
                                CAssFileObject pNewFile = new CAssFileObject();
                                // The record is added before its fields are read, so a FileInfo
                                // missing FileID or FileName still adds a record holding "" for
                                // that field.
                                newItem.m_fileObjects.Add(pNewFile);
                                XmlNode node1 = nodeChild.SelectSingleNode("FileID");
                                if (node1 != null)
                                {
                                    data = node1.InnerText;
                                    pNewFile.m_strFileID = data;
                                }
                                node1 = nodeChild.SelectSingleNode("FileName");
                                if (node1 != null)
                                {
                                    data = node1.InnerText;
                                    pNewFile.m_strFileName = data;
                                }
                                
                            }
                        }
                    }
                }
            }
            catch (Exception ) {            }
        }
    }
} // namespace
