/*
 * Code-behind for a user control whose only work is loading its XAML layout when it is
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for ThermalPrintMethodsGroupControl.xaml
	/// </summary>
	public partial class ThermalPrintMethodsGroupControl : UserControl
	{
		public ThermalPrintMethodsGroupControl()
		{
			InitializeComponent();
		}
	}
}
