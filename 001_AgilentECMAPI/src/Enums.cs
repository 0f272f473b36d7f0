namespace Agilent.ECMAPI
{
    /// <summary>
    /// All codes are negative and contiguous from -1. Append new codes at the next lower value and
    /// never renumber, because the numbers reach clients as plain integers.
    /// </summary>
    public enum ECMErrorCode
    {
        UnknownError = -1,
        IDIsMissing = -2,
        ECMNotSet = -3,
        CLASSVERSIONMissing = -4,
        UnsupportedVersion = -5,
        LoginFailed = -6,
        LoginXMLFailedToCreate = -7,
        GeneralException = -8,
        ECMAPIFailedInit = -9,
        UnknownObjectType = -10,
        InvalidInputParm = -11,
        FilesNotInSameFolder = -12,
        GetFullPathFailed = -13,
        CantGetFolderID = -14,
        MoveObjectNotFolder = -15,
        CantCreateFolderPickerDialog = -16,
        CantDetermineFolderID = -17,
        AlreadyConnected = -18,
        CantCreateBelvaRexLogin = -19,
        RequiredXMLMissing = -20,
        FailedToCreateCOMWrapper = -21,
        FailedToInitAPIWithServerURL = -22,
        NotConnected = -23,
        DisconnectFailed = -24,
        FileAlreadyinFileGroup = -25,
        ECMObjectTypeNotValid = -26,
        ChunkSizeNotValid = -27,
        ArraysNotSameSize = -28,
        FileIDMissing = -29,
        CantGetObjectType = -30,
        OptionNotSupportedYet = -31,
        MultipleUseForAll = -32,
        UseForAllInvalid = -33,
        MultipleSameMethod = -34,
        FileNotFound = -35,
        MismatchedAPIUsage = -36,
        InvalidPrivateKey = -37,
        InvalidLocalFolder = -38,
        CantDisableAdministrator = -39,
        FullFileIDMissing = -40,
        InvalidUserName = -41,
        NumericFirstCharacterInUserName = -42,
        BadCharacterInUserName = -43,
        /// <summary>
        /// The spelling of this member is part of the public enum name, and renaming it breaks
        /// callers that reference it.
        /// </summary>
        InvalidPasswordExiresDays = -44,
        UserNameTooLong = -45,
        FullNameIsMissing = -46,
        FullNameTooLong = -47,
        TitleTooLong = -48,
        InvalidPasswordLength = -49,
        DescriptionTooLong = -50,
        EmailTooLong = -51,
        PasswordTooShort = -52,
        PasswordTooLong = -53,
        InvalidGroupName = -54,
        GroupNameTooLong = -55,
        GroupNameAlreadyExists = -56,
        UserNameAlreadyExists = -57,
        NameIsMissing = -58,
        NameAlreadyExists = -59,
        RoleIDIsMissing = -60,
        UDKMissingKeyName = -61,
        UDKCantFindNamedSUDK = -62,
        FileViewPermissionNeeded = -63,
        UserKeyInputInitFailed = -64,
        ASSERTION_FAILED = -65,
        UNKNOWN_ERROR = -66,
        /// <summary>
        /// Base that the connector adds to a code; 0, so the sum is the code itself.
        /// </summary>
        DOMAIN_CODE = 0
    };

    /// <summary>
    /// Object type codes of the server: 0 location .. 3 folder (4 is a file).
    /// </summary>
    internal enum ECMObjectType
    {
        Location = 0,
        Cabinet = 1,
        Drawer = 2,
        Folder = 3
    };

    /// <summary>
    /// Numbering starts at 1, and each later member takes the previous value plus one. Inserting a
    /// member shifts every value after it, so add new members only at the end.
    /// </summary>
    public enum ECMStringCode
    {
        /// <summary>
        /// Returned when a checked out file is the current user's and pending
        /// synchronization.
        /// </summary>
        s_PendingCheckoutByCurrentUser=1,

        /// <summary>
        /// Returned when a checked out file is checked out by the current user.
        /// </summary>
        s_CheckedOutByCurrentUser,

        /// <summary>
        /// Returned when a checked out file is checked out by another user and
        /// pending synchronization.
        /// </summary>
        s_PendingCheckoutByAnotherUser,

        /// <summary>
        /// Returned when a checked out file is checked out by another user.
        /// </summary>
        s_CheckedOutByAnotherUser,

        /// <summary>
        /// Returned when a file to archive is already archived.
        /// </summary>
        s_FilesIsArchived,

        /// <summary>
        /// Returned when a file is read-only.
        /// </summary>
        s_FileIsReadOnly,

        /// <summary>
        /// Returned when a file version is not the top revision.
        /// </summary>
        s_FileVersionIsNotTopRevision,

        /// <summary>
        /// Returned when a file is pending archive.
        /// </summary>
        s_FileIsPendingArchive,

        /// <summary>
        /// Returned when a file is pending purge.
        /// </summary>
        s_FileIsPendingPurge
    };
}
