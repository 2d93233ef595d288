/*
 * WPF user control with no code-behind logic; constructing it just builds its visual tree from
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using PrinterPreferences.Properties;

namespace PrinterPreferences.CustomControls
{
    public partial class CurrentOperatingModeGroupControl : UserControl
    {
        public CurrentOperatingModeGroupControl()
        {
            InitializeComponent();
        }
    }
}
