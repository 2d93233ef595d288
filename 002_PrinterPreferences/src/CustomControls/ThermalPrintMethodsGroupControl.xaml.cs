using System.Windows;
using System.Windows.Controls;
using SyranexCommon.Enumerations;
using SyranexCommon.Utility;
using SyranexCommon.Utility.Enumerations;
using PrinterPreferences.Converters;
using M510PrintSystem.Printing;
using Newtonsoft.Json;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for ThermalPrintMethodsGroupControl.xaml
	/// </summary>
	public partial class ThermalPrintMethodsGroupControl : UserControl
	{
		/// <summary>
		/// The markup declares no children, so this control shows no thermal print method choices
		/// yet.
		/// </summary>
		public ThermalPrintMethodsGroupControl()
		{
			InitializeComponent();
		}
	}
}
