using System.Windows;

namespace PrinterPreferences.Windows
{
    /// <summary>
    /// Shows the licence of the third-party library shipped beside the program (Newtonsoft.Json).
    /// </summary>
    public partial class ThirdPartyLicenseWindow : Window
    {
        public ThirdPartyLicenseWindow()
        {
            InitializeComponent();
        }
    }
}
