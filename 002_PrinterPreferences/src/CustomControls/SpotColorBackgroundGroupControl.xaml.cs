/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout and adds no
 * behaviour of its own.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for SpotColorBackgroundGroupControl.xaml
	/// </summary>
	public partial class SpotColorBackgroundGroupControl : UserControl
	{
		public SpotColorBackgroundGroupControl()
		{
			InitializeComponent();
		}
	}
}
