/*
 * Loads the control's markup, then attaches an integer preview-text handler to the text box inside
 * its template.
 */
namespace PrinterPreferences.CustomControls;

using System.Windows;
using System.Windows.Controls;

public partial class CutAfterSetIntervalGroupControl : UserControl
{
    public CutAfterSetIntervalGroupControl()
    {
        InitializeComponent();
        // This runs after InitializeComponent so the named element exists; if the lookup finds
        // nothing, the handler is not attached.
        var detailedTextBox = LogicalTreeHelper.FindLogicalNode(CutAfterSetIntervalTemplate, "DetailedTextBoxName") as DetailedTextBox;
        detailedTextBox?.AddPreviewTextHandler(TextRegexPreviews.IntegerTextbox_PreviewTextInput);
    }
}
