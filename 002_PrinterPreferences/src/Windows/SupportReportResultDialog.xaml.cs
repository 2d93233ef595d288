using System.Diagnostics;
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

    /// <summary>
    /// Tells how the support report went. When a report was written, Open Folder shows the folder
    /// it was written to.
    /// </summary>
    public partial class SupportReportResultWindow : Window
    {
        private readonly string outputFolderPath;

        public SupportReportResultWindow(SupportReportOutcome outcome, string outputFolderPath)
        {
            InitializeComponent();
            this.outputFolderPath = outputFolderPath;
            switch (outcome)
            {
                case SupportReportOutcome.Success:
                    Title = PrinterPreferences.Properties.Resources.SupportReportSuccessTitle;
                    MessageText.Text = string.Format(PrinterPreferences.Properties.Resources.SupportReportSuccessMessage, outputFolderPath);
                    break;
                case SupportReportOutcome.PartialSuccess:
                    Title = PrinterPreferences.Properties.Resources.SupportReportSuccessTitle;
                    MessageText.Text = string.Format(PrinterPreferences.Properties.Resources.SupportReportPartialSuccessMessage, outputFolderPath);
                    break;
                default:
                    // Nothing was written, so there is no folder to open.
                    Title = PrinterPreferences.Properties.Resources.SupportReportFailureTitle;
                    MessageText.Text = PrinterPreferences.Properties.Resources.SupportReportFailureMessage;
                    OpenFolderButton.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        private void OpenFolderButton_Click(object sender, RoutedEventArgs e)
        {
            // A folder path started through the shell opens in Explorer.
            Process.Start(outputFolderPath);
            Close();
        }
    }
}
