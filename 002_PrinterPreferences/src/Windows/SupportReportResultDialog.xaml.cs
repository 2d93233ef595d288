using System.Windows;

namespace PrinterPreferences.Windows
{
    /// <summary>
    /// Success is 0, so an unassigned outcome reads as Success.
    /// </summary>
    public enum SupportReportOutcome
    {
        Success,
        PartialSuccess,
        Failed
    }
}
