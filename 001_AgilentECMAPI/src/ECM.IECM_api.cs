/*
 * Exposes the ECM operations through the IECM_api interface, so callers that only hold interface
 * types can still use them. Each ix-prefixed member casts its interface arguments to their
 * concrete ECM types and hands them to the ECM method of the same name without the prefix. A few
 * members do more than cast: the move-dialog methods copy the chosen folder back into the caller's
 * ID object, and the _strout variants also return that ID as a string. A small internal enum at
 * the end names folder-tree levels.
 */
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Web;
using Microsoft.Win32;

using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    public partial class ECM : IECM,IECM_api
    {
		#region IECM_api Members

		/// <summary>
		/// Casting the array only succeeds when the array object itself was created as
		/// ECMObjectID[] (or a derived array type). An IECMObjectID[] that merely holds ECMObjectID
		/// elements throws InvalidCastException here. The same rule applies to every array cast in
		/// this region.
		/// </summary>
		public void ixCheckinFilesDialog(IECMObjectID[] fileIDs)
		{
			CheckinFilesDialog((ECMObjectID[])fileIDs);
		}

		/// <summary>
		/// A single-ID cast throws InvalidCastException when the argument is some other
		/// implementation of IECMObjectID. A null argument passes through as null, leaving its
		/// handling to the called method.
		/// </summary>
		public IECMObjectID ixGetFileID(IECMObjectID folderID, string name)
		{
			return GetFileID((ECMObjectID)folderID, name);
		}

		public long ixGetNumberOfFileRevisions(IECMObjectID folderID, string name)
		{
			return GetNumberOfFileRevisions((ECMObjectID)folderID, name);
		}

		/// <summary>
		/// The explicit cast takes the low 32 bits of the long count unless the build enables
		/// overflow checking. For example, 2,147,483,648 revisions would come back as
		/// -2,147,483,648.
		/// </summary>
		public int ixGetNumberOfFileRevisionsAsInt(IECMObjectID folderID, string name)
		{
			return (int)GetNumberOfFileRevisions((ECMObjectID)folderID, name);
		}

		public bool ixDoesFileExist(IECMObjectID folderID, string name)
		{
			return DoesFileExist((ECMObjectID)folderID, name);
		}

		public bool ixIsFileReadOnly(IECMObjectID folderID, string name)
		{
			return IsFileReadOnly((ECMObjectID)folderID, name);
        }


        /// <summary>
        /// The argument is a plain path string, so no cast is needed; the returned ECMObjectID goes
        /// back to the caller as an IECMObjectID.
        /// </summary>
        public IECMObjectID ixGetObjectIDFromPath(string objectPath)
		{
			return GetObjectIDFromPath(objectPath);
		}

		public string ixGetFullPathFromID(IECMObjectID id)
		{
			return GetFullPathFromID((ECMObjectID)id);
		}

		public IECMObjectID ixGetFileIDFromPathAndVersion(string filePath, long revision)
		{
			return GetFileIDFromPathAndVersion(filePath, revision);
		}

		public void ixGetFileLinkDialog(IECMObjectID fileID)
		{
			GetFileLinkDialog((ECMObjectID)fileID);
		}

		public void ixGetFilesLinksDialog(IECMObjectID[] fileIDs)
		{
			GetFilesLinksDialog((ECMObjectID[])fileIDs);
		}

		/// <summary>
		/// Every argument after the ID is forwarded unchanged, including the expiry text and the
		/// clipboard flag.
		/// </summary>
		public string ixGetFileLink(IECMObjectID fileID, bool secure, string expiresDatetime, bool placeInClipboard)
		{
			return GetFileLink((ECMObjectID)fileID, secure, expiresDatetime, placeInClipboard);
		}

		public string[] ixGetFilesLinks(IECMObjectID[] fileIDs, bool secure, string expiresDatetime, bool placeInClipboard)
		{
			return GetFilesLinks((ECMObjectID[])fileIDs, secure, expiresDatetime, placeInClipboard);
		}

		public void ixFilePropertiesDialog(IECMObjectID fileID)
		{
			FilePropertiesDialog((ECMObjectID)fileID);
		}

		public void ixFolderPropertiesDialog(IECMObjectID folderID)
		{
			FolderPropertiesDialog((ECMObjectID)folderID);
		}

		public void ixExportFileMetadataToXMLFile(IECMObjectID fileID, string targetFile)
		{
			ExportFileMetadataToXMLFile((ECMObjectID)fileID, targetFile);
		}

		public string ixExportFileMetadataToXMLString(IECMObjectID fileID)
		{
			return ExportFileMetadataToXMLString((ECMObjectID)fileID);
		}

		public IECMObjectID ixCloneDialog(IECMObjectID folderID, ref string newName)
		{
			return CloneDialog((ECMObjectID)folderID, ref newName);
		}

		public IECMObjectID ixClone(IECMObjectID folderID, string newName)
		{
			return Clone((ECMObjectID)folderID, newName);
		}

		public void ixRekeyItemDialog(IECMObjectID folderOrFileID)
		{
			RekeyItemDialog((ECMObjectID)folderOrFileID);
		}

		public void ixRekeyDialog(IECMObjectID[] folderAndFileIDs)
		{
			RekeyDialog((ECMObjectID[])folderAndFileIDs);
		}

		public void ixRekeyItem(IECMObjectID folderOrFileID)
		{
			RekeyItem((ECMObjectID)folderOrFileID);
		}

		public void ixRekey(IECMObjectID[] folderAndFileIDs)
		{
			Rekey((ECMObjectID[])folderAndFileIDs);
		}

		/// <summary>
		/// A ref parameter must match the callee's parameter type exactly, so the caller's
		/// IECMObjectID cannot be passed straight to the dialog that takes a ref ECMObjectID.
		/// </summary>
		public void ixMoveFolderDialog(IECMObjectID sourceFolderID, ref IECMObjectID targetFolderID)
		{
			// The working copy starts with the caller's folder, so the dialog receives the
			// caller's current target as its starting value.
			ECMObjectID targetID = new ECMObjectID();
			targetID.CopyFrom((ECMObjectID)targetFolderID);
			MoveFolderDialog((ECMObjectID)sourceFolderID, ref targetID);
			// The result is written into the caller's existing object rather than by reassigning
			// the reference. Anyone else holding that same object therefore sees the chosen folder
			// too, which the _strout methods rely on.
			targetFolderID.ixCopyFrom(targetID);
		}
				
		public void ixMoveFolder(IECMObjectID sourceFolderID, IECMObjectID targetFolderID,string reason)
		{
			MoveFolder((ECMObjectID)sourceFolderID, (ECMObjectID)targetFolderID, reason);
		}

		/// <summary>
		/// Uses the same copy-in, copy-out exchange as ixMoveFolderDialog, so a selected folder
		/// lands in the caller's object.
		/// </summary>
		public void ixMoveFileDialog(IECMObjectID fileID, ref IECMObjectID targetFolderID)
		{
			ECMObjectID targetID = new ECMObjectID();
			targetID.CopyFrom((ECMObjectID)targetFolderID);
			MoveFileDialog((ECMObjectID)fileID, ref targetID);
			targetFolderID.ixCopyFrom(targetID);
		}

		/// <summary>
		/// Uses the same copy-in, copy-out exchange for several files, with the array-cast rule
		/// applying to fileIDs.
		/// </summary>
		public void ixMoveFilesDialog(IECMObjectID[] fileIDs, ref IECMObjectID targetFolderID)
		{
			ECMObjectID targetID = new ECMObjectID();
			targetID.CopyFrom((ECMObjectID)targetFolderID);
			MoveFilesDialog((ECMObjectID[])fileIDs, ref targetID);
			targetFolderID.ixCopyFrom(targetID);
		}

		public void ixMoveFile(IECMObjectID fileID, IECMObjectID targetFolderID, bool moveAllRevs,string reason)
		{
			MoveFile((ECMObjectID)fileID, (ECMObjectID)targetFolderID, moveAllRevs,reason);
		}

		public void ixMoveFiles(IECMObjectID[] fileIDs, IECMObjectID targetFolderID, bool moveAllRevs,string reason)
		{
			MoveFiles((ECMObjectID[])fileIDs, (ECMObjectID)targetFolderID, moveAllRevs,reason);
		}
		
		/// <summary>
		/// The three overloads differ only in how the starting and root folders are given: none, as
		/// IDs, or as path strings.
		/// </summary>
		public IECMObjectID ixFolderPickerDialog(int targetFolderLevel)
		{
			return FolderPickerDialog(targetFolderLevel);
		}

		public IECMObjectID ixFolderPickerDialog(int targetFolderLevel, IECMObjectID folderToSelect, IECMObjectID rootFolder)
		{
			return (IECMObjectID)FolderPickerDialog(targetFolderLevel, (ECMObjectID)folderToSelect, (ECMObjectID)rootFolder);
		}

		public IECMObjectID ixFolderPickerDialog(int targetFolderLevel, string folderToSelect, string rootFolder)
		{
			return FolderPickerDialog(targetFolderLevel, folderToSelect, rootFolder);
		}

		/// <summary>
		/// The privilege overloads accept the privileges as an enum array, as raw ints, or as an
		/// IPrivileges object. The last one must actually be a Privileges instance, or the cast
		/// throws.
		/// </summary>
		public bool ixHasPrivilege(string userID, IECMObjectID objectID, enumPrivilegeType[] privileges)
		{
			return HasPrivilege(userID, (ECMObjectID)objectID, privileges);
		}

		public bool ixHasPrivilege(string userID, IECMObjectID objectID, int[] privileges)
		{
			return HasPrivilege(userID, (ECMObjectID)objectID, privileges);
		}

		public bool ixHasPrivilege(string userID, IECMObjectID objectID, IPrivileges privileges)
		{
			return HasPrivilege(userID, (ECMObjectID)objectID, (Privileges)privileges);
		}

		public IUserConfiguration ixGetUserConfiguration(string userID, string configName)
		{
			return GetUserConfiguration(userID, configName);
		}

		public ILocalConfiguration ixGetLocalConfiguration(string configName, bool decrypt)
		{
			return GetLocalConfiguration(configName, decrypt);
		}

		public IGlobalConfiguration ixGetGlobalConfiguration(string configName, bool decrypt)
		{
			return GetGlobalConfiguration(configName, decrypt);
		}

		public IGeneralConfiguration ixGetGeneralConfiguration(string domainID, string userID)
		{
			return GetGeneralConfiguration(domainID, userID);
		}

		public void ixUpdateGeneralConfiguration(IGeneralConfiguration generalConfiguration)
		{
			// The cast requires the object to be a GeneralConfiguration, such as one obtained from
			// ixGetGeneralConfiguration.
			UpdateGeneralConfiguration((GeneralConfiguration)generalConfiguration);
		}

		/// <summary>
		/// Takes the target folder by value but still gets the result back as a string, for callers
		/// that cannot handle a by-ref interface argument.
		/// </summary>
		public void ixMoveFolderDialog_strout(IECMObjectID sourceFolderID, IECMObjectID targetFolderID, ref string targetFolderIDOut)
		{
			// Although targetFolderID is a by-value parameter here, ixMoveFolderDialog writes the
			// chosen folder into the object it points to. That is why reading StringValue
			// afterwards yields the selection.
			ixMoveFolderDialog(sourceFolderID, ref targetFolderID);
			// The string reflects whatever ID the dialog left. When it leaves the folder
			// unchanged, this is the ID that was passed in.
			targetFolderIDOut = targetFolderID.StringValue;
		}

		public void ixMoveFilesDialog_strout(IECMObjectID[] fileIDs, IECMObjectID targetFolderID, ref string targetFolderIDOut)
		{
			// Works like ixMoveFolderDialog_strout, but for a set of files.
			ixMoveFilesDialog(fileIDs, ref targetFolderID);
			targetFolderIDOut = targetFolderID.StringValue;
		}

		/// <summary>
		/// Works like ixMoveFolderDialog_strout, but for one file.
		/// </summary>
		public void ixMoveFileDialog_strout(IECMObjectID fileID, IECMObjectID targetFolderID, ref string targetFolderIDOut)
		{
			ixMoveFileDialog(fileID, ref targetFolderID);
			targetFolderIDOut = targetFolderID.StringValue;
		}

		public void ixAddUserAccessToFolder(string domainName, string userID, IECMObjectID folderID, IECMObjectID roleID)
		{
			AddUserAccessToFolder(domainName, userID, (ECMObjectID)folderID, (ECMObjectID)roleID);
		}

		public void ixAddGroupAccessToFolder(string domainName, string groupID, IECMObjectID folderID, IECMObjectID roleID)
		{
			AddGroupAccessToFolder(domainName, groupID, (ECMObjectID)folderID, (ECMObjectID)roleID);
		}

		public void ixRemoveUserAccessRoleFromFolder(string domainName, string userID, IECMObjectID folderID, IECMObjectID roleID)
		{
			RemoveUserAccessRoleFromFolder(domainName, userID, (ECMObjectID)folderID, (ECMObjectID)roleID);
		}

		public void ixRemoveGroupAccessRoleFromFolder(string domainName, string groupID, IECMObjectID folderID, IECMObjectID roleID)
		{
			RemoveGroupAccessRoleFromFolder(domainName, groupID, (ECMObjectID)folderID, (ECMObjectID)roleID);
		}

		public void ixRemoveAllUserAccessRolesFromFolder(string domainName, string userID, IECMObjectID folderID)
		{
			RemoveAllUserAccessRolesFromFolder(domainName, userID, (ECMObjectID)folderID);
		}

		public void ixRemoveAllGroupAccessRolesFromFolder(string domainName, string groupID, IECMObjectID folderID)
		{
			RemoveAllGroupAccessRolesFromFolder(domainName, groupID, (ECMObjectID)folderID);
		}

		public void ixSetExpiryDateForFile(IECMObjectID fileID, string dateTime)
		{
			SetExpiryDateForFile((ECMObjectID)fileID, dateTime);
		}

		public void ixSetExpiryDateForFiles(IECMObjectID[] fileIDs, string dateTime)
		{
			SetExpiryDateForFiles((ECMObjectID[])fileIDs, dateTime);
		}

		public string ixGetExpiryDateForFile(IECMObjectID fileID)
		{
			return GetExpiryDateForFile((ECMObjectID)fileID);
		}

		/// <summary>
		/// Only folderToSelect needs a cast. The dialog type, the file-type filter and the three
		/// flags go through as given, and the result is returned through its IFileInfos interface.
		/// </summary>
		public IFileInfos ixSelectFilesDialog(enumSelectFilesDialogType dialogType, IECMObjectID folderToSelect, string fileTypes, bool enableMultiSelect, bool enableSearch, bool enableParentSelect)
		{
			return SelectFilesDialog(dialogType, (ECMObjectID)folderToSelect, fileTypes, enableMultiSelect, enableSearch, enableParentSelect);
		}

		/// <summary>
		/// The array and single-ID hold-dialog overloads are chosen by argument type at compile
		/// time.
		/// </summary>
		public void ixShowApplyHoldDialog(IECMObjectID[] fileIDs)
		{
			ShowApplyHoldDialog((ECMObjectID[])fileIDs);
		}
		public void ixShowRemoveHoldDialog(IECMObjectID[] fileIDs)
		{
			ShowRemoveHoldDialog((ECMObjectID[])fileIDs);
		}

		public void ixShowApplyHoldDialog(IECMObjectID fileID)
		{
			ShowApplyHoldDialog((ECMObjectID)fileID);
		}
		public void ixShowRemoveHoldDialog(IECMObjectID fileID)
		{
			ShowRemoveHoldDialog((ECMObjectID)fileID);
		}
		 public bool ixIsFileUnderHold(IECMObjectID fileID)
		{
			return IsFileUnderHold((ECMObjectID)fileID);
		}
		/// <summary>
		/// The litigation-hold members require a LitigationHold instance behind the interface, or
		/// the cast throws.
		/// </summary>
		public void ixAddLitigationHold(ILitigationHold litigationHold)
		{
			AddLitigationHold((LitigationHold) litigationHold);
		}
		public void ixDeleteLitigationHold(ILitigationHold litigationHold)
		{
			DeleteLitigationHold((LitigationHold)litigationHold);
		}
		public void ixApplyLitigationHold(IECMObjectID fileID,ILitigationHold litigationHold)
		{
			ApplyLitigationHold((ECMObjectID)fileID, (LitigationHold)litigationHold);
		}
		public void ixRemoveLitigationHold(IECMObjectID fileID, ILitigationHold litigationHold)
		{
			RemoveLitigationHold((ECMObjectID)fileID, (LitigationHold)litigationHold);
		}
		public void ixStartECMClient(IECMObjectID folderToSelect)
		{
			StartECMClient((ECMObjectID)folderToSelect);
		}
		/// <summary>
		/// All three XML arguments are strings, so no cast is needed. resultsXML is passed by ref
		/// so the dialog's output reaches the caller's variable.
		/// </summary>
		public void ixSelectFilesDialogXML(enumSelectFilesDialogType dialogType,
										string initXML,
										string configXML,
										ref string resultsXML)
		{
			SelectFilesDialogXML(dialogType, initXML,configXML,ref resultsXML);
		}
		/// <summary>
		/// The magic string is forwarded untouched to each of the delete-lock methods.
		/// </summary>
		public void ixSetFileDeleteLock(string magic, IECMObjectID fileID)
		{
			SetFileDeleteLock(magic,(ECMObjectID)fileID);
		}

		public void ixRemoveFileDeleteLock(string magic, IECMObjectID fileID)
		{
			RemoveFileDeleteLock(magic, (ECMObjectID)fileID);
		}

		public bool ixIsFileDeleteLocked(string magic, IECMObjectID fileID)
		{
			return IsFileDeleteLocked(magic, (ECMObjectID)fileID);
		}

		/// <summary>
		/// The searchXML object must be a SearchXML instance. cancelled is passed by ref so the
		/// dialog can report back through the caller's variable.
		/// </summary>
		public void ixSearchDialog(IECMObjectID folderID, ISearchXML searchXML, ref bool cancelled)
		{
			SearchDialog((ECMObjectID)folderID,(SearchXML)searchXML,ref cancelled);
		}
		/// <summary>
		/// The level, name and like-matching flag go through unchanged, and the result is returned
		/// as IFolderInfos.
		/// </summary>
		public IFolderInfos ixGetFoldersByName(int nLevel, string sName, bool bLike)
		{
			return GetFoldersByName(nLevel, sName, bLike);
		}

        #endregion

		/// <summary>
		/// The attribute keeps the enum out of the COM type library, and internal keeps it out of
		/// other assemblies.
		/// </summary>
		[ComVisible(false)]
		internal enum LCDFType
		{
			/// <summary>
			/// Every member has an explicit value, so converting an int to this enum keeps a fixed
			/// mapping. Zero, the default of any uninitialised LCDFType field, maps to Unknown.
			/// </summary>
			Unknown = 0,
			Location = 1,
			Cabinet = 2,
			Drawer = 3,
			Folder = 4,
		}
	
    }
}
