/*
 * Code-behind for a user control that adds no logic of its own; its constructor only loads the
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using PrinterPreferences.Windows;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for CurrentOperatingMode.xaml
	/// </summary>
	public partial class CurrentOperatingMode : UserControl
	{
		public CurrentOperatingMode()
		{
			InitializeComponent();
		}
	}
}
