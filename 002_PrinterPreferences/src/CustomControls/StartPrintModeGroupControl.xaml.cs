/*
 * Code-behind for a user control with no logic beyond loading the layout defined in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using PrinterPreferences.Windows;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for StartPrintModeGroupControl.xaml
	/// </summary>
	public partial class StartPrintModeGroupControl : UserControl
	{
		public StartPrintModeGroupControl()
		{
			InitializeComponent();
		}
	}
}
