using System.Windows;
using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for AboutDescription.xaml
	/// </summary>
	public partial class AboutDescription : UserControl
	{
		/// <summary>
		/// The markup stacks the version text above the licence and support-report buttons.
		/// </summary>
		public AboutDescription()
		{
			InitializeComponent();
		}
	}
}
