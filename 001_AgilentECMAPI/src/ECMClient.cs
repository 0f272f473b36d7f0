/*
 * Holds the part of the ECM class that shows selection, search and hold dialogs, starts the web
 * client, and wraps the hold, delete-lock, read-only, revision, folder and user calls. Most server
 * calls fetch an interface with GetValidatedECMInterfaceForMethod, pass it m_magic plus the domain
 * and user IDs from m_connection, and turn a false result into an ECMException through
 * SetErrorDefaults and DoThrow. SelectFilesDialog builds two XML strings, options and start
 * location, hands them to OpenDialogXML, and parses the reply into FileInfos. The ix-prefixed
 * members cast interface-typed arguments to concrete types and delegate, and the ixECMConnection
 * setter prepares the interfaces around the connection swap.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Xml;		// for XMLNode, XmlDocument, etc.
using System.Runtime.InteropServices;	// for ComClass
using System.Collections.Generic;
using System.Web;

namespace Agilent.ECMAPI
{
    public partial class ECM : IECM, IECM_api
    {
        #region Functions/Procedures that Show UI
        /// <summary>
        /// Used to show the File Open/SaveAs dialog so that the user can select one or more files.
        /// </summary>
        /// <param name="dialogType"></param>
        /// <param name="folderToSelect"></param>
        /// <param name="fileTypes"></param>
        /// <param name="enableMultiSelect"></param>
        /// <param name="enableSearch"></param>
        /// <param name="enableParentSelect"></param>
        /// <returns></returns>
        public FileInfos SelectFilesDialog(
                                           enumSelectFilesDialogType dialogType,
                                           ECMObjectID folderToSelect,
                                           string fileTypes,
                                           bool enableMultiSelect,
                                           bool enableSearch,
                                           bool enableParentSelect)
        {
            ECMAPILog.LogEntry();
            // RetVal and Reason are out-channels that interface calls fill by ref with an error
            // code and text; retVal is each call's own success flag.
            int RetVal = 0;
            string Reason = "";
            bool retVal = false;

            // We're going to eventually go through an ECMInterfaces call. To do that
            // we need to marshal an XML string that describes the options we want for the
            // File Open/SaveAs dialog. We will build an XML string that looks like:
            //
            // <LCSelectFileInfo>
            //   <Options>
            //     <DocName> --> The previously open file
            //     <FileTypes>
            //       <FileType>
            //       <FileType>
            //       <...>
            //     </FileTypes>
            //     <EnableRevision> - false
            //     <DisableOpenOptions> - true
            //     <EnableFileExtraction> - false
            //     <EnableSearch> - true
            //     <EnableParentSelect> - true
            //     <EnableMultiSelect> - false
            //   </Options>
            //   <LCDFInfo>
            //     <ShowRevisions> - false
            //     <CurrentView> - "Locations" | "Cabinets" | "Drawers" | "Folders" | "Files"
            //     <DisplayDetails> - false
            //     <FileTypeIndex1> - 0
            //     <FileTypeIndex2> - 0
            //     <FileTypeIndex3> - 0
            //     <FileTypeCount1> - 0
            //     <FileTypeCount2> - 0
            //     <FileTypeCount3> - 0
            //     <File>
            //       <ID>
            //       <Name>
            //       <Version> - 0
            //       <LastVersion> - 0
            //       <Location>
            //         <ID>
            //         <Name>
            //       </Location>
            //       <Cabinet>
            //         <ID>
            //         <Name>
            //       </Cabinet>
            //       <Drawer>
            //         <ID>
            //         <Name>
            //       </Drawer>
            //       <Folder>
            //         <ID>
            //         <Name>
            //       </Folder>
            //     </File>
            //   </LCDFInfo>
            // </LCSelectFileInfo>

            // If the user specified a folder to open (rather than "The previously opened folder")
            // in folderToSelect, then go turn that into a location, cabinet, drawer, and folder.

            string CabinetID = "";
            string CabinetName = "";
            string DrawerID = "";
            string DrawerName = "";
            string FolderID = "";
            string FolderName = "";
            // These IDs stay empty unless folderToSelect resolves; their emptiness later decides
            // the dialog's starting view, and they are copied into the
            // Location/Cabinet/Drawer/Folder nodes.
            string LocationID = "";
            string LocationName = "";
            string FileObjectID = "";

            string[] AllNames = null;
            System.Xml.XmlDocument XMLDoc = null;
            System.Xml.XmlNode SelectFileOptions = null;
            System.Xml.XmlNode ResultXMLRootNode = null;
            System.Xml.XmlNode FileTypesNode = null;
            string[] FileTypesArr = null;
            bool DisableOpenOptions = true;
            bool EnableFileExtraction = false;
            bool EnableRevisions = false;
            System.Xml.XmlNode FileNode = null;
            System.Xml.XmlNode LocationNode = null;
            System.Xml.XmlNode CabinetNode = null;
            System.Xml.XmlNode DrawerNode = null;
            System.Xml.XmlNode FolderNode = null;
            // Default only; replaced below by the view derived from the deepest resolved ID.
            string CurrentView = "Locations";
            bool DisplayDetails = false;
            // Operation code sent to OpenDialogXML, set by the switch on dialogType: 1 for open, 2
            // for save.
            int intFileOpType = 0;
            string NodePath = "";
            string retxml = "";
            System.Xml.XmlDocument DocPayload = null;
            System.Xml.XmlNodeList Files = null;
            System.Xml.XmlNode FileName = null;
            System.Xml.XmlNode FileID = null;
            FileInfos infos = null;
            IECMInterface ifc = null;
            string x = null;
            string y = null;
            string LocalDetailsXML = null;
            string LocalOptionsXML = null;

            // A null folderToSelect skips path resolution, so every name and ID stays empty and
            // the dialog starts at the "Locations" view.
            if (folderToSelect != null)
            {
                NodePath = GetFullPathFromID(folderToSelect);
                // The leading backslash is dropped so Split does not yield an empty first segment:
                // "\Loc\Cab\Drw\Fld" becomes "Loc\Cab\Drw\Fld" and splits into four names; without
                // this, every name would shift one slot down.
                if (NodePath.StartsWith("\\"))
                {
                    NodePath = NodePath.Remove(0, 1);
                }
                AllNames = (NodePath).Split(new char[] {'\\'});
                // String.Split always returns at least one element (an empty path gives one empty
                // string), so this branch is always entered once a folder was given.
                if (AllNames.Length > 0)
                {
                    // Segments map by position: 0 location, 1 cabinet, 2 drawer, 3 folder. Any
                    // deeper segments get no name here, though the whole path is still sent to
                    // GetObjectIDFromPath below.
                    LocationName = AllNames[0];
                    if (AllNames.Length > 1)
                    {
                        CabinetName = AllNames[1];
                        if (AllNames.Length > 2)
                        {
                            DrawerName = AllNames[2];
                            if (AllNames.Length > 3)
                            {
                                FolderName = AllNames[3];
                            }
                        }
                    }
                    ifc = GetValidatedECMInterfaceForMethod("GetObjectIDFromPath");
                    // The server resolves the stripped path into up to five IDs by ref;
                    // FileObjectID is filled but not used afterwards in this method.
                    retVal = ifc.GetObjectIDFromPath(m_magic, m_connection.DomainID, m_connection.UserID, NodePath, ref LocationID, ref CabinetID, ref DrawerID, ref FolderID, ref FileObjectID, ref RetVal, ref Reason);
                    if (retVal == false)
                    {
                        ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                        ECMException.DoThrow(new ECMException(RetVal, Reason));
                    }
                    // Released here; ifc is fetched again for OpenDialogXML.
                    ifc = null;
                }
            }

            // Turn the various root level options into the XML that the
            // API wants for the UI portion of the Select File Dialog
            x = "0";
            // x and y are the "0"/"1" strings written for every boolean flag in both documents; x
            // is later reused as scratch text for reply names and IDs.
            y = "1";
            // The options and the location details are built as two separate documents and sent as
            // two separate strings, not as one combined root.
            XMLDoc = new XmlDocument();
            SelectFileOptions = XMLDoc.CreateNode(System.Xml.XmlNodeType.Element, "Options", ""); // Mostly user specified options
            XMLDoc.AppendChild(SelectFileOptions);
            CMiscUtil.AddChildElement(XMLDoc, SelectFileOptions, "DocName", "");
            FileTypesNode = XMLDoc.CreateNode(System.Xml.XmlNodeType.Element, "FileTypes", "");
            SelectFileOptions.AppendChild(FileTypesNode);
            // An empty filter string becomes a single all-files entry, so the FileTypes node
            // always has at least one child.
            if (fileTypes.Length == 0)
            {
                fileTypes = "All Files (*.*)";
            }
            // Each ';'-separated piece becomes one FileType in order: "Text (*.txt);All Files
            // (*.*)" yields two elements; a trailing ';' yields an extra empty FileType.
            FileTypesArr = fileTypes.Split(new char[] {';'});
            foreach (string fileType in FileTypesArr)
            {
                CMiscUtil.AddChildElement(XMLDoc, FileTypesNode, "FileType", fileType);
            }
            // EnableRevisions, DisableOpenOptions and EnableFileExtraction are fixed locals, so
            // these three always go out as "0", "1", "0"; only the last three flags follow the
            // caller's arguments.
            CMiscUtil.AddChildElement(XMLDoc, SelectFileOptions, "EnableRevision", EnableRevisions ? y : x);
            CMiscUtil.AddChildElement(XMLDoc, SelectFileOptions, "DisableOpenOptions", DisableOpenOptions ? y : x);
            CMiscUtil.AddChildElement(XMLDoc, SelectFileOptions, "EnableFileExtraction", EnableFileExtraction ? y : x);
            CMiscUtil.AddChildElement(XMLDoc, SelectFileOptions, "EnableSearch", enableSearch ? y : x);
            CMiscUtil.AddChildElement(XMLDoc, SelectFileOptions, "EnableParentSelect", enableParentSelect ? y : x);
            CMiscUtil.AddChildElement(XMLDoc, SelectFileOptions, "EnableMultiSelect", enableMultiSelect ? y : x);
            // No XML declaration was added, so InnerXml is just the serialized Options element.
            LocalOptionsXML = XMLDoc.InnerXml;

            // Turn the various user selectable options into the XML that the
            // API wants for the UI portion of the Select File Dialog
            string startView = "Locations";
            // Picks the view one level below the deepest resolved ID: a folder ID gives "Files", a
            // drawer "Folders", a cabinet "Drawers", a location "Cabinets", none "Locations".
            // Example: a path that resolves to a location and cabinet only opens on "Drawers".
            if (FolderID.Length > 0)
            {
                startView = "Files";
            }
            else if (DrawerID.Length > 0)
            {
                startView = "Folders";
            }
            else if (CabinetID.Length > 0)
            {
                startView = "Drawers";
            }
            else if (LocationID.Length > 0)
            {
                startView = "Cabinets";
            }
            CurrentView = startView;
            DisplayDetails = false;
            // A fresh document for LCDFInfo; reusing the variable is harmless because the options
            // have already been captured as a string.
            XMLDoc = new XmlDocument();
            ResultXMLRootNode = XMLDoc.CreateNode(System.Xml.XmlNodeType.Element, "LCDFInfo", "");
            XMLDoc.AppendChild(ResultXMLRootNode);
            CMiscUtil.AddChildElement(XMLDoc, ResultXMLRootNode, "ShowRevisions", EnableRevisions ? y : x);
            CMiscUtil.AddChildElement(XMLDoc, ResultXMLRootNode, "CurrentView", CurrentView);
            CMiscUtil.AddChildElement(XMLDoc, ResultXMLRootNode, "DisplayDetails", DisplayDetails ? y : x);
            // The three file-type indexes and counts are always sent as "0".
            CMiscUtil.AddChildElement(XMLDoc, ResultXMLRootNode, "FileTypeIndex1", x);
            CMiscUtil.AddChildElement(XMLDoc, ResultXMLRootNode, "FileTypeIndex2", x);
            CMiscUtil.AddChildElement(XMLDoc, ResultXMLRootNode, "FileTypeIndex3", x);
            CMiscUtil.AddChildElement(XMLDoc, ResultXMLRootNode, "FileTypeCount1", x);
            CMiscUtil.AddChildElement(XMLDoc, ResultXMLRootNode, "FileTypeCount2", x);
            CMiscUtil.AddChildElement(XMLDoc, ResultXMLRootNode, "FileTypeCount3", x);
            // The File element itself carries an empty ID and name with version numbers "0"; only
            // its hierarchy children carry the resolved IDs and names.
            FileNode = XMLDoc.CreateNode(System.Xml.XmlNodeType.Element, "File", "");
            ResultXMLRootNode.AppendChild(FileNode);
            CMiscUtil.AddChildElement(XMLDoc, FileNode, "ID", "");
            CMiscUtil.AddChildElement(XMLDoc, FileNode, "Name", "");
            CMiscUtil.AddChildElement(XMLDoc, FileNode, "Version", "0");
            CMiscUtil.AddChildElement(XMLDoc, FileNode, "LastVersion", "0");
            LocationNode = XMLDoc.CreateNode(System.Xml.XmlNodeType.Element, "Location", "");
            FileNode.AppendChild(LocationNode);
            CMiscUtil.AddChildElement(XMLDoc, LocationNode, "ID", LocationID);
            CMiscUtil.AddChildElement(XMLDoc, LocationNode, "Name", LocationName);
            CabinetNode = XMLDoc.CreateNode(System.Xml.XmlNodeType.Element, "Cabinet", "");
            FileNode.AppendChild(CabinetNode);
            CMiscUtil.AddChildElement(XMLDoc, CabinetNode, "ID", CabinetID);
            CMiscUtil.AddChildElement(XMLDoc, CabinetNode, "Name", CabinetName);
            DrawerNode = XMLDoc.CreateNode(System.Xml.XmlNodeType.Element, "Drawer", "");
            FileNode.AppendChild(DrawerNode);
            CMiscUtil.AddChildElement(XMLDoc, DrawerNode, "ID", DrawerID);
            CMiscUtil.AddChildElement(XMLDoc, DrawerNode, "Name", DrawerName);
            FolderNode = XMLDoc.CreateNode(System.Xml.XmlNodeType.Element, "Folder", "");
            FileNode.AppendChild(FolderNode);
            CMiscUtil.AddChildElement(XMLDoc, FolderNode, "ID", FolderID);
            CMiscUtil.AddChildElement(XMLDoc, FolderNode, "Name", FolderName);
            LocalDetailsXML = XMLDoc.InnerXml;

            // Save maps to 2; Open and any other enum value fall through to 1.
            switch (dialogType)
            {
                case Agilent.ECMAPI.enumSelectFilesDialogType.Save:
                    intFileOpType = 2;
                    break;
                case Agilent.ECMAPI.enumSelectFilesDialogType.Open:
                default:
                    intFileOpType = 1;
                    break;
            }

            // Now call the UI.
            retxml = "";

            // It's nothing but files. These files aren't even locked yet,
            // but we are showing you a list of what the user selected.
            infos = new FileInfos(this);
            ifc = GetValidatedECMInterfaceForMethod("OpenDialogXML");
            // Unlike the other interface calls here, OpenDialogXML also receives the server name;
            // the user's selection comes back by ref in retxml.
            retVal = ifc.OpenDialogXML(m_magic, m_connection.ServerName, m_connection.DomainID, m_connection.UserID, intFileOpType, LocalOptionsXML, LocalDetailsXML, ref retxml, ref RetVal, ref Reason);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            else if (retxml.Length > 0)
            {
                // Only a non-empty reply is parsed; an empty reply leaves infos empty.
                DocPayload = new XmlDocument();
                // With no resolver, LoadXml does not fetch external resources such as DTDs
                // referenced by the reply.
                DocPayload.XmlResolver = null;
                DocPayload.LoadXml(retxml);
                // Selects File elements directly under the root LCDFInfo, the same shape as the
                // details XML that was sent.
                Files = DocPayload.SelectNodes("LCDFInfo/File");
                if (Files != null)
                {
                    foreach (XmlNode File in Files)
                    {
                        FileName = File.SelectSingleNode("Name");
                        // A File element with no Name, or an empty one, is skipped entirely even
                        // if it has an ID.
                        if (FileName != null)
                        {
                            x = FileName.InnerText;
                            if (x.Length > 0)
                            {
                                FileInfo myFile = new FileInfo(this);
                                // The name is set through CustomSet_OriginalName with m_magic.
                                myFile.CustomSet_OriginalName(m_magic, x);

                                // The ID is optional: when it is missing or empty the FileInfo is
                                // still added, just without an ID.
                                FileID = File.SelectSingleNode("ID");
                                if (FileID != null)
                                {
                                    x = FileID.InnerText;
                                    if (x.Length > 0)
                                    {
                                        ECMObjectID fileID = new ECMObjectID(x);
                                        myFile.ID = fileID;
                                    }
                                }

                                // Entries are added in the order they appear in the reply.
                                infos.Add(myFile);
                            }
                        }
                    }
                }
            }

            ECMAPILog.LogExit();
            return infos;
        }
        #endregion

        #region Functions/Procedures Tied to COM Interface
        /// <summary>
        /// Method to show the LCLitigationHold IL Management UI in apply mode.
        /// </summary>
        /// <param name="fileIDs"></param>
        public void ShowApplyHoldDialog(ECMObjectID[] fileIDs)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";
            string[] fileIDStrings = null;

            // A null or empty array leaves fileIDStrings null, and null is what the wrapper
            // receives.
            if ((fileIDs != null) && (fileIDs.Length > 0))
            {
                fileIDStrings = new string[fileIDs.Length];
                for (int i = 0; i < fileIDs.Length; i++)
                {
                    // Each ID is passed to the wrapper as its StringValue text.
                    fileIDStrings[i] = fileIDs[i].StringValue;
                }
            }

            // A new wrapper is made per call; if it reports not valid, the exception comes before
            // any UI is shown.
            LitigationHoldWrapper LH = new LitigationHoldWrapper();
            if (LH.IsValid() == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            // The hold UI gets the connection's domain, user and server name, but not m_magic.
            LH.ShowApplyHold(m_connection.DomainID, m_connection.UserID, m_connection.ServerName, fileIDStrings);

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to show the LCLitigationHold IL Management UI in remove mode.
        /// </summary>
        /// <param name="fileIDs"></param>
        public void ShowRemoveHoldDialog(ECMObjectID[] fileIDs)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";
            string[] fileIDStrings = null;
            // Same conversion as the apply overload: null or empty becomes a null list.
            if ((fileIDs != null) && (fileIDs.Length > 0))
            {
                fileIDStrings = new string[fileIDs.Length];
                for (int i = 0; i < fileIDs.Length; i++)
                {
                    fileIDStrings[i] = fileIDs[i].StringValue;
                }
            }

            LitigationHoldWrapper LH = new LitigationHoldWrapper();
            if (LH.IsValid() == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            // Same call shape as ShowApplyHold, in remove mode.
            LH.ShowRemoveHold(m_connection.DomainID, m_connection.UserID, m_connection.ServerName, fileIDStrings);

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to show the LCLitigationHold IL Management UI in apply mode.
        /// </summary>
        /// <param name="fileID"></param>
        public void ShowApplyHoldDialog(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";
            // The single ID is wrapped in a one-element array so the same wrapper call as the
            // array overload can be used.
            string[] fileIDs = new string[1];

            fileIDs[0] = fileID.StringValue;

            LitigationHoldWrapper LH = new LitigationHoldWrapper();
            if (LH.IsValid() == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            // Unlike the array overload, this always passes a one-element array, never null.
            LH.ShowApplyHold(m_connection.DomainID, m_connection.UserID, m_connection.ServerName, fileIDs);

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to show the LCLitigationHold IL Management UI in remove mode.
        /// </summary>
        /// <param name="fileID"></param>
        public void ShowRemoveHoldDialog(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";
            string[] fileIDs = new string[1];

            // Wrapped into a one-element array, mirroring the single-ID apply overload.
            fileIDs[0] = fileID.StringValue;

            LitigationHoldWrapper LH = new LitigationHoldWrapper();
            if (LH.IsValid() == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            LH.ShowRemoveHold(m_connection.DomainID, m_connection.UserID, m_connection.ServerName, fileIDs);

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method returns the currenty IL Management status.
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public bool IsFileUnderHold(ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            // The interface is fetched before the ID check, so an unavailable interface is
            // reported ahead of an empty ID.
            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("IsFileUnderHold");
            // An empty ID string is rejected locally without a server call.
            if (fileID.StringValue.Length == 0)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            // Starts false and is overwritten by ref; it is returned only after the call succeeds.
            bool returnValue = false;
            bool retVal = ifcLib.IsFileUnderHold(m_magic, m_connection.DomainID, m_connection.UserID, fileID,
                                               ref returnValue, ref RetVal, ref Reason);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
            return returnValue;
        }

        /// <summary>
        /// Adds a new hold event to IL Management.
        /// </summary>
        /// <param name="litigationHold"></param>
        public void AddLitigationHold(LitigationHold litigationHold)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("AddLitigationHold");
            // No local check is made on litigationHold; it is passed to the interface as given.
            bool retVal = ifcLib.AddLitigationHold(m_magic, m_connection.DomainID, m_connection.UserID, litigationHold,
                                                 ref RetVal, ref Reason);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Deletes an existing hold event.
        /// </summary>
        /// <param name="litigationHold"></param>
        public void DeleteLitigationHold(LitigationHold litigationHold)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("DeleteLitigationHold");
            // As with the add, the hold object goes to the server unchecked.
            bool retVal = ifcLib.DeleteLitigationHold(m_magic, m_connection.DomainID, m_connection.UserID,
                                                    litigationHold, ref RetVal, ref Reason);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Applies an existing hold event to some file.
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="litigationHold"></param>
        public void ApplyLitigationHold(ECMObjectID fileID, LitigationHold litigationHold)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("ApplyLitigationHold");
            // Only the file ID is validated locally; the hold object is passed unchecked.
            if (fileID.StringValue.Length == 0)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            bool retVal = ifcLib.ApplyLitigationHold(m_magic, m_connection.DomainID, m_connection.UserID, fileID,
                                                   litigationHold, ref RetVal, ref Reason);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Removes an existing hold event from a file.
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="litigationHold"></param>
        public void RemoveLitigationHold(ECMObjectID fileID, LitigationHold litigationHold)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("RemoveLitigationHold");
            // Empty file IDs are rejected before the server call, as in the apply method.
            if (fileID.StringValue.Length == 0)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            bool retVal = ifcLib.RemoveLitigationHold(m_magic, m_connection.DomainID, m_connection.UserID, fileID,
                                                    litigationHold, ref RetVal, ref Reason);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Starts the Enterprise Content Manager client program.
        /// </summary>
        /// <param name="folderToSelect">If specified, the client will go into Search mode and
        /// search all descendents of the specified folder.</param>
        public void StartECMClient(ECMObjectID folderToSelect)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            try
            {
                // figure out where to browse to
                string path = "";
                // A null or empty folder ID leaves path empty, so the stored configuration is left
                // untouched and only the login URL is opened.
                if (folderToSelect != null && folderToSelect.StringValue.Length > 0)
                {
                    path = GetFullPathFromID(folderToSelect);
                    if (path.Length > 0)
                    {
                        // The leading backslash is dropped and separators become forward slashes:
                        // "\Loc\Cab\Fld" becomes "Loc/Cab/Fld".
                        if (path.StartsWith("\\"))
                            path = path.Remove(0, 1);
                        path = path.Replace('\\', '/');
                    }
                }

                // Set the user's KESEXP_DISPLAYPREFS configuration with the new startup location
                if (path.Length > 0)
                {
                    string DPstr = "";
                    // The user's existing preferences are read first; a null configuration or
                    // empty value falls back to a skeleton DP document with empty C, T and P
                    // children.
                    UserConfiguration uc = GetUserConfiguration(m_connection.UserID, "KESEXP_DISPLAYPREFS");
                    if (uc != null)
                    {
                        string val = uc.Value;
                        if (val.Length > 0)
                        {
                            DPstr = val;
                        }
                    }
                    if (DPstr.Length == 0)
                    {
                        DPstr = "<DP><C></C><T></T><P></P></DP>";
                    }

                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    // A stored value that is not well-formed XML throws here and ends up in the
                    // catch below.
                    xmlDoc.LoadXml(DPstr);

                    XmlNode DPnode = xmlDoc.SelectSingleNode("DP");
                    if (DPnode == null)
                    {
                        DPnode = xmlDoc.CreateNode(XmlNodeType.Element, "DP", "");
                    }
                    // C, T and P are each looked up and created when absent, so the assignments
                    // below always have a node to write into.
                    XmlNode Cnode = DPnode.SelectSingleNode("C");
                    if (Cnode == null)
                    {
                        CMiscUtil.AddChildElement(xmlDoc, DPnode, "C", "");
                        Cnode = DPnode.SelectSingleNode("C");
                    }
                    XmlNode Tnode = DPnode.SelectSingleNode("T");
                    if (Tnode == null)
                    {
                        CMiscUtil.AddChildElement(xmlDoc, DPnode, "T", "");
                        Tnode = DPnode.SelectSingleNode("T");
                    }
                    XmlNode Pnode = DPnode.SelectSingleNode("P");
                    if (Pnode == null)
                    {
                        CMiscUtil.AddChildElement(xmlDoc, DPnode, "P", "");
                        Pnode = DPnode.SelectSingleNode("P");
                    }

                    // These are those magic GUIDs that the client program uses
                    Cnode.InnerText = "{52C2FE24-35E6-41d8-B85C-5CADD198A94A}";
                    // C and T are overwritten with fixed values on every call, replacing whatever
                    // the stored preferences held.
                    Tnode.InnerText = "{A1D5AA6E-A955-43ff-AC91-FDB470C62934}";

                    // Here's the actual browse location
                    Pnode.InnerText = path;

                    // We have to use XML that has escaped but unencoded HTML in it since
                    // it's going to reside in the DB.
                    string xml = xmlDoc.InnerXml;
                    // The whole document goes back under the same key, replacing the old value;
                    // any other children the stored DP had are kept because the document was
                    // loaded from it.
                    AddUserConfiguration(m_connection.UserID, "KESEXP_DISPLAYPREFS", xml);
                }

                // Normal login is OK, since the startup folder is set
                // in the MRU configuration on the server.
                string ecmURL = "";
                string encodedLoginID = m_connection.LoginID;
                // URL encoding keeps reserved characters from breaking the query string: "a b&c"
                // becomes "a+b%26c".
                encodedLoginID = System.Web.HttpUtility.UrlEncode(encodedLoginID);
                ecmURL = m_connection.ServerURL + "/ecm/Login.asp?ID=" + encodedLoginID;

                // The URL string is handed to Process.Start, which opens it through the shell's
                // registered handler.
                System.Diagnostics.Process.Start(ecmURL);
            }
            catch
            {
                // The bare catch turns any failure in this method, whether configuration read or
                // write, XML parsing or launching, into an ECMException built from the defaulted
                // code and reason.
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Sets a delete lock on one file: an empty file ID is rejected locally, then the caller's
        /// magic is sent alongside m_magic and the connection's domain and user; a false result
        /// from the interface becomes an ECMException.
        /// </summary>
        public void SetFileDeleteLock(string magic, ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("SetFileDeleteLock");
            if (fileID.StringValue.Length == 0)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            // Both m_magic and the caller-supplied magic are sent, in that order.
            bool retVal = ifcLib.SetFileDeleteLock(m_magic, magic, m_connection.DomainID, m_connection.UserID, fileID, ref RetVal, ref Reason);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Counterpart of SetFileDeleteLock with the same empty-ID check, the same pair of magic
        /// values and the same error handling.
        /// </summary>
        public void RemoveFileDeleteLock(string magic, ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("RemoveFileDeleteLock");
            if (fileID.StringValue.Length == 0)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            bool retVal = ifcLib.RemoveFileDeleteLock(m_magic, magic, m_connection.DomainID, m_connection.UserID, fileID, ref RetVal, ref Reason);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Queries the delete-lock state: rejects an empty ID, then returns the flag the interface
        /// writes by ref, and only after a successful call.
        /// </summary>
        public bool IsFileDeleteLocked(string magic, ECMObjectID fileID)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("IsFileDeleteLocked");
            if (fileID.StringValue.Length == 0)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }
            bool returnValue = false;
            bool retVal = ifcLib.IsFileDeleteLocked(m_magic, magic, m_connection.DomainID, m_connection.UserID, fileID, ref returnValue, ref RetVal, ref Reason);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
            return returnValue;
        }

        // Define the Search XML (Search Parameters aka SearchNames)
        public void SearchDialog(ECMObjectID folderID, SearchXML searchXML, ref bool cancelled)
        {
            ECMAPILog.LogEntry();

            // Reset first so a value left over from the caller's previous use never survives this
            // call.
            cancelled = false;
            string serverName = m_connection.ServerName;
            string domainID = m_connection.DomainID;
            string userID = m_connection.UserID;
            string folderIDStr = "";
            // A null folder is sent as an empty ID string.
            if (folderID != null)
            {
                folderIDStr = folderID.StringValue;
            }
            // Both strings are passed by ref to the dialog and overwritten with what it returns.
            string original = searchXML.OriginalXML; // Use user's prior searches as defaults.
            string defaults = searchXML.DefaultsXML; // Use system XML to specify default values for some names.
            bool retVal;
            int ecmErrorNum = 0;
            string ecmErrorStr = "";

            // A new wrapper per call; the options tab is hidden before the dialog is shown, and if
            // hiding fails the dialog never opens.
            CLSearchWrapper CL = new CLSearchWrapper();

            // Make OPTIONS tab go away
            retVal = CL.SetOptionsTabHidden(ref ecmErrorNum, ref ecmErrorStr);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref ecmErrorNum, ref ecmErrorStr);
                ECMException.DoThrow(new ECMException(ecmErrorNum, ecmErrorStr));
            }

            // Display SEARCH dialog
            retVal = CL.ShowSearchDialog(serverName, domainID, userID, folderIDStr, ref original, ref defaults, ref ecmErrorNum, ref ecmErrorStr);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref ecmErrorNum, ref ecmErrorStr);
                ECMException.DoThrow(new ECMException(ecmErrorNum, ecmErrorStr));
            }
            // An empty criteria string after the dialog is treated as a cancel, and searchXML is
            // left unchanged.
            if (original.Length == 0)
            {
                cancelled = true;
            }
            else
            {
                if (original.Length > 0)
                {
                    // searchNamesXML - All the selections and define criteria values
                    searchXML.Parse(original);
                }
                // Defaults are replaced only when the dialog returned some, so an empty result
                // keeps the previous DefaultsXML.
                if (defaults.Length > 0)
                {
                    // defaultsXML - defines what should be defaults for the names when presenting the search dialog.
                    searchXML.DefaultsXML = defaults;
                }
            }

            ECMAPILog.LogExit();
        }

        public FolderInfos GetFoldersByName(int level, string name, bool like)
        {
            ECMAPILog.LogEntry();
            // The collection is created here and filled by the interface call, which receives it
            // as an argument.
            FolderInfos infos = new FolderInfos(this);
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("GetFoldersByName");
            // level, name and the like flag are passed through unchanged; their meaning is decided
            // on the server side.
            bool returnValue = ifcLib.GetFoldersByName(m_magic, m_connection.DomainID, m_connection.UserID, level, name, like, infos, ref RetVal, ref Reason);
            if (returnValue == false)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
            return infos;
        }

        public IUserInfos ixGetAllUsersInGroup(string groupID, string domainName)
        {
            // Interface-typed entry point that returns the concrete UserInfos as IUserInfos.
            return GetAllUsersInGroup(groupID, domainName);
        }

        public UserInfos GetAllUsersInGroup(string groupID, string domainName)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";
            // The domain name may be upper-cased in place by CMiscUtil before it is sent.
            CMiscUtil.UpperCaseDomainNameAsNeeded(ref domainName);

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("GetAllUsersInGroup");
            UserInfos allUsers = new UserInfos();
            bool retVal = ifcLib.GetAllUsersInGroup(m_magic, m_connection.DomainID, m_connection.UserID, groupID, domainName, allUsers, ref RetVal, ref Reason);
            // Stricter than most calls here: a nonzero RetVal counts as failure even when the call
            // returned true.
            if (retVal == false || RetVal != 0)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
            return allUsers;
        }

        public void ixValidateUDKValue(ISystemUDK oSystemUDK, IUserDefinedKey oUDK)
        {
            // The casts throw InvalidCastException if the arguments are other implementations of
            // the interfaces.
            ValidateUDKValue((SystemUDK)oSystemUDK, (UserDefinedKey)oUDK);
        }

        public void ValidateUDKValue(SystemUDK oSystemUDK, UserDefinedKey oUDK)
        {
            // A single key and value are wrapped into one-element collections so the batch
            // validator internalValidateKeyValues handles them the same way as many.
            SystemUDKs keys = new SystemUDKs(this);
            keys.Add(oSystemUDK);
            UserDefinedKeys values = new UserDefinedKeys(this);
            values.Add(oUDK);
            internalValidateKeyValues(keys, values);
        }

        public void ixSetFileReadOnly(IECMObjectID oFileID, bool bIsReadOnly)
		{
			// Casts to the concrete ID type and delegates; any other IECMObjectID implementation
			// makes the cast throw.
			SetFileReadOnly((ECMObjectID) oFileID, bIsReadOnly);
		}

        /// <summary>
        /// This tells the system that clients are allowed to have readonly
        /// access to this file.  In effect this opens a read lock on the file.
        /// </summary>
        /// <param name="oFileID">The object ID of the file.</param>
        public void SetFileReadOnly(ECMObjectID oFileID, bool bIsReadOnly)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("SetFileReadOnly");
            // The flag is passed through, so false also goes to the server rather than being
            // skipped.
            bool retVal = ifcLib.SetFileReadOnly(m_magic, m_connection.DomainID, m_connection.UserID, oFileID, bIsReadOnly, ref RetVal, ref Reason);
            // Either a false result or a nonzero RetVal raises the exception.
            if (retVal == false || RetVal != 0)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
        }

        public void ixAllowFileRevisions(IECMObjectID oFileID, bool bCanHavRevisions)
		{
			// Casts to the concrete ID type and delegates; the parameter name differs from the
			// target's but the value is forwarded unchanged.
			AllowFileRevisions((ECMObjectID) oFileID, bCanHavRevisions);
		}

        /// <summary>
        /// Tells the ECM server that a specified file can have revisions.
        /// </summary>
        public void AllowFileRevisions(ECMObjectID oFileID, bool bCanHaveRevisions)
        {
            ECMAPILog.LogEntry();
            int RetVal = 0;
            string Reason = "";

            IECMInterface ifcLib = GetValidatedECMInterfaceForMethod("AllowFileRevisions");
            // The flag is passed through as given, with the same two-condition failure check as
            // SetFileReadOnly.
            bool retVal = ifcLib.AllowFileRevisions(m_magic, m_connection.DomainID, m_connection.UserID, oFileID, bCanHaveRevisions, ref RetVal, ref Reason);
            if (retVal == false || RetVal != 0)
            {
                ECMException.SetErrorDefaults(ref RetVal, ref Reason);
                ECMException.DoThrow(new ECMException(RetVal, Reason));
            }

            ECMAPILog.LogExit();
        }

        public IFileInfos ixAddFilesDialogNoPicker(String[] localFilePaths, IECMObjectID targetFolderID)
        {
            return AddFilesDialogNoPicker(localFilePaths, (ECMObjectID)targetFolderID);
        }

        public FileInfos AddFilesDialogNoPicker(String[] localFilePaths, ECMObjectID targetFolderID)
        {
            ECMAPILog.LogEntry();
            // The target folder is sent as its string form, not as the ID object.
            string folderID = targetFolderID.StringValue;
            FileInfos finfo = new FileInfos(this);
            // This call goes through the utility wrapper from GetECMUtility instead of an
            // interface from GetValidatedECMInterfaceForMethod.
            ECMUtilityWrapper manager = GetECMUtility();
            int ecmErrorNum = 0;
            string ecmErrorString = "";
            // finfo is passed by ref, so the wrapper may fill it or replace it outright.
            bool retVal = manager.AddFilesDialogNoPicker(m_connection.DomainID, m_connection.UserID,
                                                         localFilePaths, folderID, ref finfo, ref ecmErrorNum, ref ecmErrorString);
            if (retVal == false)
            {
                ECMException.SetErrorDefaults(ref ecmErrorNum, ref ecmErrorString);
                ECMException.DoThrow(new ECMException(ecmErrorNum, ecmErrorString));
            }
            // An empty result becomes null, so callers must test for null rather than for Count
            // zero.
            if (finfo.Count == 0)
            {
                finfo = null;
            }
            ECMAPILog.LogExit();
            return finfo;
        }
        #endregion

        #region IECM_api methods
        public IECMConnection ixECMConnection
        {
            // Returns the concrete connection through the interface type.
            get { return this.ECMConnection; }
            set
            {
                // The cast throws for a non-ECMConnection value; null is accepted, and then the
                // pre-URL preparation still runs but the back reference and post-URL preparation
                // are skipped.
                m_connection = (ECMConnection)value;
                PrepECMInterfacesPreURL(); // url needed before this one
                if (m_connection != null)
                {
                    // Gives the connection a back reference to this instance before the post-URL
                    // preparation runs.
                    m_connection.ECMInstance = this;
                    PrepIECMInterfacesPostURL(); // url already set by now
                }
            }
        }

        public IFolderInfos ixGetFolderInfos()
        {
            // Like the wrappers below, these forward directly to the concrete methods with
            // interface-typed results.
            return GetFolderInfos();
        }

        public IFolderInfos ixGetFolderInfos(bool dontLoadFromECM)
        {
            return GetFolderInfos(dontLoadFromECM);
        }

        public IFolderInfo ixAddFolder(IECMObjectID parentID, string name)
        {
            // Casts the parent ID to the concrete type before delegating; any other IECMObjectID
            // implementation throws.
            return AddFolder((ECMObjectID)parentID, name);
        }

        public void ixDeleteFolder(IECMObjectID id, string reason, enumDeleteFolderMode mode)
        {
            DeleteFolder((ECMObjectID)id, reason, mode);
        }

        public void ixRenameFolder(IECMObjectID id, string newName)
        {
            RenameFolder((ECMObjectID)id, newName);
        }

        public void ixDeleteFile(IECMObjectID id, string reason)
        {
            DeleteFile((ECMObjectID)id, reason);
        }

        public void ixDeleteFiles(IECMObjectID[] fileIDs, string reason)
        {
            // An array cast succeeds only when the array instance really is ECMObjectID[] (or more
            // derived); an IECMObjectID[] holding ECMObjectID elements still throws
            // InvalidCastException. The same holds for the other array wrappers below.
            DeleteFiles((ECMObjectID[])fileIDs, reason);
        }

        public string ixGetDomainName(string serverURL, IECMObjectID id)
        {
            // The server URL is forwarded unchanged next to the cast ID.
            return GetDomainName(serverURL, (ECMObjectID)id);
        }

        public IFileInfos ixAddFiles(string[] localFilePaths, IECMObjectID targetFolderID)
        {
            // The local paths are forwarded as-is; only the folder ID is cast.
            return AddFiles(localFilePaths, (ECMObjectID)targetFolderID);
        }

        public IFileInfos ixAddFilesDialog(IECMObjectID targetFolderID)
        {
            return AddFilesDialog((ECMObjectID)targetFolderID);
        }

        public void ixRetrieveAllFilesFromFolder(IECMObjectID folderID, string targetFolder,
                                                 bool recreateDirectoryStructure, bool overwriteWithoutPrompt)
        {
            // All four options are forwarded unchanged.
            RetrieveAllFilesFromFolder((ECMObjectID)folderID, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt);
        }

        public void ixRetrieveAllFilesFromFolderDialog(IECMObjectID folderID, string targetFolder)
        {
            RetrieveAllFilesFromFolderDialog((ECMObjectID)folderID, targetFolder);
        }

        public void ixRetrieveFile(IECMObjectID fileID, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt)
        {
            RetrieveFile((ECMObjectID)fileID, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt);
        }

        public void ixRetrieveFiles(IECMObjectID[] fileIDs, string targetFolder, bool recreateDirectoryStructure, bool overwriteWithoutPrompt)
        {
            RetrieveFiles((ECMObjectID[])fileIDs, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt);
        }

        public void ixRetrieveFileDialog(IECMObjectID fileID, ref string targetFolder)
        {
            // targetFolder is passed on by ref, so whatever folder the dialog sets flows back to
            // the COM caller.
            RetrieveFileDialog((ECMObjectID)fileID, ref targetFolder);
        }

        public void ixRetrieveFilesDialog(IECMObjectID[] fileIDs, ref string targetFolder)
        {
            // Same by-ref pass-through of targetFolder as the single-file dialog wrapper.
            RetrieveFilesDialog((ECMObjectID[])fileIDs, ref targetFolder);
        }

        public void ixCheckoutFile(IECMObjectID fileID, string targetFolder, bool recreateDirectoryStructure,
                                   bool overwriteWithoutPrompt, bool dontGetLocalCopy)
        {
            // dontGetLocalCopy and the other options are forwarded unchanged to CheckoutFile.
            CheckoutFile((ECMObjectID)fileID, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt, dontGetLocalCopy);
        }

        public void ixCheckoutFiles(IECMObjectID[] fileIDs, string targetFolder, bool recreateDirectoryStructure,
                                    bool overwriteWithoutPrompt, bool dontGetLocalCopy)
        {
            CheckoutFiles((ECMObjectID[])fileIDs, targetFolder, recreateDirectoryStructure, overwriteWithoutPrompt, dontGetLocalCopy);
        }

        public void ixCheckoutFileDialog(IECMObjectID fileID, string targetFolder)
        {
            CheckoutFileDialog((ECMObjectID)fileID, targetFolder);
        }

        public void ixCheckoutFilesDialog(IECMObjectID[] fileIDs, string targetFolder)
        {
            CheckoutFilesDialog((ECMObjectID[])fileIDs, targetFolder);
        }

        public enumUndoCheckoutStatus ixUndoCheckoutFile(IECMObjectID fileID)
        {
            // Returns the concrete method's status value directly.
            return UndoCheckoutFile((ECMObjectID)fileID);
        }

        public enumUndoCheckoutStatus[] ixUndoCheckoutFiles(IECMObjectID[] fileIDs)
        {
            // Returns one status per ID as produced by UndoCheckoutFiles; the input array is
            // subject to the array cast rule above.
            return UndoCheckoutFiles((ECMObjectID[])fileIDs);
        }

        public void ixCheckinFile(IECMObjectID fileID, string reason, bool deleteFileAfterUpload, string localFolder)
        {
            // reason, deleteFileAfterUpload and localFolder are forwarded as given.
            CheckinFile((ECMObjectID)fileID, reason, deleteFileAfterUpload, localFolder);
        }

        public void ixCheckinFiles(IECMObjectID[] fileIDs, string reason, bool deleteFileAfterUpload, string localFolder)
        {
            CheckinFiles((ECMObjectID[])fileIDs, reason, deleteFileAfterUpload, localFolder);
        }

        public void ixCheckinFileDialog(IECMObjectID fileID)
        {
            // Final wrapper: casts the ID and opens the check-in dialog through CheckinFileDialog.
            CheckinFileDialog((ECMObjectID)fileID);
        }
        #endregion

    }
}
