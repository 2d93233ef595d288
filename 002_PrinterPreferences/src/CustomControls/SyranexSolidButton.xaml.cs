using System.Windows;
using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
 /// <summary>
 /// Interaction logic for SyranexSolidButton.xaml
 /// </summary>
 public partial class SyranexSolidButton : Button
 {
  // Define the dependency property for bindable ButtonText
  public static readonly DependencyProperty ButtonTextProperty =
   DependencyProperty.Register(nameof(ButtonText), typeof(string), typeof(SyranexSolidButton));

  public string ButtonText
  {
   get { return (string)GetValue(ButtonTextProperty); }
   set { SetValue(ButtonTextProperty, value); }
  }

  public SyranexSolidButton()
  {
   InitializeComponent();
   // TextContent binds ButtonText through its DataContext; pointing that at this button keeps it
   // from resolving against an inherited context.
   TextContent.DataContext = this;
  }
 }
}
