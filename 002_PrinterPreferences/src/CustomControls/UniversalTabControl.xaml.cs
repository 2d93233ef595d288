using System.Windows;
using System.Windows.Controls;
using SyranexCommon.Enumerations;
using SyranexCommon.Utility;
using SyranexCommon.Utility.Enumerations;
using PrinterPreferences.Converters;
using PrinterPreferences.Dialogs;
using M510PrintSystem.Messaging;
using M510PrintSystem.Mvvm;
using M510PrintSystem.Printing;
using M510PrintSystem.Printing.Ups;
using M510PrintSystem.Printing.Rfid;
using M510PrintSystem.Printing.Transport;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for UniversalTabControl.xaml
	/// </summary>
	public partial class UniversalTabControl : TabControl
	{
		/// <summary>
		/// The markup builds three tabs: six settings groups, five advanced groups, then the about
		/// group, each in its own Auto row.
		/// </summary>
		public UniversalTabControl()
		{
			InitializeComponent();
		}
	}
}
