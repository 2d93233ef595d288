/*
 * Code-behind for printhead resolution radio buttons: each Checked handler writes its resolution,
 * 300 or 600, into the bound printer model's override, but only while auto-detection is off.
 */
namespace PrinterPreferences.CustomControls;

using System.Windows;
using System.Windows.Controls;

public partial class PrintheadDpiGroupControl : UserControl
{
    public PrintheadDpiGroupControl()
    {
        InitializeComponent();
    }

    private void Dpi300RadioButton_Checked(object sender, RoutedEventArgs e)
    {
        // If the data context is null or of another type, the handler does nothing.
        if (DataContext is PrinterInfoModel printerInfoModel)
        {
            // With auto-detection on, checking a button leaves PrintheadDpiOverride unchanged.
            if (!printerInfoModel.AutoDetectPrinthead)
            {
                printerInfoModel.PrintheadDpiOverride = 300;
            }
        }
    }

    private void Dpi600RadioButton_Checked(object sender, RoutedEventArgs e)
    {
        if (DataContext is PrinterInfoModel printerInfoModel)
        {
            // This follows the same rule as the 300 handler: the override changes only when
            // auto-detection is off.
            if (!printerInfoModel.AutoDetectPrinthead)
            {
                printerInfoModel.PrintheadDpiOverride = 600;
            }
        }
    }
}
