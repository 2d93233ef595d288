/*
 * Mirrors the SP_COPY flag values passed as the copy style of SetupCopyOEMInf. Win7SystemProxy
 * passes SpCopyNooverwrite in InstallDriver and SpCopyNewer in CopyInstallDriver.
 */
namespace com.Microsoft.Windows.Common
{
    /// <summary>
    /// Copy style flags for SetupCopyOEMInf
    /// </summary>
    public enum OemCopyStyle
    {
        SpCopyNone = 0x0000000,
        SpCopyDeletesource = 0x0000001,
        SpCopyReplaceonly = 0x0000002,
        SpCopyNewer = 0x0000004,
        /// <summary>
        /// Shares the value 0x4 with SpCopyNewer, so the two names are interchangeable when passed.
        /// </summary>
        SpCopyNewerOrSame = 0x0000004,
        SpCopyNooverwrite = 0x0000008,
        SpCopyNodecomp = 0x0000010,
        SpCopyLanguageaware = 0x0000020,
        SpCopySourceAbsolute = 0x0000040,
        SpCopySourcepathAbsolute = 0x0000080,
        SpCopyInUseNeedsReboot = 0x0000100,
        SpCopyForceInUse = 0x0000200,
        SpCopyNoskip = 0x0000400,
        SpFlagCabinetcontinuation = 0x0000800,
        SpCopyForceNooverwrite = 0x0001000,
        SpCopyForceNewer = 0x0002000,
        SpCopyWarnifskip = 0x0004000,
        SpCopyNobrowse = 0x0008000,
        /// <summary>
        /// A separate bit from SpCopyNewer, not the same flag.
        /// </summary>
        SpCopyNewerOnly = 0x0010000,
        SpCopySourceSisMaster = 0x0020000,
        SpCopyOeminfCatalogOnly = 0x0040000,
        SpCopyReplaceBootFile = 0x0080000,
        SpCopyNoprune = 0x0100000
    }
}
