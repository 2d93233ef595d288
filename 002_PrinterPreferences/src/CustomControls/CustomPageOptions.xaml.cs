/*
 * Code-behind for a user control that holds width and height text boxes.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for CustomPageOptions.xaml
	/// </summary>
	public partial class CustomPageOptions : UserControl
	{
		public CustomPageOptions()
		{
			InitializeComponent();

			// Handlers are attached after InitializeComponent, which creates both named boxes, and
			// both boxes share one handler.
			WidthTextBox.AddPreviewTextHandler(TextRegexPreviews.DecimalTextBox_PreviewTextInput);
			HeightTextBox.AddPreviewTextHandler(TextRegexPreviews.DecimalTextBox_PreviewTextInput);
		}
	}
}
