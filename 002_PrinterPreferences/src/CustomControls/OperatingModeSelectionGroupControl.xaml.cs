/*
 * Code-behind whose constructor only loads this user control's markup, adding no logic.
 */
namespace PrinterPreferences.CustomControls;

using System.Windows.Controls;

public partial class OperatingModeSelectionGroupControl : UserControl
{
    public OperatingModeSelectionGroupControl()
    {
        InitializeComponent();
    }
}
