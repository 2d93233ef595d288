/*
 * Code-behind that adds nothing beyond loading the control's XAML layout when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using PrinterPreferences.Properties;

namespace PrinterPreferences.CustomControls
{
    public partial class CopyGroupControl : UserControl
    {
        public CopyGroupControl()
        {
            InitializeComponent();
        }
    }
}
