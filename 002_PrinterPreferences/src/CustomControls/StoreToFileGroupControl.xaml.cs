using System.Windows;
using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for StoreToFileGroupControl.xaml
	/// </summary>
	public partial class StoreToFileGroupControl : UserControl
	{
		/// <summary>
		/// The markup declares no children, so this control renders nothing as it stands.
		/// </summary>
		public StoreToFileGroupControl()
		{
			InitializeComponent();
		}
	}
}
