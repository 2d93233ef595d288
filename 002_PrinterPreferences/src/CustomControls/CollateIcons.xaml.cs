using System.Windows;
using System.Windows.Controls;
using PrinterPreferences.Windows;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for CollateIcons.xaml
	/// </summary>
	public partial class CollateIcons : UserControl
	{
		/// <summary>
		/// Both images share the grid's single cell, so the second one draws over the first.
		/// </summary>
		public CollateIcons()
		{
			InitializeComponent();
		}
	}
}
