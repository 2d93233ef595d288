using System.Windows;
using System.Windows.Controls;
using SyranexCommon.Enumerations;
using SyranexCommon.Utility;
using SyranexCommon.Utility.Enumerations;
using PrinterPreferences.Converters;
using M510PrintSystem.Messaging;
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
