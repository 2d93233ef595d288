using System.Windows;
using System.Windows.Controls;
using PrinterPreferences.Windows;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for CopyOptions.xaml
	/// </summary>
	public partial class CopyOptions : UserControl
	{
		/// <summary>
		/// Collate and reverse are separate check boxes, so both, either or neither may be set.
		/// </summary>
		public CopyOptions()
		{
			InitializeComponent();
		}
	}
}
