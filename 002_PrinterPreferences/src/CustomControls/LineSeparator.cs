using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// The horizontal line under an option group.
	/// </summary>
	public class LineSeparator : Separator
	{
	}
}
