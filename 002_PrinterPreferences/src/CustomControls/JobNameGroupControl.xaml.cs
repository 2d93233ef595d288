namespace PrinterPreferences.CustomControls;

using System.Windows.Controls;

/// <summary>
/// Interaction logic for JobNameGroupControl.xaml
/// </summary>
public partial class JobNameGroupControl : UserControl
{
    /// <summary>
    /// Only loads the XAML layout; this group has no code-behind behaviour.
    /// </summary>
    public JobNameGroupControl()
    {
        InitializeComponent();
    }
}
