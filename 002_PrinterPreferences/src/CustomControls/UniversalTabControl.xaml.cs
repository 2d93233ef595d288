using System.Windows;
using System.Windows.Controls;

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
