using System.Windows.Controls;
using System.Windows.Input;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Text box of the option groups, found by name ("DetailedTextBoxName") inside a template.
	/// </summary>
	public class DetailedTextBox : TextBox
	{
		/// <summary>
		/// Runs the handler on every typed input before the box inserts it; a handler that sets
		/// Handled keeps the text out.
		/// </summary>
		public void AddPreviewTextHandler(TextCompositionEventHandler handler)
		{
			PreviewTextInput += handler;
		}
	}
}
