using System.Windows;
using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
 /// <summary>
 ///  Interaction logic for SyranexOutlineButton.xaml
 /// This is an outlined style button that can be used to replace the buttons that we use
 /// throughout the UI. 
 /// </summary>
 public partial class SyranexOutlineButton : Button
 {
  /// <summary>
  /// Wraps TextContent.Text directly; it is not a dependency property, so XAML bindings cannot
  /// target it.
  /// </summary>
  public string ButtonText
  {
   get
   {
    return TextContent.Text;
   }

   set
   {
    TextContent.Text = value;
   }
  }

  public SyranexOutlineButton()
  {
   InitializeComponent();
  }
 }
}
