/*
 * Starts a WPF app that shows either a printer preferences window or a filename prompt for one
 * printer, driven by the command-line switches --parentWindow, --printerName and --displayWindow.
 * App_Startup builds the view model first, then the shared static ModelConfig and ConfigManager,
 * then the logger, whose path needs the model name. It then takes a per-printer global mutex so
 * only one instance runs for each printer. It disables the calling print dialog while the app is
 * open. CleanUp, run on exit or on an unhandled exception, re-enables that dialog and releases the
 * mutex.
 */
using ModelConfigElements;
using Newtonsoft.Json;
using PrinterPreferences.CustomControls;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using static PrinterPreferences.User32Proxy;

namespace PrinterPreferences
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public IntPtr hPrintDialog { get; private set; }
        public PrinterInfoViewModel ViewModel { get; private set; }
        public const float InchesToMillimeters = 25.4f;
        private const string appGuid = "c0a76b5a-12ab-45c5-b9d9-d693faa6e7b9";
        public static Logger Log;
        public static ModelConfig ModelConfig;
        public static ConfigManager PrinterConfigManager;
        Mutex processMutex;
        bool hasMutex = false;
        private const string PrinterPreferences = nameof(PrinterPreferences);
        private const string PromptFilename = nameof(PromptFilename);
        /// <summary>
        /// Creates the logger at most once and skips it when no model name is known. Each model
        /// gets its own folder under common application data, and each day its own file. Console
        /// output is redirected into this log, which is why CleanUp flushes Console.Out.
        /// </summary>
        public static void InitLogger(string modelName)
        {
            if (Log != null || string.IsNullOrEmpty(modelName))
                return;
            // A failure here is swallowed and may leave Log null; every caller goes through Log?.
            // so the app keeps running without logging.
            try
            {
                Log = new Logger($@"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}\Syranex Corp\NextGen Driver\{modelName}\Logs\PrnPref_{DateTime.Now.ToString("yyyyMMdd")}.log", true);
                Log?.InitLogLevel();
                Log?.LogMsg(LogLevels.Production, $@"App Started");
                Console.SetOut(Log);
            }
            catch (Exception ex) // if logs are connected, do not crash
            {
            }
        }

        /// <summary>
        /// Returns the argument after the first occurrence of key, e.g. ["--printerName","P1"]
        /// gives "P1". It returns an empty string when the key is absent or is the last argument.
        /// </summary>
        private string GetCommandLineArg(StartupEventArgs e, string key)
        {
            if (e.Args.Contains(key))
            {
                var args_index = Array.IndexOf(e.Args, key);
                if (e.Args.Length > args_index + 1)
                {
                    return e.Args[args_index + 1];
                }
            }
            return string.Empty;
        }
        #region Mutex
        /// <summary>
        /// Returns whether or not there are other instances of PrinterPreferences for this printer
        /// A mutex is created with the form  "Global/[printerName]-c0a76b5a-12ab-45c5-b9d9-d693faa6e7b9"
        /// </summary>
        private bool IsAnotherInstanceOpen(string printerName)
        {
            // Backslashes are replaced because only the Global\ prefix may contain one in a kernel
            // object name; "\\srv\P1" becomes "Global\__srv_P1-" followed by appGuid.
            string mutexName;
            if (printerName.Contains("\\"))
            {
                var printerNameMutexString = printerName.Replace('\\', '_');
                mutexName = "Global\\" + printerNameMutexString + "-" + appGuid;
            }
            else
            {
                mutexName = "Global\\" + printerName + "-" + appGuid;
            }

            processMutex = new Mutex(false, mutexName);
            // A zero timeout tests ownership without blocking; failure means another process
            // already holds the mutex for this printer. The app then requests shutdown and brings
            // every other process with the same name to the foreground.
            if (!processMutex.WaitOne(0, false))
            {
                Application.Current.Shutdown();
                Log?.LogMsg(LogLevels.Production, $@"Mutex Not Acquired. Shutting Down ...");
                foreach (var process in Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName))
                {
                    if (process.Id != Process.GetCurrentProcess().Id)
                    {
                        SetForegroundWindow(process.MainWindowHandle);
                    }
                }

                return false;
            }
            Log?.LogMsg(LogLevels.Production, $@"Mutex Acquired");
            // hasMutex gates both showing the window in App_Startup and releasing the mutex in
            // CleanUp.
            hasMutex = true;
            return true;
        }
        #endregion Mutex
        private void OpenPrinterPreferences()
        {
            var mainwindow = new MainWindow();
            mainwindow.PrinterTabControl = new UniversalTabControl();
            MainWindow = mainwindow;
            MainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        private void OpenPromptFilename()
        {
            var promptWindow = new PromptFilenameWindow();
            MainWindow = promptWindow;
            MainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        private void App_Startup(object sender, StartupEventArgs e)
        {
            DispatcherUnhandledException += PrinterPreferences_DispatcherUnhandledException;
            #region Get Parent window if it exists
            hPrintDialog = IntPtr.Zero;
            string parentIntPtrString = GetCommandLineArg(e, "--parentWindow");
            if (parentIntPtrString != string.Empty)
            {
                // The parent window handle arrives as hexadecimal text, e.g. "1A2B" becomes
                // 0x1A2B.
                hPrintDialog = (IntPtr)Convert.ToInt32(parentIntPtrString, 16);
            }
            #endregion Parent window

            #region Printer Name and Model Config
            string printerName = GetCommandLineArg(e, "--printerName");
            // The view model loads the printer's model, and its PrinterModel names the log folder
            // in InitLogger below.
            ViewModel = new PrinterInfoViewModel(printerName, Log);
            ModelConfig = ViewModel.ModelConfig;
            PrinterConfigManager = new ConfigManager(ModelConfig);
            InitLogger(ViewModel.Model.PrinterModel);
            Log?.LogMsg(LogLevels.Production, $"Printer Name: {printerName}");
            #endregion

            string displayWindow = GetCommandLineArg(e, "--displayWindow");
            if (displayWindow != string.Empty)
            {
                Log?.LogMsg(LogLevels.Production, $@"Opening {displayWindow}...");
            }

            #region Language
            var language = System.Globalization.CultureInfo.CurrentUICulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = language;
                System.Threading.Thread.CurrentThread.CurrentUICulture = language;
            }
            catch
            {
                Log?.LogMsg(LogLevels.Production, $@"Error setting language to " + language?.NativeName);
            }
            #endregion

            // Shutdown was already requested inside IsAnotherInstanceOpen, so startup just stops
            // here.
            if (!IsAnotherInstanceOpen(printerName))
            {
                Log?.LogMsg(LogLevels.Production, $@"Another instance is already open for printer: [{printerName}]. Exiting ...");
                return;
            }

            // The dialog and its first child stay disabled until CleanUp re-enables them, which
            // makes this window behave modally over another process's dialog.
            if (hPrintDialog != IntPtr.Zero)
            {
                // Disable the window until PrinterPreferences closes
                User32Proxy.EnableWindow(GetWindow(hPrintDialog, GetWindowType.GW_CHILD), false);
                User32Proxy.EnableWindow(hPrintDialog, false);
            }

            // nameof makes the expected values the literal strings "PrinterPreferences" and
            // "PromptFilename"; an empty or unknown value opens preferences.
            switch (displayWindow)
            {
                case PrinterPreferences:
                    OpenPrinterPreferences();
                    break;
                case PromptFilename:
                    OpenPromptFilename();
                    break;
                default:
                    OpenPrinterPreferences();
                    break;
            }
            if (hasMutex)
            {
                MainWindow.DataContext = ViewModel;
                MainWindow.Show();
                // A zero handle after Show means the process has no usable main window. For the
                // prompt, the saved filename is cleared and saved; otherwise the app shuts down.
                if (Process.GetCurrentProcess().MainWindowHandle == IntPtr.Zero)
                {
                    Log?.LogMsg(LogLevels.Production, $@"Main Window Handle is Zero. Exiting ...");
                    if (displayWindow == PromptFilename)
                    {
                        // Clear printer's flag so if it crashes the next print shows the prompt again
                        ViewModel.Model.PromptedFilename = "";
                        ViewModel.SavePromptedFilenameCommand.Execute(null);
                    }
                    else
                    {
                        Application.Current.Shutdown();
                    }
                }
                if (MainWindow.WindowState == WindowState.Minimized)
                {
                    MainWindow.WindowState = WindowState.Normal;
                }
                MainWindow.Activate();
                // Setting Topmost on and then off raises the window above others without pinning
                // it there.
                MainWindow.Topmost = true;
                MainWindow.Topmost = false;
                MainWindow.Focus();
            }
        }

        /// <summary>
        /// Logs the crash and restores the parent dialog and mutex. Handled is left unset, so WPF
        /// still treats the exception as unhandled.
        /// </summary>
        private void PrinterPreferences_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Log?.LogMsg(LogLevels.Panic, $@"App Crashed...");
            Log?.LogMsg(LogLevels.Panic, $@"{e.Exception}");
            CleanUp();
        }
        private void App_Exit(object sender, EventArgs e)
        {
            Log?.LogMsg(LogLevels.Production, $@"App Exiting...");
            CleanUp();
        }
        /// <summary>
        /// Shared by App_Exit and the crash handler. It undoes what App_Startup did: it re-enables
        /// and reactivates the parent dialog, and releases the mutex only if it was acquired.
        /// Flushing pushes buffered console output into the log file.
        /// </summary>
        private void CleanUp()
        {
            if (hPrintDialog != IntPtr.Zero)
            {
                User32Proxy.EnableWindow(GetWindow(hPrintDialog, GetWindowType.GW_CHILD), true);
                User32Proxy.EnableWindow(hPrintDialog, true);
                User32Proxy.SetForegroundWindow(hPrintDialog);
                User32Proxy.SetActiveWindow(hPrintDialog);
            }
            if (hasMutex)
            {
                processMutex.ReleaseMutex();
            }
            Console.Out.Flush();
        }
    }

}
