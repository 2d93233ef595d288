using System.Windows;
using System.Windows.Controls;
using PrinterPreferences.Windows;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for CuttingOptions.xaml
	/// </summary>
	public partial class CuttingOptions : UserControl
	{
		/// <summary>
		/// The four cut options are radio buttons with one parent, so choosing one clears the
		/// others.
		/// </summary>
		public CuttingOptions()
		{
			InitializeComponent();
		}
	}
}
