/*
 * Code-behind that only loads the user control's markup and adds no logic.
 */
namespace PrinterPreferences.CustomControls;

using System.Windows.Controls;

public partial class CuttingGroupControl : UserControl
{
    public CuttingGroupControl()
    {
        InitializeComponent();
    }
}
