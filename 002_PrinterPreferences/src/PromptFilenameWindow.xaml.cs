using System.Windows;

namespace PrinterPreferences
{
    /// <summary>
    /// Asks for the file name of the job being printed. App sets the view model as DataContext;
    /// OK saves the name through SavePromptedFilenameCommand, which also ends the application.
    /// </summary>
    public partial class PromptFilenameWindow : Window
    {
        public PromptFilenameWindow()
        {
            InitializeComponent();
        }
    }
}
