/*
 * WPF user control whose content is defined entirely in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using PrinterPreferences.Properties;

namespace PrinterPreferences.CustomControls
{
    public partial class ContinuousGroupControl : UserControl
    {
        public ContinuousGroupControl()
        {
            // Elements named in the XAML stay null until this call builds them.
            InitializeComponent();
        }
    }
}
