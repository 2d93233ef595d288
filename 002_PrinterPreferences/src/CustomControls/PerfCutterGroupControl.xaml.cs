/*
 * Code-behind that only loads this user control's markup, with no further logic.
 */
namespace PrinterPreferences.CustomControls;

using System.Windows.Controls;

public partial class PerfCutterGroupControl : UserControl
{
    public PerfCutterGroupControl()
    {
        InitializeComponent();
    }
}
