/*
 * Constructs a WPF user control whose entire layout is declared in its XAML markup.
 */
using System.Windows.Controls;
using PrinterPreferences.Properties;

namespace PrinterPreferences.CustomControls
{
    public partial class CustomPageSizeGroupControl : UserControl
    {
        public CustomPageSizeGroupControl()
        {
            InitializeComponent();
        }
    }
}
