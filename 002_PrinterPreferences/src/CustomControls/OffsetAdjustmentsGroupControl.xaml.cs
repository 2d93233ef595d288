/*
 * Code-behind whose constructor only loads the user control's markup, adding no logic.
 */
namespace PrinterPreferences.CustomControls;

using System.Windows.Controls;

public partial class OffsetAdjustmentsGroupControl : UserControl
{
    public OffsetAdjustmentsGroupControl()
    {
        InitializeComponent();
    }
}
