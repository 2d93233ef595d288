namespace com.Microsoft.Windows.Common
{
    /// <summary>
    /// Source media types for SetupCopyOEMInf
    /// </summary>
    public enum OemSourceMediaType
    {
        /// <summary>
        /// The driver install calls pass SpostNone with a null media location.
        /// </summary>
        SpostNone = 0,
        SpostPath = 1,
        SpostUrl = 2,
        SpostMax = 3
    }
}
