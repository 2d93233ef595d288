using System.Windows;
using System.Windows.Controls;
using PrinterPreferences.Controls;
using PrinterPreferences.Manager;
using PrinterPreferences.Models;

namespace PrinterPreferences.CustomControls
{
    public partial class AboutGroupControl : UserControl
    {
        public AboutGroupControl()
        {
            // Loads the XAML markup; named elements are null until this returns.
            InitializeComponent();
        }
    }
}
