/*
 * Loads the control's markup, then passes text typed into its default-length box through a shared
 * preview handler.
 */
using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
 /// <summary>
 /// Interaction logic for ContinuousLengthOption.xaml
 /// </summary>
 public partial class ContinuousLengthOption : UserControl
 {
  public ContinuousLengthOption()
  {
   InitializeComponent();
   // This must follow InitializeComponent, which creates DefaultLengthTextBox from the markup.
   DefaultLengthTextBox.PreviewTextInput += TextRegexPreviews.DecimalTextBox_PreviewTextInput;
  }
 }
}
