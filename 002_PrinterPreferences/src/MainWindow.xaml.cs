/*
 * Places the preferences window at the top-left corner of the print dialog whose handle the App
 * holds, fixes its size, and exposes the tab control held in row 1, column 0 of MainGrid.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PrinterPreferences
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public TabControl PrinterTabControl
        {
            get
            {
                // Cast throws if it reaches a child that is not a TabControl before the match, and
                // First throws if no child sits at row 1, column 0.
                return MainGrid.Children.Cast<TabControl>()
                    .Where(ele => Grid.GetRow(ele) == 1 && Grid.GetColumn(ele) == 0)
                    .First();
            }
            // Setting adds another child without removing the one already there, so the getter
            // keeps returning the first one placed in that cell.
            set
            {
                Grid.SetRow(value, 1);
                Grid.SetColumn(value, 0);
                MainGrid.Children.Add(value);
            }
        }

        public MainWindow()
        {
            App.Log?.LogMsg(LogLevels.Production, "Main Window Starting...");
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.ResizeMode = ResizeMode.NoResize;
            var dialog = ((App)App.Current).hPrintDialog;
            // The position is taken from the dialog's screen rectangle before InitializeComponent,
            // and resizing is switched off.
            User32Proxy.GetWindowRect(dialog, out User32Proxy.RECT rect);
            this.Left = rect.Left;
            this.Top = rect.Top;

            App.Log?.LogMsg(LogLevels.Production, "Init Components...");
            InitializeComponent();
        }
    }
}
