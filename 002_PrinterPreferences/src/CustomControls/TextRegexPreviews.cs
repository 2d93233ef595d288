using System.Text.RegularExpressions;
using System.Windows.Input;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// PreviewTextInput filters for number fields. Each looks only at the typed text, not at what
	/// the box already holds, and marks the input handled (dropped) when it does not match.
	/// </summary>
	public static class TextRegexPreviews
	{
		private static readonly Regex DecimalInput = new Regex(@"^[0-9.]+$");
		private static readonly Regex IntegerInput = new Regex(@"^[0-9-]+$");

		/// <summary>
		/// Digits and the decimal point.
		/// </summary>
		public static void DecimalTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			e.Handled = !DecimalInput.IsMatch(e.Text);
		}

		/// <summary>
		/// Digits and the minus sign, since energy runs below zero.
		/// </summary>
		public static void IntegerTextbox_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			e.Handled = !IntegerInput.IsMatch(e.Text);
		}
	}
}
