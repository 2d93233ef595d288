/*
 * Loads the markup, then finds the text box in each of two templates and attaches a preview-text
 * handler to each: an integer handler for energy and a decimal handler for speed.
 */
namespace PrinterPreferences.CustomControls;

using System.Windows;
using System.Windows.Controls;

public partial class EnergyAndSpeedGroupControl : UserControl
{
    public EnergyAndSpeedGroupControl()
    {
        InitializeComponent();
        // Both lookups search for the same element name, but each searches only within its own
        // template, so they return different boxes.
        var detailedTextBoxEnergy = LogicalTreeHelper.FindLogicalNode(EnergyGroupTemplate, "DetailedTextBoxName") as DetailedTextBox;
        detailedTextBoxEnergy?.AddPreviewTextHandler(TextRegexPreviews.IntegerTextbox_PreviewTextInput);
        var detailedTextBoxSpeed = LogicalTreeHelper.FindLogicalNode(SpeedGroupTemplate, "DetailedTextBoxName") as DetailedTextBox;
        detailedTextBoxSpeed?.AddPreviewTextHandler(TextRegexPreviews.DecimalTextBox_PreviewTextInput);
    }
}
