/*
 * Code-behind for a WPF user control whose only work is loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
    public partial class AboutGroupControl : UserControl
    {
        public AboutGroupControl()
        {
            InitializeComponent();
        }
    }
}
