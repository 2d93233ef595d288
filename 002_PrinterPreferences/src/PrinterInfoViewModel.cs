/*
 * Loads one printer's driver-layer settings into a bindable PrinterInfoModel, refreshes them over
 * bidi in the background, and writes them back when the user saves. The constructor opens a
 * spooler handle and reads the driver info to learn the printer model. It then picks a
 * ModelConfig, whose feature flags gate every load, reload and save block, opens the driver
 * handle, does a synchronous load, snapshots the model and starts an asynchronous refresh. Refresh
 * requests from the constructor and the commands share one in-flight native call, and the busy
 * overlay appears only when that call is slow. Saving compares each written property against the
 * snapshot to send change analytics. Save, prompted-file save and exit each close both handles and
 * shut the application down.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.IO;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using PrinterPreferences.Windows;
using System.Collections;
using System.Globalization;
using System.Diagnostics;
using System.Windows.Documents;
using System.Windows.Media;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using ModelConfigElements;
using System.Threading.Tasks;
using System.Text;
using System.Collections.Generic;
using System.Windows.Annotations;
using static ModelConfigElements.ModelConfig;
using System.Reflection;
using Microsoft.Win32;
using com.Microsoft.Windows;

namespace PrinterPreferences
{
    /// <summary>
    /// Exposes the model and ICommand properties to a WPF view. It raises PropertyChanged only for
    /// its own busy and availability flags; changes to model values reach the view through the
    /// model itself.
    /// </summary>
    public class PrinterInfoViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Plain C# object containing the one-dimensional list of settings/properties displayed by the view and bound to from the view.
        /// </summary>
        private PrinterInfoModel model;
        /// <summary>
        /// Copy of model taken right after the synchronous load and again after the asynchronous
        /// bidi load. CheckAndSendChangedSettingAnalytic compares each saved property against it,
        /// so only edits made after that point are reported as changes.
        /// </summary>
        private PrinterInfoModel modelSnapshot;

        /// <summary>
        /// Custom one-dimensional data structure used to manipulate all UI elements for each printer model.
        /// A given property defined in the Model Config can be
        ///     available
        ///     set only,
        ///     printer settings and bidi read/use, such that bidi overrides driver settings,
        ///     driver settings and bidi read/use, such that driver settings overrides bidi,
        ///     or hidden from the user.
        /// </summary>
        public ModelConfig ModelConfig;

        /// <summary>
        /// Stays IntPtr.Zero when OpenPrinter fails in InitPrinterHandle; GetDriverInfo and every
        /// close path still pass it on as is.
        /// </summary>
        private IntPtr printerHandle; // print spooler handle to target printer
        private WinspoolProxy.PrinterDefaults printerDefaults;

        private IntPtr driverPrinterHandle; // native class memory handle to access GetSetPrinterSettings driver layer.

        /// <summary>
        /// Created once per view-model instance and attached to every analytic this class sends, so
        /// all events from one window session share the same id.
        /// </summary>
        private Guid viewId;

        /// <summary>
        /// Each command field starts null and is created on the first read of its property; later
        /// reads return the same instance, so bindings keep one command object.
        /// </summary>
        private ICommand loadPrinterInfo;
        private ICommand savePrinterInfo;
        private ICommand refreshSupply;
        private ICommand reloadPrinterSettings;
        private ICommand savePromptedFilename;
        private ICommand launchThirdPartyLicensesWindow;
        private ICommand launchBpu;
        private ICommand launchPrinterWebpage;
        private ICommand launchZplFileBrowseDialog;
        private ICommand launchDiagnosticFolderBrowseDialog;
        private ICommand exit;

        /// <summary>
        /// Name of the subfolder inside the user-chosen output folder that
        /// CleanupDiagnosticStagingFolder deletes after a timed-out diagnostic process is killed.
        /// </summary>
        private const string DiagnosticStagingFolderName = ".Syranex_Support_staging";
        /// <summary>
        /// 120000 ms is two minutes; RunDiagnosticProcessAsync waits this long for the diagnostic
        /// executable before killing it.
        /// </summary>
        private const int DiagnosticProcessTimeoutMs = 120000;
        /// <summary>
        /// Exit code 0 maps to a Success report. Code 2 maps to PartialSuccess, and every other
        /// code, including the -1 returned for a start failure or timeout, maps to Failed.
        /// </summary>
        private const int DiagnosticExitCodeSuccess = 0;
        private const int DiagnosticExitCodePartialSuccess = 2;
        /// <summary>
        /// Written only by ValidateIpAddressesAsync and read by CanLaunchPrinterWebpage and
        /// LaunchPrinterWebpage. They start false, so the webpage command stays disabled until a
        /// ping succeeds.
        /// </summary>
        private bool printerIpAddressEthernetReachable;
        private bool printerIpAddressWifiReachable;
        /// <summary>
        /// True while a refresh has run past the overlay delay. The caller that awaited the refresh
        /// clears it, because RefreshWithOverlayAsync only sets it.
        /// </summary>
        private bool isBidiRefreshing;

        /// <summary>
        /// The setter swaps the model without raising PropertyChanged, and modelSnapshot is not
        /// updated with it.
        /// </summary>
        public PrinterInfoModel Model
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// Bound to the busy overlay. The setter compares first, so repeated assignments of the
        /// same value raise no event.
        /// </summary>
        public bool IsBidiRefreshing
        {
            get
            {
                return isBidiRefreshing;
            }
            set
            {
                if (isBidiRefreshing != value) // Only update if the value has changed
                {
                    isBidiRefreshing = value;
                    OnPropertyChanged(nameof(IsBidiRefreshing)); // Notify that the IsBidiRefreshing property has changed
                }
            }
        }

        /// <summary>
        /// Starts true so that bidi-only controls are not greyed out before the first refresh has
        /// reported anything.
        /// </summary>
        private bool bidiAvailable = true;

        // True if the last printer refresh succeeded. When false, bidi-only
        // controls (e.g. the "bidirectional / printer-managed" settings) are
        // greyed out by their bindings; user-editable settings stay interactive.
        public bool BidiAvailable
        {
            get { return bidiAvailable; }
            set
            {
                if (bidiAvailable != value)
                {
                    bidiAvailable = value;
                    OnPropertyChanged(nameof(BidiAvailable));
                }
            }
        }

        /// <summary>
        /// Backing field for the diagnostic overlay flag. LaunchDiagnosticFolderBrowseDialogAsync
        /// sets it before starting the process and clears it in a finally block.
        /// </summary>
        private bool isDiagnosticRunning;

        /// <summary>
        /// True while the diagnostic (driver log collection) process is running.
        /// Used to show the "please wait" overlay while the collection completes.
        /// </summary>
        public bool IsDiagnosticRunning
        {
            get
            {
                return isDiagnosticRunning;
            }
            set
            {
                if (isDiagnosticRunning != value)
                {
                    isDiagnosticRunning = value;
                    OnPropertyChanged(nameof(IsDiagnosticRunning));
                }
            }
        }

        /// <summary>
        /// Reads App.Log on every access. It may be null, which is why every logging call here uses
        /// ?.
        /// </summary>
        private Logger Log { get { return App.Log; } }

        // Global interface between MVVM Properties and a given printer's settings.
        public string PrinterName
        {
            get
            {
                return model.PrinterName;
            }
            set
            {
                model.PrinterName = value;
            }
        }

        /// <summary>
        /// View model for the printer preferences window.
        /// Constructs the Model data structure and creates a handle to the driver-layer GetSetPrinterSettings
        /// memory and loads all necessary printer settings from it.
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="log"></param>
        public PrinterInfoViewModel(string printerName, Logger log)
        {
            // Construct the modal model and modelSnapshot to start as blank initialized settings so we can run change detection.
            model = new PrinterInfoModel();
            // Both models start blank so that the later CopyAllTo calls overwrite every property
            // of the snapshot with the loaded values.
            modelSnapshot = new PrinterInfoModel();

            this.PrinterName = printerName;
            viewId = Guid.NewGuid(); // For analytics so we can distinguish between multiple printer preferences instances.

            // Fallback ranges. The energy range is replaced in LoadPrinterInfo when
            // FEATURE_PRINT_ENERGY is on, and the speed range is replaced in RefreshSupply when
            // FEATURE_PRINT_SPEED is on. Models without those features keep these numbers.
            model.MinEnergySetting = -100;
            model.MaxEnergySetting = 100;
            model.MinSpeedSetting = 1000;
            model.MaxSpeedSetting = 12000;

            // Construct the printer info model for this view.
            InitPrinterHandle();

            // Must run after InitPrinterHandle because it queries the spooler through
            // printerHandle. It fills model.PrinterModel, which the logger setup and the
            // ModelFactory lookup below both need.
            GetDriverInfo();

            // The logger is initialised per printer model, so logging before this point goes
            // through whatever App.Log held before.
            App.InitLogger(model.PrinterModel);

            // Find model config and initialize references.
            if (ModelFactory.GetModelType(model.PrinterModel) != null)
            {
                // ModelConfig is assigned only in this branch. LoadPrinterInfo, RefreshSupply,
                // ReloadPrinterSettings and SavePrinterInfo all read its flags.
                ModelConfig = ModelFactory.GetModel(model.PrinterModel);
            }
            else
            {
                App.Log?.LogMsg(LogLevels.Production, "Model Config Not Found");
                // Returns without opening the driver handle, loading settings, taking a snapshot
                // or starting a refresh. The model then holds only the driver info and the default
                // ranges above.
                return;
            }

            // Hook up the driver layer to the view and load the printer's GDI DEVMODE settings.
            LibPartnerProxy.LibBindDevice(printerName); // This informs the service when we are opening this printer.
            // The handle is opened after LibBindDevice and before the first load; every driver get
            // and set below depends on it.
            this.driverPrinterHandle = DriverProxy.OpenSyranexPrinter(printerName);

            // Initial load.
            LoadPrinterInfo(refreshFromPrinter: false);

            // Baseline for change analytics. It is taken before the asynchronous refresh, which
            // retakes it once bidi values have been merged in.
            Ext.CopyAllTo<PrinterInfoModel>(this.model, this.modelSnapshot); // Save a snapshot to compare on Save

            // Not awaited, so the constructor returns while the refresh runs. LoadPrinterInfoAsync
            // catches and logs its own exceptions, and the shared refresh task means a Refresh
            // click in the meantime joins this call instead of starting another.
            LoadPrinterInfoAsync(); // Launch asynchronous bidi refresh call to update for latest settings, labels, and other settings.
        }

        /// <summary>
        /// Load PerfCutter sub UI settings from the driver model's CutOption setting.
        /// </summary>
        /// <param name="cutOption"></param>
        private void LoadPerfCutterSettings(CutOptions cutOption)
        {
            // Splits the driver's single CutOption into the perf-cutter UI's option, cut type and
            // interval. NoCut and PerfAndFullCutAfterSet leave the cut type untouched. EndOfPage
            // becomes CutAfterSet with FullCut and an interval of 1, meaning a cut after every
            // page. Values outside these cases are only logged and change nothing.
            switch (cutOption)
            {
                case CutOptions.NoCut:
                    model.PerfCutterOption = PerfCutterOptions.Never;
                    break;
                case CutOptions.EndOfPage:
                    model.PerfCutterOption = PerfCutterOptions.CutAfterSet;
                    model.PerfCutterCutType = PerfCutterCutTypes.FullCut;
                    // This overwrites any interval read earlier, which is why callers read
                    // PerfCutAfterSetInterval before calling this method and not after.
                    model.PerfCutAfterSetInterval = 1;
                    break;
                case CutOptions.EndOfJob:
                    model.PerfCutterOption = PerfCutterOptions.EndOfJob;
                    model.PerfCutterCutType = PerfCutterCutTypes.FullCut;
                    break;
                case CutOptions.PerfCutEndOfJob:
                    model.PerfCutterOption = PerfCutterOptions.EndOfJob;
                    model.PerfCutterCutType = PerfCutterCutTypes.PerfCut;
                    break;
                case CutOptions.CutAfterSet:
                    model.PerfCutterOption = PerfCutterOptions.CutAfterSet;
                    model.PerfCutterCutType = PerfCutterCutTypes.FullCut;
                    break;
                case CutOptions.PerfCutAfterSet:
                    model.PerfCutterOption = PerfCutterOptions.CutAfterSet;
                    model.PerfCutterCutType = PerfCutterCutTypes.PerfCut;
                    break;
                case CutOptions.PerfAndFullCutAfterSet:
                    model.PerfCutterOption = PerfCutterOptions.PerfAndFullCutAfterSet;
                    break;
                default:
                    this.Log?.LogMsg(LogLevels.Production, "Received unexpected CutOption for perf-cutter.");
                    break;
            }
        }

        #region Window plumbing

        public ICommand LaunchThirdPartyLicensesWindowCommand
        {
            get
            {
                if (launchThirdPartyLicensesWindow == null)
                    launchThirdPartyLicensesWindow = new RelayCommand(param => this.LaunchThirdPartyLicensesWindow(param));

                return launchThirdPartyLicensesWindow;
            }
        }

        /// <summary>
        /// Link window to show third-party copyright licenses.
        /// </summary>
        /// <param name="ownerWindow"></param>
        void LaunchThirdPartyLicensesWindow(object ownerWindow)
        {
            // The command parameter becomes the owner only if it is a Window; otherwise the as
            // cast yields null and the dialog opens without an owner.
            new ThirdPartyLicenseWindow() { Owner = ownerWindow as Window, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
        }

        #endregion

        #region Load

        public ICommand LoadPrinterInfoCommand
        {
            get
            {
                if (loadPrinterInfo == null)
                {
                    // The command discards the Task returned by LoadPrinterInfoAsync. Failures are
                    // therefore only visible through that method's own logging.
                    loadPrinterInfo = new RelayCommand(param => this.LoadPrinterInfoAsync());
                }
                return loadPrinterInfo;
            }
        }

        /// <summary>
        /// Load initial view properties from the printer.
        /// </summary>
        /// <param name="refreshFromPrinter"></param>
        private void LoadPrinterInfo(bool refreshFromPrinter = true)
        {
            // The same out variable receives the read probe's error and is then overwritten by the
            // write probe. The disk-permission log line below reports only the write probe's code.
            int permSetterResult = 0;
            model.HasReadPermissions = DriverProxy.CheckPrinterSettingsReadPermissions(this.driverPrinterHandle, out permSetterResult);

            // Check write permissions on the driver settings and administer rights on the spooler.
            bool hasWritePermissions = DriverProxy.CheckPrinterSettingsWritePermissions(this.driverPrinterHandle, out permSetterResult);

            int adminProbeError = 0;
            // Probes whether the spooler grants administer rights on this printer by name. This is
            // separate from the driver-layer write check above.
            bool adminProbeHasAdmin = WinspoolProxy.CanAdministerPrinter(model.PrinterName, out adminProbeError);
            if (!adminProbeHasAdmin)
            {
                this.Log?.LogMsg(LogLevels.Production, $"Admin probe failed for [{model.PrinterName}] (error {adminProbeError}); UI will be read-only.");
            }
            else
            {
                this.Log?.LogMsg(LogLevels.Production, $"Admin probe succeeded for [{model.PrinterName}]");
            }

            if (!hasWritePermissions)
            {
                this.Log?.LogMsg(LogLevels.Production, $"Disk permissions probe failed for [{model.PrinterName}] (error {permSetterResult}); UI will be read-only.");
            }
            else
            {
                this.Log?.LogMsg(LogLevels.Production, $"Disk permissions probe succeeded for [{model.PrinterName}]");
            }

            // Editing is allowed only when both the driver write probe and the spooler admin probe
            // pass. Both bools are already computed, so the non-short-circuit & makes no
            // difference here.
            model.HasSetPermissions = hasWritePermissions & adminProbeHasAdmin;

            // Load any required time values
            this.model.CurrentYear = DateTime.Now.Year.ToString();

            // Load general printer settings
            this.model.PageOrientation = (PageOrientations)this.GetEnumSetting(MetricNames.PrefOrientation, (int)PageOrientations.Portrait);

            // A failed read returns false, which selects the same unit as a stored false.
            bool displayMetricUnits = this.GetBooleanSetting(MetricNames.DisplayMetricUnits);
            // false becomes 0 and true becomes 1, and the number is cast straight to
            // MeasurementUnits. SavePrinterInfo writes true back only when DisplayUnit is
            // Millimeters.
            this.model.DisplayUnit = (MeasurementUnits)Convert.ToUInt32(displayMetricUnits);

            // Append suffix labels for measurement UI fields.
            if (this.model.DisplayUnit == MeasurementUnits.Millimeters)
            {
                // If DisplayUnit is neither Millimeters nor Inches, DisplayUnitString keeps
                // whatever value it already had.
                this.model.DisplayUnitString = PrinterPreferences.Properties.Resources.Millimeters;
            }
            else if (this.model.DisplayUnit == MeasurementUnits.Inches)
            {
                this.model.DisplayUnitString = PrinterPreferences.Properties.Resources.Inches;
            }

            // String reads fall back to an empty string when the driver reports an error, so a
            // disconnected printer shows blank firmware, serial and address fields. These IP
            // addresses are also what ValidateIpAddressesAsync later pings.
            this.model.PrinterFWVersion = this.GetStringSetting(MetricNames.FirmwareVersion);
            this.model.SerialNumber = this.GetStringSetting(MetricNames.PrinterSerialNumber);
            this.model.IpAddressEthernet = this.GetStringSetting(MetricNames.IpAddressEthernet);
            this.model.IpAddressWifi = this.GetStringSetting(MetricNames.IpAddressWifi);
            this.model.IpAddressPort = this.GetStringSetting(MetricNames.IpAddressPort);
            this.model.IsEthernetConnected = this.GetBooleanSetting(MetricNames.IsEthernetConnected);
            this.model.IsWifiConnected = this.GetBooleanSetting(MetricNames.IsWifiConnected);
            // Depends on model.PrinterModel, filled earlier by GetDriverInfo; an empty model name
            // falls through to the formatted default name.
            this.model.PrinterMarketName = this.GetPrinterFriendlyString(this.model.PrinterModel);
            this.model.DoCollate = this.GetBooleanSetting(MetricNames.Collate);

            // An unreadable setting yields 0, which is then cast to PclId.
            this.model.PrinterPCL = (PclId)this.GetEnumSetting(MetricNames.PrinterPCL);

            /*
             * Load per-model specific UI features. Also not typically set by Bidi.
             */
            if (ModelConfig.FEATURE_CUT_OPTIONS == true)
            {
                // Each feature flag is compared with == true, so a null flag behaves like false
                // and its whole block is skipped. Fields in skipped blocks keep their blank-model
                // values.
                this.model.CutOption = (CutOptions)this.GetEnumSetting(MetricNames.CutOption);
                this.model.CutAfterSetInterval = this.GetIntegerSetting(MetricNames.CutAfterSetInterval);
            }

            if (ModelConfig.FEATURE_MIRROR_PRINT == true)
            {
                this.model.DoMirror = this.GetBooleanSetting(MetricNames.MirrorPrint);
            }

            if (ModelConfig.FEATURE_REVERSE_ORDER == true)
            {
                this.model.DoReverse = this.GetBooleanSetting(MetricNames.ReversePrint);
            }

            if (ModelConfig.FEATURE_INKJET_PRINTER == true)
            {
                // The print mode index is cast to uint; a failed read gives 0. RefreshSupply reads
                // it again after loading the list of available qualities.
                this.model.PrintMode = (uint)this.GetIntegerSetting(MetricNames.PrintModeIndex);
            }

            if (ModelConfig.FEATURE_CUSTOM_PAGE_SIZE == true)
            {
                // Width and height are read as raw integers from the driver, in whatever unit the
                // driver stores them; no conversion happens here or on save.
                this.model.CustomSupplyWidth = this.GetIntegerSetting(MetricNames.CustomPageWidth);
                this.model.CustomSupplyHeight = this.GetIntegerSetting(MetricNames.CustomPageHeight);
            }

            if (ModelConfig.FEATURE_HANDHELD_ROLL_PRINTER == true)
            {
                // Start-print mode defaults to true when the driver read fails. This block reads
                // the same width and height keys as the custom page size block, so a model with
                // both flags simply reads them twice.
                this.model.DoStartPrint = this.GetBooleanSetting(MetricNames.StartPrintMode, defaultValue: true);
                this.model.CustomSupplyWidth = this.GetIntegerSetting(MetricNames.CustomPageWidth);
                this.model.CustomSupplyHeight = this.GetIntegerSetting(MetricNames.CustomPageHeight);
            }

            if (ModelConfig.FEATURE_PRINT_ENERGY == true)
            {
                // A zero step is replaced by 1 so that the divisions below cannot divide by zero.
                this.model.EnergyStep = this.GetIntegerSetting(MetricNames.PrintEnergyStep);

                if (this.model.EnergyStep == 0)
                {
                    this.model.EnergyStep = 1;
                }

                // Energy limits and value are kept in steps. For example, with min -50, max 50,
                // energy 23 and step 5, the model gets -10, 10 and 4, because integer division
                // truncates toward zero. SavePrinterInfo multiplies back, so the 4 is saved as 20.
                this.model.MinEnergySetting = this.GetIntegerSetting(MetricNames.MinPrintEnergy) / this.model.EnergyStep;
                this.model.MaxEnergySetting = this.GetIntegerSetting(MetricNames.MaxPrintEnergy) / this.model.EnergyStep;

                this.model.EnergySetting = this.GetIntegerSetting(MetricNames.PrintEnergy) / this.model.EnergyStep;
            }

            if (ModelConfig.FEATURE_SET_BY_PRINTER == true)
            {
                this.model.UsePrinterSettings = this.GetBooleanSetting(MetricNames.UsePrinterSettings);
            }

            if (ModelConfig.FEATURE_USE_BIDI_DPI == true)
            {
                // Uses the config's default X resolution, or 300 when the config leaves it unset.
                this.model.ModelConfigDefaultDpi = ModelConfig.DEFAULT_PRINTER_RENDER_XDPI.GetValueOrDefault(300);

                // The override and the bidi-reported DPI are kept side by side; only the override
                // is written back on save.
                this.model.PrintheadDpiOverride = this.GetIntegerSetting(MetricNames.PrintheadDpiOverride);
                this.model.BidiReportedDpi = this.GetIntegerSetting(MetricNames.XDpi);
            }

            if (ModelConfig.FEATURE_BITMAP_OFFSETS == true)
            {
                // Signed driver offsets are split into a magnitude and a direction for the UI. For
                // example, X = -12 becomes 12 Left, while X = 0 or 7 becomes Right.
                // SavePrinterInfo negates the value again for Left.
                int horizontalOffset = this.GetIntegerSetting(MetricNames.BitmapXOffset);
                this.model.HorizontalOffset = Math.Abs(horizontalOffset);
                if (horizontalOffset < 0)
                {
                    this.model.HorizontalOffsetDirection = OffSetDirection.Left;
                }
                else
                {
                    this.model.HorizontalOffsetDirection = OffSetDirection.Right;
                }

                // For the vertical offset, a negative value means Top and zero or positive means
                // Bottom. -3 loads as 3 Top and is saved back as -3.
                int verticalOffset = this.GetIntegerSetting(MetricNames.BitmapYOffset);
                this.model.VerticalOffset = Math.Abs(verticalOffset);
                if (verticalOffset < 0)
                {
                    this.model.VerticalOffsetDirection = OffSetDirection.Top;
                }
                else
                {
                    this.model.VerticalOffsetDirection = OffSetDirection.Bottom;
                }
            }

            // Runs for any support level other than NoSupport. Two driver booleans collapse into
            // three choices; StoreToFile false gives PrintDirectly even if the persist flag is
            // true.
            if (ModelConfig.FEATURE_STORE_TO_FILE != ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport)
            {
                bool storeToFilePersistOption = this.GetBooleanSetting(MetricNames.StoreToFilePersist);
                bool storeToFileOption = this.GetBooleanSetting(MetricNames.StoreToFile);

                if (storeToFileOption)
                {
                    if (storeToFilePersistOption)
                    {
                        this.model.DoStoreToFile = StoretoFileOption.AlwaysStoreToFile;
                    }
                    else
                    {
                        this.model.DoStoreToFile = StoretoFileOption.StoreToFileNextJob;
                    }
                }
                else
                {
                    this.model.DoStoreToFile = StoretoFileOption.PrintDirectly;
                }
            }

            if (ModelConfig.FEATURE_POST_PRINT_ACCESSORIES == true)
            {
                // The accessory and peel option are read from the driver settings here;
                // ReloadPrinterSettings later re-reads them, from the on-printer keys when printer
                // settings are in use.
                this.model.CurrentPostPrintAccessory = (PostPrintAccessories)this.GetEnumSetting(MetricNames.PostPrintAccessory);
                PeelOptions peelOption = (PeelOptions)this.GetEnumSetting(MetricNames.PeelOption);
                // Auto-next peel-present is replaced by manual-next whenever the accessory is in
                // PeelMode; ReloadPrinterSettings repeats the same substitution.
                if (this.model.CurrentPostPrintAccessory == PostPrintAccessories.PeelMode && peelOption == PeelOptions.PeelPresentAutoNext)
                {
                    // Tear-Present Auto-Next is not supported by a PA-345
                    peelOption = PeelOptions.PeelPresentManualNext;
                }

                this.model.PeelOption = peelOption;
                if (this.model.CurrentPostPrintAccessory == PostPrintAccessories.PerfCutter)
                {
                    // The interval is read before LoadPerfCutterSettings, which may overwrite it,
                    // for example with 1 for EndOfPage. model.CutOption was loaded above only when
                    // FEATURE_CUT_OPTIONS is on; otherwise it is still the blank-model value.
                    this.model.PerfCutAfterSetInterval = this.GetIntegerSetting(MetricNames.PerfCutAfterSetInterval);
                    // Update the UI fields with all values
                    this.LoadPerfCutterSettings(this.model.CutOption);
                }
            }

            if (ModelConfig.FEATURE_SPOT_COLOR == true)
            {
                // Rebuilds the palette list and its enabled mask before the background mode is
                // read. The background mode falls back to BidiSubstrateColor when it cannot be
                // read.
                LoadRibbonColorSettings();
                this.model.SpotColorBackgroundMode = (SpotColorBackgroundModes)this.GetEnumSetting(MetricNames.SpotColorBackgroundMode, (int)SpotColorBackgroundModes.BidiSubstrateColor);
            }

            /*
             * Load settings that are not typically set with bidi. We'll start by getting the driver setting
             * and afterwards, if bidi is still alive and we are using its values for this printer, we can refresh
             * them from the printer and save it to the drivers.
             */

            var rotationOption = this.GetEnumSetting(MetricNames.AdditionalRotation);

            // Only an exact Rotate180 sets the flag. Any other value, including a failed read that
            // returns 0, leaves DoRotate180 unchanged.
            if (rotationOption == (int)ImageRotation.Rotate180)
            {
                this.model.DoRotate180 = true;
            }

            if (ModelConfig.FEATURE_JOB_NAME_OPTIONS == true)
            {
                // The four job-name settings are read unconditionally within the flag; a missing
                // string becomes an empty string and missing booleans become false.
                this.model.FileNameOption = (FileNameOption)this.GetEnumSetting(MetricNames.FileNameOption);
                this.model.SpecifiedFileName = this.GetStringSetting(MetricNames.SpecifiedFileName);
                this.model.AppendFileNameCounter = this.GetBooleanSetting(MetricNames.AppendFileNameCounter);
                this.model.PrependFileNameUserId = this.GetBooleanSetting(MetricNames.PrependFileNameUserId);
            }

            // RefreshSupply in this branch reads whatever the driver currently holds; it does not
            // call the native refresh itself. The constructor passes false, leaving this work to
            // LoadPrinterInfoAsync.
            if (refreshFromPrinter)
            {
                /*
                 * Check to see if the printer is asleep or awake and refresh the supply info from the printer if it is awake.
                 * When this Info view opens then it either means the printer was previous awake, so we can ask it the 
                 * bidi questions, or it was sleeping, so we'll use what was the last known state of the printer in the driver.
                 */
                RefreshSupply(sendAnalytic: false);

                // This line of code must be blocked until after the bidi refresh is complete so the default length reflects the loaded media.
                this.model.DefaultLength = this.GetIntegerSetting(MetricNames.DefaultLengthContinuousMedia);
            }
        }

        /// <summary>
        /// Loads the spot color ribbon palette and the enabled state of each entry.
        /// </summary>
        private void LoadRibbonColorSettings()
        {
            // Cleared first so that a reload does not append duplicate entries to the bound
            // collection.
            model.RibbonColors.Clear();
            int paletteCount = DriverProxy.GetSpotColorPaletteCount();
            // A failed read defaults to -1, which has every bit set, so every palette entry starts
            // enabled when the setting is missing.
            int enabledMask = this.GetIntegerSetting(MetricNames.SpotColorEnabledRibbons, -1);
            for (int index = 0; index < paletteCount; index++)
            {
                int red, green, blue, error;
                // Entries the driver fails to return are skipped. PaletteIndex keeps the palette
                // position, not the list position, so mask bits line up with the palette even when
                // there are gaps.
                var namePtr = DriverProxy.GetSpotColorPaletteEntry(index, out red, out green, out blue, out error);
                if (!DriverProxy.IsSuccess(error))
                {
                    continue;
                }
                // The native string is copied into a managed string first and then released with
                // the driver's own free function.
                var name = Marshal.PtrToStringAnsi(namePtr);
                DriverProxy.FreeString(namePtr);
                // The swatch is formatted as #RRGGBB; for example, red 255, green 128, blue 0
                // gives #FF8000. An enabled mask of 5 (binary 101) enables palette entries 0 and
                // 2.
                var item = new RibbonColorItem
                {
                    PaletteIndex = index,
                    Name = name ?? string.Empty,
                    SwatchColor = $"#{red:X2}{green:X2}{blue:X2}",
                    IsEnabled = (enabledMask & (1 << index)) != 0
                };
                // The handler is attached after IsEnabled was set in the initializer, so loading
                // does not trigger the at-least-one-enabled logic.
                item.PropertyChanged += RibbonColorItem_PropertyChanged;
                model.RibbonColors.Add(item);
            }

            // Rebuilds the mask from the loaded items, so it carries only bits for entries that
            // exist. A stored -1 with three loaded entries becomes 7.
            RefreshRibbonColorsEnabledMask();
        }

        /// <summary>
        /// At-least-one-enabled invariant for the Spot Color Ribbon Set control. If the user tries to
        /// disable the last enabled item, snap it back to enabled. Otherwise refresh the bitmask.
        /// </summary>
        private void RibbonColorItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsEnabled changes affect the mask; other item properties are ignored.
            if (e.PropertyName != nameof(RibbonColorItem.IsEnabled))
            {
                return;
            }

            // The changed item is already false at this point, so Any effectively asks whether
            // some other item is still enabled.
            if (sender is RibbonColorItem changed && !changed.IsEnabled)
            {
                bool hasOtherEnabled = model.RibbonColors.Any(item => item.IsEnabled);
                if (!hasOtherEnabled)
                {
                    // Re-enabling the item restores the previous state, so the mask is left as it
                    // was and the method returns without recomputing it.
                    changed.IsEnabled = true;
                    return;
                }
            }

            RefreshRibbonColorsEnabledMask();
        }

        private void RefreshRibbonColorsEnabledMask()
        {
            // Sets one bit per enabled item at its palette index. For example, enabled items at
            // indexes 1 and 3 give 2 | 8 = 10.
            int mask = 0;
            foreach (var item in model.RibbonColors)
            {
                if (item.IsEnabled)
                {
                    mask |= 1 << item.PaletteIndex;
                }
            }
            model.RibbonColorsEnabledMask = mask;
        }

        /// <summary>
        /// UX Friendly printer name to show in title bar.
        /// </summary>
        /// <returns></returns>
        private string GetPrinterFriendlyString(string modelName)
        {
            // Hyphens become underscores before the resource lookup. A model named AB-12 is looked
            // up as AB_12PrinterFriendlyName, and if that key is missing or empty, the model name
            // is formatted into the DefaultPrinterFriendlyName text.
            string resxKeyName = modelName.Replace("-", "_");
            string printerFriendlyName = Properties.Resources.ResourceManager.GetString(resxKeyName + "PrinterFriendlyName");
            if (string.IsNullOrEmpty(printerFriendlyName))
            {
                printerFriendlyName = string.Format(PrinterPreferences.Properties.Resources.DefaultPrinterFriendlyName, modelName);
            }
            return printerFriendlyName;
        }

        private void CheckAndSendChangedSettingAnalytic(PropertyInfo property)
        {
            // Reads the same property by reflection from the live model and from the snapshot. If
            // either value is null, nothing is sent, so a change from null to a value is not
            // reported.
            var newValue = property.GetValue(this.model);
            var oldValue = property.GetValue(this.modelSnapshot);
            // Equals compares the boxed values, so enums and numbers compare by value. Both values
            // are sent as their ToString text together with the session id.
            if (newValue != null && oldValue != null && !newValue.Equals(oldValue))
            {
                var identifiers = this.model.GetAnalyticsIdentifiers();
                string[] identifiersArray = { AnalyticConsts.NewValue, newValue.ToString(), AnalyticConsts.OldValue, oldValue.ToString(), AnalyticConsts.PrinterPreferencesSessionGuid, viewId.ToString() };
                DriverAnalyticsProxy.DrvSendAnalytics(AnalyticConsts.SettingChanged, property.Name, ref identifiers, identifiersArray, 3, 0);
            }
        }

        #endregion

        #region Save

        public ICommand SavePrinterInfoCommand
        {
            get
            {
                if (savePrinterInfo == null)
                {
                    savePrinterInfo = new RelayCommand(param => this.SavePrinterInfo());
                }
                return savePrinterInfo;
            }
        }

        private void SavePerfCutterSettings()
        {
            // Folds the perf-cutter UI's option and cut type back into one CutOption. For example,
            // CutAfterSet with PerfCut saves PerfCutAfterSet plus PerfCutAfterSetInterval, while
            // FullCut saves CutAfterSet plus CutAfterSetInterval. A cut type outside these cases
            // writes nothing for that option.
            switch (this.model.PerfCutterOption)
            {
                // Convert the separate ui settings into one unified C# driver setting enumeration
                case PerfCutterOptions.EndOfJob:
                    switch (this.model.PerfCutterCutType)
                    {
                        case PerfCutterCutTypes.FullCut:
                            this.SaveEnumSetting(MetricNames.CutOption, (int)CutOptions.EndOfJob);
                            break;
                        case PerfCutterCutTypes.PerfCut:
                            this.SaveEnumSetting(MetricNames.CutOption, (int)CutOptions.PerfCutEndOfJob);
                            break;
                    }
                    break;
                case PerfCutterOptions.CutAfterSet:
                    switch (this.model.PerfCutterCutType)
                    {
                        case PerfCutterCutTypes.FullCut:
                            this.SaveEnumSetting(MetricNames.CutOption, (int)CutOptions.CutAfterSet);
                            this.SaveEnumSetting(MetricNames.CutAfterSetInterval, this.model.CutAfterSetInterval);
                            break;
                        case PerfCutterCutTypes.PerfCut:
                            this.SaveEnumSetting(MetricNames.CutOption, (int)CutOptions.PerfCutAfterSet);
                            this.SaveEnumSetting(MetricNames.PerfCutAfterSetInterval, this.model.PerfCutAfterSetInterval);
                            break;
                    }
                    break;
                case PerfCutterOptions.PerfAndFullCutAfterSet:
                    this.SaveEnumSetting(MetricNames.CutOption, (int)CutOptions.PerfAndFullCutAfterSet);
                    this.SaveEnumSetting(MetricNames.CutAfterSetInterval, this.model.CutAfterSetInterval);
                    this.SaveEnumSetting(MetricNames.PerfCutAfterSetInterval, this.model.PerfCutAfterSetInterval);
                    break;
                case PerfCutterOptions.Never:
                    this.SaveEnumSetting(MetricNames.CutOption, (int)CutOptions.NoCut);
                    break;
            }
        }

        /// <summary>
        /// Writes every setting of the features that this model config enables, commits them to the
        /// driver in one call, then closes the driver and spooler handles and ends the application.
        /// Nothing may use either handle after this. Each write is followed by an analytic that
        /// fires only if the value differs from the snapshot.
        /// </summary>
        void SavePrinterInfo()
        {
            // The model type is fetched once so that each analytic call can look up the matching
            // property by name.
            var t = model.GetType();

            // Each write goes to the driver layer through driverPrinterHandle and is followed by
            // its analytic check. The order matters only where a later block writes a key that an
            // earlier block also wrote.
            this.SaveBooleanSetting(MetricNames.DisplayMetricUnits, model.DisplayUnit == MeasurementUnits.Millimeters);
            CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.DisplayUnit)));

            // The default length is written only for continuous supply whose substrate mode is not
            // Manual. SubstrateMode is loaded only for Open-Core models, so other models keep its
            // blank-model value.
            if (this.model.IsSupplyContinuous && this.model.SubstrateMode != SubstrateMode.Manual) // BSS-11764
            {
                // The default label size for printing only applies to continuous supply.
                this.SaveIntegerSetting(MetricNames.DefaultLengthContinuousMedia, this.model.DefaultLength);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.DefaultLength)));

                // Marks the default length as explicitly set, in addition to writing the value.
                this.SaveBooleanSetting(MetricNames.DefLenContMediaHasBeenSet, true);
            }

            this.SaveEnumSetting(MetricNames.PrefOrientation, (int)this.model.PageOrientation);
            CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.PageOrientation)));

            this.SaveBooleanSetting(MetricNames.Collate, this.model.DoCollate);
            CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.DoCollate)));

            // CutOption is written here from the model; if the perf cutter is the current
            // accessory, SavePerfCutterSettings later overwrites CutOption and its intervals with
            // the remapped values.
            if (this.ModelConfig.FEATURE_CUT_OPTIONS == true)
            {
                this.SaveEnumSetting(MetricNames.CutOption, (int)this.model.CutOption);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.CutOption)));

                this.SaveIntegerSetting(MetricNames.CutAfterSetInterval, this.model.CutAfterSetInterval);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.CutAfterSetInterval)));

                this.SaveIntegerSetting(MetricNames.PerfCutAfterSetInterval, this.model.PerfCutAfterSetInterval);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.PerfCutAfterSetInterval)));
            }

            if (this.ModelConfig.FEATURE_MIRROR_PRINT == true)
            {
                this.SaveBooleanSetting(MetricNames.MirrorPrint, this.model.DoMirror);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.DoMirror)));
            }

            if (this.ModelConfig.FEATURE_REVERSE_ORDER == true)
            {
                this.SaveBooleanSetting(MetricNames.ReversePrint, this.model.DoReverse);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.DoReverse)));
            }

            if (this.ModelConfig.FEATURE_INKJET_PRINTER == true)
            {
                this.SaveIntegerSetting(MetricNames.PrintModeIndex, (int)this.model.PrintMode);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.PrintMode)));
            }

            if (this.ModelConfig.FEATURE_CUSTOM_PAGE_SIZE == true)
            {
                this.SaveIntegerSetting(MetricNames.CustomPageWidth, this.model.CustomSupplyWidth);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.CustomSupplyWidth)));

                this.SaveIntegerSetting(MetricNames.CustomPageHeight, this.model.CustomSupplyHeight);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.CustomSupplyHeight)));
            }

            if (this.ModelConfig.FEATURE_HANDHELD_ROLL_PRINTER == true)
            {
                this.SaveBooleanSetting(MetricNames.StartPrintMode, this.model.DoStartPrint);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.DoStartPrint)));

                // When both the custom-page-size and handheld flags are on, the same width and
                // height keys are written twice with the same values.
                this.SaveIntegerSetting(MetricNames.CustomPageWidth, this.model.CustomSupplyWidth);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.CustomSupplyWidth)));

                this.SaveIntegerSetting(MetricNames.CustomPageHeight, this.model.CustomSupplyHeight);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.CustomSupplyHeight)));
            }

            if (this.ModelConfig.FEATURE_PRINT_ENERGY == true)
            {
                // Converts steps back to the driver's units; for example, 4 steps at a step of 5
                // are saved as 20. The analytic compares step values, not driver units.
                this.SaveIntegerSetting(MetricNames.PrintEnergy, this.model.EnergySetting * this.model.EnergyStep);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.EnergySetting)));
            }

            if (this.ModelConfig.FEATURE_PRINT_SPEED == true)
            {
                // Speed is saved as is, with no step scaling, unlike energy.
                this.SaveIntegerSetting(MetricNames.PrintSpeed, this.model.SpeedSetting);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.SpeedSetting)));
            }

            if (this.ModelConfig.FEATURE_SET_BY_PRINTER == true)
            {
                this.SaveBooleanSetting(MetricNames.UsePrinterSettings, this.model.UsePrinterSettings);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.UsePrinterSettings)));
            }

            if (this.ModelConfig.FEATURE_USE_BIDI_DPI == true)
            {
                this.SaveIntegerSetting(MetricNames.PrintheadDpiOverride, this.model.PrintheadDpiOverride);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.PrintheadDpiOverride)));
            }

            if (this.ModelConfig.FEATURE_POST_PRINT_ACCESSORIES == true)
            {
                this.SaveEnumSetting(MetricNames.PeelOption, (int)this.model.PeelOption);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.PeelOption)));

                this.SaveEnumSetting(MetricNames.PostPrintAccessory, (int)this.model.CurrentPostPrintAccessory);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.CurrentPostPrintAccessory)));

                if (this.model.CurrentPostPrintAccessory == PostPrintAccessories.PerfCutter)
                {
                    // Re-map the perf-cutter overloaded UI setting to the driver's CutOption setting
                    this.SavePerfCutterSettings();
                }
            }

            if (this.ModelConfig.FEATURE_SPOT_COLOR == true)
            {
                // The mask is recomputed from the current items before saving, so it matches the
                // checkboxes even if an earlier update was skipped.
                RefreshRibbonColorsEnabledMask();
                this.SaveIntegerSetting(MetricNames.SpotColorEnabledRibbons, this.model.RibbonColorsEnabledMask);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.RibbonColorsEnabledMask)));

                this.SaveEnumSetting(MetricNames.SpotColorBackgroundMode, (int)this.model.SpotColorBackgroundMode);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.SpotColorBackgroundMode)));
            }

            if (this.ModelConfig.FEATURE_OPEN_CORE == true)
            {
                // If we're Open-Core and bidi-connected, send the commands to set the printer's thermal printing method and label type.
                if (this.ModelConfig.DEFAULT_PRINTER_PCL_ID == ENUM_PCL_ID.AEPP && // Make sure we are launching an Open Core printer
                    this.GetBooleanSetting(MetricNames.IsBidiConnected))
                {
                    // On save we'll update the printer's thermal printing method by asking the printer to set this property on the printer right now.
                    LibPartnerProxy.SendPICLSetRequest(PICLPropertyIds.FirmwareComponent, PICLPropertyIds.SubstratePrinterPropertiesGroup, PICLPropertyIds.OpenCoreThermalPrintingMethod, (uint)model.ThermalPrintMethod);
                    // The printer receives these set requests only when the config's PCL id is
                    // AEPP and the driver reports a bidi connection. The driver settings below are
                    // written either way.
                    LibPartnerProxy.SendPICLSetRequest(PICLPropertyIds.FirmwareComponent, PICLPropertyIds.SubstratePrinterPropertiesGroup, PICLPropertyIds.OpenCoreLabelType, (uint)model.ManualMediaSetting);
                }

                // Save the setup option to the driver.
                this.SaveEnumSetting(MetricNames.ThermalPrintingMethod, (int)this.model.ThermalPrintMethod);
                this.SaveEnumSetting(MetricNames.LabelRollType, (int)this.model.ManualMediaSetting);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.ThermalPrintMethod)));
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.ManualMediaSetting)));
            }

            if (this.ModelConfig.FEATURE_BITMAP_OFFSETS == true)
            {
                // Restores the sign split during load; for example, 12 with Left is saved as -12,
                // and Right or any other direction keeps it positive.
                int temp = this.model.HorizontalOffset;
                if (this.model.HorizontalOffsetDirection == OffSetDirection.Left)
                {
                    temp *= -1;
                }
                this.SaveIntegerSetting(MetricNames.BitmapXOffset, temp);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.HorizontalOffset)));
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.HorizontalOffsetDirection)));

                // A Top direction makes the vertical value negative, mirroring the load rule where
                // a negative Y means Top.
                temp = this.model.VerticalOffset;
                if (this.model.VerticalOffsetDirection == OffSetDirection.Top)
                {
                    temp *= -1;
                }
                this.SaveIntegerSetting(MetricNames.BitmapYOffset, temp);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.VerticalOffset)));
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.VerticalOffsetDirection)));
            }

            if (ModelConfig.FEATURE_STORE_TO_FILE != ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport)
            {
                // Maps the three-way choice back onto the two driver booleans. A value outside the
                // three cases writes neither boolean, but the analytic below still runs.
                switch (this.model.DoStoreToFile)
                {
                    case StoretoFileOption.PrintDirectly:
                        this.SaveBooleanSetting(MetricNames.StoreToFilePersist, false);
                        this.SaveBooleanSetting(MetricNames.StoreToFile, false);
                        break;
                    case StoretoFileOption.StoreToFileNextJob:
                        this.SaveBooleanSetting(MetricNames.StoreToFilePersist, false);
                        this.SaveBooleanSetting(MetricNames.StoreToFile, true);
                        break;
                    case StoretoFileOption.AlwaysStoreToFile:
                        this.SaveBooleanSetting(MetricNames.StoreToFilePersist, true);
                        this.SaveBooleanSetting(MetricNames.StoreToFile, true);
                        break;
                }
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.DoStoreToFile)));
            }

            // DoRotate180 chooses between exactly two rotation values. Saving therefore replaces
            // any other rotation the driver held with Rotate0.
            if (this.model.DoRotate180)
            {
                this.SaveEnumSetting(MetricNames.AdditionalRotation, (int)ImageRotation.Rotate180);
            }
            else
            {
                this.SaveEnumSetting(MetricNames.AdditionalRotation, (int)ImageRotation.Rotate0);
            }

            CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.DoRotate180)));

            if (this.ModelConfig.FEATURE_JOB_NAME_OPTIONS == true)
            {
                this.SaveEnumSetting(MetricNames.FileNameOption, (int)this.model.FileNameOption);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.FileNameOption)));

                // A null file name is written as an empty string by SaveStringSetting.
                this.SaveStringSetting(MetricNames.SpecifiedFileName, this.model.SpecifiedFileName);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.SpecifiedFileName)));

                this.SaveBooleanSetting(MetricNames.AppendFileNameCounter, this.model.AppendFileNameCounter);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.AppendFileNameCounter)));

                this.SaveBooleanSetting(MetricNames.PrependFileNameUserId, this.model.PrependFileNameUserId);
                CheckAndSendChangedSettingAnalytic(t.GetProperty(nameof(model.PrependFileNameUserId)));
            }

            // Commits all the writes above to the driver, then closes the driver handle, then the
            // spooler handle, then ends the application. The two handles are not usable after
            // this.
            DriverProxy.SavePrinterSettings(this.driverPrinterHandle);

            DriverProxy.CloseSyranexPrinter(this.driverPrinterHandle);
            WinspoolProxy.ClosePrinter(this.printerHandle);
            Application.Current.Shutdown();
        }

        #endregion

        #region Refresh Supply

        public ICommand RefeshSupplyCommand
        {
            get
            {
                if (refreshSupply == null)
                {
                    // The command discards the returned task; RefreshSupplyAsync logs its own
                    // failures and restores the busy state in its finally block.
                    refreshSupply = new RelayCommand(
                        param => this.RefreshSupplyAsync());
                }

                return refreshSupply;
            }
        }

        private async Task RefreshSupplyAsync()
        {
            bool waitTimedOut = false;
            try
            {
                // The refresh-click analytic is sent here, before the refresh. That is why the
                // later RefreshSupply call passes sendAnalytic: false, so the click is not counted
                // twice.
                AnalyticsIdentifiers identifiers = this.model.GetAnalyticsIdentifiers();
                DriverAnalyticsProxy.DrvSendAnalytics(AnalyticConsts.LabelRefreshButton, AnalyticConsts.Clicked, ref identifiers, new string[] { AnalyticConsts.PrinterPreferencesSessionGuid, viewId.ToString() }, 1, 0);

                // Joins any refresh already running, for example the constructor's initial load,
                // instead of starting a second native call.
                var refresh = await RefreshOnceAsync();
                waitTimedOut = refresh.WaitTimedOut;
                // A result of 0 counts as success; any other value, including the 1 used for
                // timeouts and exceptions, marks bidi as unavailable.
                bool refreshSucceeded = refresh.Result == 0;

                // Update the bound POCO with new data from the printer. RefreshSupply touches
                // many model properties — marshal the whole block to the UI thread once instead
                // of every assignment.
                await Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    // Re-reads the supply and printer values from the driver after the native
                    // refresh, on the UI thread where the bound model lives.
                    this.RefreshSupply(sendAnalytic: false);
                    this.BidiAvailable = refreshSucceeded;
                });
            }
            catch (Exception ex)
            {
                this.Log?.LogMsg(LogLevels.Production, "RefreshSupplyAsync failed: " + ex.Message);
            }
            finally
            {
                // Clears the overlay only when the shared refresh reported that it engaged the
                // overlay. Every caller that joined the same task receives the same flag, so each
                // one clears it.
                if (waitTimedOut)
                {
                    this.IsBidiRefreshing = false;
                }
                // Makes WPF re-run CanExecute checks now that the refresh has finished.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        // Share an in-flight refresh between simultaneous callers (e.g. the initial
        // LoadPrinterInfoAsync overlapping with the user hitting Refresh) so we don't
        // hammer the printer with duplicate native calls.
        private Task<(int Result, bool WaitTimedOut)> currentRefreshTask;
        /// <summary>
        /// Returns the running refresh task if there is one, otherwise starts a new one. All
        /// concurrent callers await the same result tuple.
        /// </summary>
        private Task<(int Result, bool WaitTimedOut)> RefreshOnceAsync()
        {
            if (currentRefreshTask == null)
            {
                currentRefreshTask = RunAndClearRefreshAsync();
            }
            return currentRefreshTask;
        }

        /// <summary>
        /// Wraps the refresh so that the shared field is cleared when the task finishes.
        /// </summary>
        private async Task<(int Result, bool WaitTimedOut)> RunAndClearRefreshAsync()
        {
            try
            {
                return await RefreshWithOverlayAsync(overlayDelayMs: 500);
            }
            finally
            {
                // Cleared in finally, so a failed or abandoned refresh still lets the next request
                // start a fresh native call.
                currentRefreshTask = null;
            }
        }

        /// <summary>
        /// Call the native refresh function, showing the busy overlay only if it takes
        /// longer than overlayDelayMs (so fast responses don't flicker the UI) and
        /// giving up on it entirely beyond MaxRefreshWaitMs (so a hung bidi loop never
        /// permanently buries the view). The native call keeps running in the background
        /// after we give up; we only log its eventual result.
        /// </summary>
        private const int MaxRefreshWaitMs = 8000;
        /// <summary>
        /// Runs the refresh in two stages: an overlay threshold, then a hard ceiling of
        /// MaxRefreshWaitMs. It returns the native result with the overlay flag, or (1, flag) when
        /// the native call times out or throws.
        /// </summary>
        private async Task<(int Result, bool WaitTimedOut)> RefreshWithOverlayAsync(int overlayDelayMs)
        {
            bool waitTimedOut = false;
            try
            {
                // The native call runs on the thread pool so the UI stays responsive. A zero
                // driver handle yields 1 without calling into the driver.
                var refreshTask = Task.Run(() =>
                    this.driverPrinterHandle == IntPtr.Zero
                        ? 1 /* No printer handle; report failure. */
                        : DriverProxy.RefreshPrinterSettings(this.driverPrinterHandle));

                var fastWin = Task.WhenAny(refreshTask, Task.Delay(overlayDelayMs));
                // Whichever task finishes first decides: if the refresh beats the delay, no
                // overlay is shown and the flag stays false.
                if (await fastWin != refreshTask)
                {
                    // Still running past the overlay threshold — engage the busy state.
                    this.IsBidiRefreshing = true;
                    // Marks that this call engaged the overlay, so the caller knows it must clear
                    // IsBidiRefreshing.
                    waitTimedOut = true;

                    // Remaining budget until the hard ceiling; never go negative.
                    int remainingMs = Math.Max(0, MaxRefreshWaitMs - overlayDelayMs);
                    // With the 500 ms delay used by RunAndClearRefreshAsync, the second wait is
                    // 8000 - 500 = 7500 ms, for 8 seconds in total. A delay larger than the
                    // ceiling gives a second wait of 0.
                    var hardCeiling = Task.WhenAny(refreshTask, Task.Delay(remainingMs));
                    if (await hardCeiling != refreshTask)
                    {
                        // Give up waiting; the native call keeps running and its outcome is only logged.
                        this.Log?.LogMsg(LogLevels.Production, $"Bidi refresh exceeded {MaxRefreshWaitMs}ms; abandoning wait so the UI isn't blocked. Native call left running in the background.");
                        // Attaches a continuation on the default scheduler that only logs how the
                        // abandoned native call ends; its result never reaches the model.
                        _ = refreshTask.ContinueWith(t =>
                        {
                            if (t.IsFaulted)
                            {
                                this.Log?.LogMsg(LogLevels.Production, "Abandoned bidi refresh threw: " + t.Exception?.InnerException?.Message);
                            }
                            else
                            {
                                this.Log?.LogMsg(LogLevels.Troubleshoot, "Abandoned bidi refresh eventually completed.");
                            }
                        }, TaskScheduler.Default);
                        // Reports failure with the overlay flag set, so the caller marks bidi as
                        // unavailable and clears the busy state.
                        return (1, true);
                    }
                }

                // The refresh finished either before the overlay delay or within the hard ceiling.
                int result = await refreshTask;
                // Awaiting the finished task returns its value, or rethrows its exception into the
                // catch below.
                return (result, waitTimedOut);
            }
            catch (Exception refreshException)
            {
                this.Log?.LogMsg(LogLevels.Production, "RefreshPrinterSettings threw: " + refreshException.Message);
                // An exception from the native call becomes result 1. The overlay flag is kept, so
                // the caller still releases the busy state.
                return (1, waitTimedOut);
            }
        }

        /// <summary>
        /// Copies supply, connectivity and bidi-derived values from the driver layer into the
        /// model. It is called on the UI thread after a refresh and ends by running
        /// ReloadPrinterSettings.
        /// </summary>
        private void RefreshSupply(bool sendAnalytic = true)
        {
            int errorCode = 0;

            if (sendAnalytic)
            {
                AnalyticsIdentifiers identifiers = this.model.GetAnalyticsIdentifiers();
                DriverAnalyticsProxy.DrvSendAnalytics(AnalyticConsts.LabelRefreshButton, AnalyticConsts.Clicked, ref identifiers, new string[] { AnalyticConsts.PrinterPreferencesSessionGuid, viewId.ToString() }, 1, 0);
            }

            // Load Media Name
            this.model.SupplyName = this.GetStringSetting(MetricNames.MediaPartNo, "Unknown");
            this.model.IsSupplyContinuous = this.GetBooleanSetting(MetricNames.IsContinuous);

            errorCode = 0;
            this.model.SupplyWidth = DriverProxy.CalculatePrinterMediaWidth(this.driverPrinterHandle, out errorCode);
            this.model.SupplyHeight = DriverProxy.CalculatePrinterMediaHeight(this.driverPrinterHandle, out errorCode);

            // Load Media Color. Default to white unless identified otherwise.
            this.model.MediaColor = this.GetStringSetting(MetricNames.MediaColor, "#FFFFFF");
            bool isConnected = this.GetBooleanSetting(MetricNames.IsBidiConnected);
            bool isKnownMedia = this.GetBooleanSetting(MetricNames.IsSubstrateValid);

            // Supply counts as known only when the printer is bidi-connected and reports a valid
            // substrate; either failure marks it unknown.
            if (isConnected && isKnownMedia)
            {
                this.model.IsUnknownSupply = false;
            }
            else
            {
                this.model.IsUnknownSupply = true;
            }

            if (ModelConfig.FEATURE_INKJET_PRINTER == true)
            {
                // Turns the printer's comma-separated mode list into display strings, then
                // re-reads the selected index.
                var printmodes = this.GetStringSetting(MetricNames.CurrentPrintModes);
                this.model.PrintQualities = UpdateTranslatedQualityStrings(printmodes);
                this.model.PrintMode = (uint)this.GetIntegerSetting(MetricNames.PrintModeIndex);
            }

            if (ModelConfig.FEATURE_USE_BIDI_DPI == true)
            {
                this.model.BidiReportedDpi = this.GetIntegerSetting(MetricNames.XDpi);
            }

            if (ModelConfig.FEATURE_OPEN_CORE == true)
            {
                // Query the bidi-reported substrate mode, thermal print method and label roll type.
                this.model.SubstrateMode = (SubstrateMode)this.GetEnumSetting(MetricNames.SubstrateMode);
                this.model.ThermalPrintMethod = (ThermalPrintingMethods)this.GetEnumSetting(MetricNames.ThermalPrintingMethod);
                this.model.ManualMediaSetting = (ManualMediaSettings)this.GetEnumSetting(MetricNames.LabelRollType);
            }

            if (ModelConfig.FEATURE_PRINT_SPEED == true)
            {
                // Replaces the constructor's 1000 to 12000 speed range with the driver-reported
                // limits; a failed read gives 0.
                this.model.MinSpeedSetting = this.GetIntegerSetting(MetricNames.MinPrintSpeed);
                this.model.MaxSpeedSetting = this.GetIntegerSetting(MetricNames.MaxPrintSpeed);
            }

            Log?.LogMsg(LogLevels.Production, "About to check ESM Support. FW Version: " + this.model.PrinterFWVersion + ", Config setting: " + ModelConfig.FW_VERSION_ESM_SUPPORT + ",");
            // The IP pings start only when the firmware version meets the config's ESM threshold.
            // Otherwise the reachability flags keep their previous values.
            if (ConfigManager.DoesFirmwareSupportFeature(ModelConfig.FEATURE_ESM_SUPPORT.Value, this.model.PrinterFWVersion, ModelConfig.FW_VERSION_ESM_SUPPORT))
            {
                Log?.LogMsg(LogLevels.Production, "Printer supports ESM, validating IP addresses.");
                // ============================= Validate Printer IP Addresses ================================================
                _ = ValidateIpAddressesAsync(); // Background task.
            }
            // Runs last, so its choice between driver and on-printer keys sees the values that
            // were just refreshed.
            ReloadPrinterSettings();
        }

        #endregion

        #region Reload Printer settings

        public ICommand ReloadPrinterSettingsCommand
        {
            get
            {
                if (reloadPrinterSettings == null)
                {
                    // Same discard-the-task pattern as the other refresh commands; errors are
                    // logged inside ReloadPrinterSettingsAsync.
                    reloadPrinterSettings = new RelayCommand(
                        param => this.ReloadPrinterSettingsAsync());
                }

                return reloadPrinterSettings;
            }
        }

        private async Task ReloadPrinterSettingsAsync()
        {
            bool waitTimedOut = false;
            try
            {
                // Shares the in-flight refresh, then re-reads only the settings handled by
                // ReloadPrinterSettings; supply fields are not touched.
                var refresh = await RefreshOnceAsync();
                waitTimedOut = refresh.WaitTimedOut;
                await Application.Current.Dispatcher.InvokeAsync(() => this.ReloadPrinterSettings());
            }
            catch (Exception ex)
            {
                this.Log?.LogMsg(LogLevels.Production, "ReloadPrinterSettingsAsync failed: " + ex.Message);
            }
            finally
            {
                // Release the busy state if the refresh engaged it, even on error.
                if (waitTimedOut)
                {
                    this.IsBidiRefreshing = false;
                }
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Chooses for each setting between the driver's stored value and the printer's own value.
        /// The on-printer keys are used only when the config supports bidi and the user selected
        /// UsePrinterSettings.
        /// </summary>
        private void ReloadPrinterSettings()
        {
            if (this.ModelConfig.FEATURE_PRINT_SPEED == true)
            {
                if (this.ModelConfig.FEATURE_SUPPORTS_BIDI == true && this.model.UsePrinterSettings)
                {
                    // Speed is read unscaled, matching how SavePrinterInfo writes it.
                    this.model.SpeedSetting = this.GetIntegerSetting(MetricNames.PrintSpeedOnPrinter);
                }
                else
                {
                    this.model.SpeedSetting = this.GetIntegerSetting(MetricNames.PrintSpeed);
                }
            }

            if (this.ModelConfig.FEATURE_PRINT_ENERGY == true)
            {
                // Guards the divisions below, because EnergyStep may never have been loaded when
                // FEATURE_PRINT_ENERGY was off during LoadPrinterInfo.
                if (this.model.EnergyStep == 0)
                {
                    this.model.EnergyStep = 1;
                }

                if (this.ModelConfig.FEATURE_SUPPORTS_BIDI == true && this.model.UsePrinterSettings)
                {
                    // Same step scaling as in the load; for example, an on-printer energy of 30
                    // with a step of 5 shows as 6.
                    this.model.EnergySetting = this.GetIntegerSetting(MetricNames.PrintEnergyOnPrinter) / this.model.EnergyStep;
                }
                else
                {
                    this.model.EnergySetting = this.GetIntegerSetting(MetricNames.PrintEnergy) / this.model.EnergyStep;
                }
            }

            if (this.ModelConfig.FEATURE_POST_PRINT_ACCESSORIES == true || this.ModelConfig.FEATURE_CUT_OPTIONS == true)
            {
                if (this.ModelConfig.FEATURE_POST_PRINT_ACCESSORIES == true)
                {
                    // The accessory always comes from the driver key; only cut, peel and interval
                    // values switch to on-printer keys.
                    this.model.CurrentPostPrintAccessory = (PostPrintAccessories)this.GetEnumSetting(MetricNames.PostPrintAccessory);
                }

                bool usePrinterSettings = this.ModelConfig.FEATURE_SUPPORTS_BIDI == true && this.model.UsePrinterSettings;
                if (usePrinterSettings)
                {
                    this.model.CutOption = (CutOptions)this.GetEnumSetting(MetricNames.CutOptionOnPrinter);
                    this.model.PeelOption = (PeelOptions)this.GetEnumSetting(MetricNames.PeelOptionOnPrinter);
                    this.model.CutAfterSetInterval = this.GetIntegerSetting(MetricNames.CutAfterSetIntervalOnPrinter);
                }
                else
                {
                    this.model.CutOption = (CutOptions)this.GetEnumSetting(MetricNames.CutOption);
                    this.model.PeelOption = (PeelOptions)this.GetEnumSetting(MetricNames.PeelOption);
                    this.model.CutAfterSetInterval = this.GetIntegerSetting(MetricNames.CutAfterSetInterval);
                }

                // Repeats the load-time rule that auto-next peel-present becomes manual-next
                // whenever the accessory is in PeelMode.
                if (this.model.CurrentPostPrintAccessory == PostPrintAccessories.PeelMode && this.model.PeelOption == PeelOptions.PeelPresentAutoNext)
                {
                    // Tear-Present Auto-Next is not supported by a PA-345
                    this.model.PeelOption = PeelOptions.PeelPresentManualNext;
                }

                if (this.model.CurrentPostPrintAccessory == PostPrintAccessories.PerfCutter)
                {
                    // The interval is picked from the same source as CutOption, and then
                    // LoadPerfCutterSettings splits CutOption for the UI, possibly overriding the
                    // interval.
                    if (usePrinterSettings)
                    {
                        this.model.PerfCutAfterSetInterval = this.GetIntegerSetting(MetricNames.PerfCutAfterSetIntervalOnPrinter);
                    }
                    else
                    {
                        this.model.PerfCutAfterSetInterval = this.GetIntegerSetting(MetricNames.PerfCutAfterSetInterval);
                    }
                    // Update the UI fields with all values
                    this.LoadPerfCutterSettings(this.model.CutOption);
                }
            }
        }

        #endregion

        #region Promted FileName

        public ICommand SavePromptedFilenameCommand
        {
            get
            {
                if (savePromptedFilename == null)
                    savePromptedFilename = new RelayCommand(param => this.SavePromptedFilename());

                return savePromptedFilename;
            }
        }

        /// <summary>
        /// Writes only the prompted file name, commits it, closes the driver and spooler handles and
        /// ends the application; other edits in the model are not saved.
        /// </summary>
        void SavePromptedFilename()
        {
            // Writes and commits only the prompted name; any other edits in the model are dropped
            // when the application shuts down.
            this.SaveStringSetting(MetricNames.PromptedFilename, this.model.PromptedFilename);
            DriverProxy.SavePrinterSettings(this.driverPrinterHandle);

            DriverProxy.CloseSyranexPrinter(this.driverPrinterHandle);
            WinspoolProxy.ClosePrinter(this.printerHandle);
            Application.Current.Shutdown();
        }

        #endregion

        #region IP Address

        private async Task ValidateIpAddressesAsync()
        {
            // Interfaces that are skipped get an already-completed false task, so WhenAll and the
            // awaits below handle both cases the same way.
            Task<bool> ethernetPingTask = Task.FromResult(false);
            Task<bool> wifiPingTask = Task.FromResult(false);

            // Only ping addresses of connected interfaces that are valid IPv4 addresses.
            if (model.IsEthernetConnected && ValidateIpAddress(model.IpAddressEthernet))
            {
                // Pings only when the driver reports the interface as connected and its address
                // passes the IPv4 check.
                ethernetPingTask = PingIpAddressAsync(model.IpAddressEthernet);
            }

            if (model.IsWifiConnected && ValidateIpAddress(model.IpAddressWifi))
            {
                wifiPingTask = PingIpAddressAsync(model.IpAddressWifi);
            }

            await Task.WhenAll(new[] { ethernetPingTask, wifiPingTask });

            // Unwrap the results.
            printerIpAddressEthernetReachable = await ethernetPingTask;
            printerIpAddressWifiReachable = await wifiPingTask;

            // Log the results.
            Log?.LogMsg(LogLevels.Production, $"Ethernet IP Address: {model.IpAddressEthernet}, Reachable: {printerIpAddressEthernetReachable}");
            Log?.LogMsg(LogLevels.Production, $"Wifi IP Address: {model.IpAddressWifi}, Reachable: {printerIpAddressWifiReachable}");

            // Re-evaluate command availability now that reachability is known.
            Application.Current.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        private bool ValidateIpAddress(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress))
            {
                return false; // Null or empty string is not a valid IP address
            }

            string ipv4Pattern = @"^(?!0\.0\.0\.0$)((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";

            return Regex.IsMatch(ipAddress, ipv4Pattern);
        }

        private async Task<bool> PingIpAddressAsync(string ipAddress)
        {
            // Uses a 5000 ms ping timeout.
            return await PingIpAddressAsync(ipAddress, 5000);
        }

        private async Task<bool> PingIpAddressAsync(string ipAddress, int timeoutMs)
        {
            using (Ping pingSender = new Ping())
            {
                try
                {
                    // Any reply status other than Success, such as TimedOut, counts as
                    // unreachable.
                    PingReply reply = await pingSender.SendPingAsync(ipAddress, timeoutMs);
                    return reply.Status == IPStatus.Success;
                }
                catch (PingException ex)
                {
                    // Only PingException is turned into false; other exceptions leave this method.
                    Log?.LogMsg(LogLevels.Production, "Ping failed for IP Address: " + ipAddress + ". Exception caught: " + ex.Message);
                    return false;
                }
            }
        }

        #endregion

        #region Bidi Model helpers

        /// <summary>
        /// Refreshes the printer state over bidi and reloads the model from it.
        /// </summary>
        private async Task LoadPrinterInfoAsync()
        {
            bool refreshSucceeded = false;
            bool waitTimedOut = false;
            try
            {
                // Joins any refresh already running, such as a Refresh click during start-up.
                var refresh = await RefreshOnceAsync();
                waitTimedOut = refresh.WaitTimedOut;
                // A nonzero or substituted result of 1 leaves bidi marked unavailable, but the
                // driver's last known values are still loaded below.
                refreshSucceeded = refresh.Result == 0;

                // Marshal the UI work (and BidiAvailable) to the UI thread so the bound
                // properties are updated where the view expects them.
                await Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    // Refresh our model with the properties from the printer.
                    this.RefreshSupply(sendAnalytic: false);

                    // Override the printer settings with the data from the library or else the driver.
                    this.model.DefaultLength = this.GetIntegerSetting(MetricNames.DefaultLengthContinuousMedia);

                    // Grey-out bidi-only controls (e.g. "printer-managed substrate") if the printer
                    // didn't answer. User-editable settings remain interactive.
                    this.BidiAvailable = refreshSucceeded;

                    // Save our updated values as the modelSnapshot to run comparison on for Analytics on Save
                    Ext.CopyAllTo<PrinterInfoModel>(this.model, this.modelSnapshot);

                    // The snapshot has been retaken by this point, so a later Save reports only
                    // edits made after the bidi values arrived.
                    CommandManager.InvalidateRequerySuggested();
                });
            }
            catch (Exception ex)
            {
                this.Log?.LogMsg(LogLevels.Production, "LoadPrinterInfoAsync failed: " + ex.Message);
            }
            finally
            {
                // The overlay is released here only if this call engaged it; CommandManager is
                // already invalidated inside the dispatcher block.
                if (waitTimedOut)
                {
                    this.IsBidiRefreshing = false; // Release the busy state engaged by the refresh.
                }
            }
        }

        #endregion

        #region Print Utility

        public ICommand LaunchBpuCommand
        {
            get
            {
                if (launchBpu == null)
                    launchBpu = new RelayCommand(param => this.LaunchBpu());

                return launchBpu;
            }
        }

        /// <summary>
        /// Launches the print utility if it is installed.
        /// </summary>
        private void LaunchBpu()
        {
            string installPath;
            // Looks up an installed program by its display name; if it is found, sends the launch
            // analytic and starts its executable from its install folder as the working directory.
            if (WindowsProxy.IsSoftwareInstalled("Syranex Print Utility", out installPath))
            {
                AnalyticsIdentifiers identifiers = model.GetAnalyticsIdentifiers();
                DriverAnalyticsProxy.DrvSendAnalytics(
                    AnalyticConsts.BPULaunchedFromPreferences,
                    AnalyticConsts.BPULaunched,
                    ref identifiers,
                    new string[] { AnalyticConsts.PrinterPreferencesSessionGuid, viewId.ToString() },
                    1,
                    0);

                App.Log?.LogMsg(LogLevels.Production, "We found BPU at: " + installPath);
                string executablePath = Path.Combine(installPath, "Syranex Print Utility.exe");
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    WorkingDirectory = installPath,
                    FileName = executablePath
                };

                // The using block disposes only the Process object; the launched program keeps
                // running.
                using (Process.Start(startInfo))
                {
                }
            }
            else
            {
                App.Log?.LogMsg(LogLevels.Production, "BPU not found at: " + installPath);
            }
        }

        #endregion

        #region Support Report

        public ICommand LaunchPrinterWebpageCommand
        {
            get
            {
                if (launchPrinterWebpage == null)
                    launchPrinterWebpage = new RelayCommand(
                        param => this.LaunchPrinterWebpage(),
                        canExecuteParam => CanLaunchPrinterWebpage());

                return launchPrinterWebpage;
            }
        }

        /// <summary>
        /// Both flags start false and are set only after successful pings, so the command stays
        /// disabled until then.
        /// </summary>
        private bool CanLaunchPrinterWebpage()
        {
            // Check if either IP address is reachable
            return printerIpAddressEthernetReachable || printerIpAddressWifiReachable;
        }

        private void LaunchPrinterWebpage()
        {
            // Send analytics only if at least one IP address is reachable
            if (printerIpAddressEthernetReachable || printerIpAddressWifiReachable)
            {
                AnalyticsIdentifiers identifiers = model.GetAnalyticsIdentifiers();
                DriverAnalyticsProxy.DrvSendAnalytics(
                    AnalyticConsts.WebpageLaunchedFromPreferences,
                    AnalyticConsts.WebpageLaunched,
                    ref identifiers,
                    new string[] { AnalyticConsts.PrinterPreferencesSessionGuid, viewId.ToString() },
                    1,
                    0);
            }

            // Ethernet is preferred when both interfaces answered; Wi-Fi is used only when
            // Ethernet did not.
            if (printerIpAddressEthernetReachable)
            {
                // Check Ethernet IP address
                Process.Start($"http://{model.IpAddressEthernet}");
            }
            else if (printerIpAddressWifiReachable)
            {
                // Check Wifi IP address
                Process.Start($"http://{model.IpAddressWifi}");
            }
        }

        public ICommand LaunchDiagnosticFolderBrowseDialogCommand
        {
            get
            {
                if (launchDiagnosticFolderBrowseDialog == null)
                    launchDiagnosticFolderBrowseDialog = new RelayCommand(param => this.LaunchDiagnosticFolderBrowseDialogAsync());

                return launchDiagnosticFolderBrowseDialog;
            }
        }

        private async Task LaunchDiagnosticFolderBrowseDialogAsync()
        {
            // Cancelling the dialog returns before any analytic is sent or any process is started.
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = PrinterPreferences.Properties.Resources.DiagnosticFolderDialogDescription
            };

            if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            string selectedPath = folderBrowserDialog.SelectedPath;
            App.Log?.LogMsg(LogLevels.Production, "Selected folder: " + selectedPath);

            AnalyticsIdentifiers identifiers = model.GetAnalyticsIdentifiers();
            DriverAnalyticsProxy.DrvSendAnalytics(
                AnalyticConsts.SupportReportCreatedFromPreferences,
                AnalyticConsts.SupportReportCreated,
                ref identifiers,
                new string[] { AnalyticConsts.PrinterPreferencesSessionGuid, viewId.ToString() },
                1,
                0);

            // The overlay goes up before the await and comes down in finally, even when the
            // process throws or times out.
            IsDiagnosticRunning = true;
            try
            {
                int exitCode = await RunDiagnosticProcessAsync(selectedPath, model.PrinterModel);
                App.Log?.LogMsg(LogLevels.Production, $"Diagnostic process exited with code: {exitCode}");

                // Maps the process exit code to the result window. A code of 0 is a success, 2 is
                // a partial success, and anything else, including -1 for a start failure or
                // timeout, is a failure.
                switch (exitCode)
                {
                    case DiagnosticExitCodeSuccess:
                        ShowSupportReportResult(SupportReportOutcome.Success, selectedPath);
                        break;
                    case DiagnosticExitCodePartialSuccess:
                        App.Log?.LogMsg(LogLevels.Production, "Diagnostic process completed with errors");
                        ShowSupportReportResult(SupportReportOutcome.PartialSuccess, selectedPath);
                        break;
                    default:
                        App.Log?.LogMsg(LogLevels.Production, "Diagnostic process failed");
                        ShowSupportReportResult(SupportReportOutcome.Failed, selectedPath);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from starting or waiting on the process are reported as a failed
                // report for the same folder.
                App.Log?.LogMsg(LogLevels.Production, "Error running DriverInstallExe.exe: " + ex.Message);
                ShowSupportReportResult(SupportReportOutcome.Failed, selectedPath);
            }
            finally
            {
                IsDiagnosticRunning = false;
            }
        }

        private void ShowSupportReportResult(SupportReportOutcome outcome, string outputFolderPath)
        {
            // The result dialog is modal and centered over the application's main window.
            new SupportReportResultWindow(outcome, outputFolderPath)
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            }.ShowDialog();
        }

        private Task<int> RunDiagnosticProcessAsync(string selectedPath, string printerModel)
        {
            string baseDirectory = AppContext.BaseDirectory;
            // The executable name is the printer model plus a fixed suffix, resolved against the
            // application's base directory. For example, model AB-12 runs
            // AB-12DriverInstallExe.exe from that folder.
            string exeName = printerModel + "DriverInstallExe.exe";
            string fullPathToExecutable = Path.Combine(baseDirectory, exeName);

            // Both arguments are quoted with QuoteArgument so that paths containing spaces or
            // quotes reach the process intact; no window is shown.
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = fullPathToExecutable,
                Arguments = "--diagnostic --printerModel " + QuoteArgument(printerModel) + " --outputPath " + QuoteArgument(selectedPath),
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            // Runs on the thread pool so that the up-to-two-minute WaitForExit does not block the
            // UI thread.
            return Task.Run(() =>
            {
                Process process = Process.Start(startInfo);
                if (process == null)
                {
                    App.Log?.LogMsg(LogLevels.Production, "Failed to start the diagnostic process.");
                    return -1;
                }

                // On timeout the process is killed and its partial staging folder removed, and -1
                // is returned so the caller reports a failure.
                if (!process.WaitForExit(DiagnosticProcessTimeoutMs))
                {
                    App.Log?.LogMsg(LogLevels.Production, $"Diagnostic process timed out after {DiagnosticProcessTimeoutMs} ms; terminating it.");
                    process.Kill();
                    CleanupDiagnosticStagingFolder(selectedPath);
                    return -1;
                }

                return process.ExitCode;
            });
        }

        /// <summary>
        /// Quotes a single command-line argument so it is parsed back unchanged.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Follows the standard Windows command-line parsing rules. Backslashes that come
            // before a quote are doubled, and the quote is escaped, so a\"b becomes a\\\"b. Null
            // becomes an empty quoted argument.
            string escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they do not escape the closing quote. For
            // example, C:\My Folder\ becomes "C:\My Folder\\".
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        private void CleanupDiagnosticStagingFolder(string outputPath)
        {
            // Deletes the staging subfolder and everything in it, and only when it exists. A
            // failure is logged and not rethrown, so the timeout path still returns -1.
            string stagingPath = Path.Combine(outputPath, DiagnosticStagingFolderName);
            try
            {
                if (Directory.Exists(stagingPath))
                {
                    Directory.Delete(stagingPath, true);
                    App.Log?.LogMsg(LogLevels.Production, "Deleted diagnostic staging folder: " + stagingPath);
                }
            }
            catch (Exception ex)
            {
                App.Log?.LogMsg(LogLevels.Production, "Failed to delete diagnostic staging folder: " + ex.Message);
            }
        }
        #endregion

        #region Print ZPL

        public ICommand LaunchZplFileBrowseDialogCommand
        {
            get
            {
                if (launchZplFileBrowseDialog == null)
                {
                    launchZplFileBrowseDialog = new RelayCommand(param => this.LaunchZplFileBrowseDialog());
                }
                return launchZplFileBrowseDialog;
            }
        }

        private void LaunchZplFileBrowseDialog()
        {
            // Prompt the user to select a ZPL file.
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                FileName = model.PromptedFilename, // Default file name (or nothing if this is null).
                DefaultExt = ".zpl", // Default file extension
                Filter = "ZPL Files (*.zpl)|*.zpl|All Files (*.*)|*.*" // Filter files by extension
            };

            // ShowDialog returns a nullable bool; only an explicit true, not false or null,
            // continues.
            bool? result = openFileDialog.ShowDialog();

            if (result == true)
            {
                var zplFilePath = openFileDialog.FileName;
                App.Log?.LogMsg(LogLevels.Production, "Received file to send to printer: " + zplFilePath);

                AnalyticsIdentifiers identifiers = model.GetAnalyticsIdentifiers();
                DriverAnalyticsProxy.DrvSendAnalytics(AnalyticConsts.ZplFileSentFromPreferences, AnalyticConsts.ZplFileSent, ref identifiers, new string[] { AnalyticConsts.PrinterPreferencesSessionGuid, viewId.ToString() }, 1, 0);

                // Send the ZPL file to the printer
                if (!string.IsNullOrEmpty(zplFilePath))
                {
                    // The analytic above is sent for any confirmed selection, before the file is
                    // actually read or sent.
                    SendZplFileToPrinter(zplFilePath);
                }
            }
        }

        /// <summary>
        /// Read the ZPL file into a byte array and send it down to Driver for transport.
        /// </summary>
        /// <param name="filename"></param>
        public void SendZplFileToPrinter(string filename)
        {
            // A null result means the read failed and was already logged, so nothing is sent.
            byte[] zplFileBytes = ReadZplFileBytes(filename);
            if (zplFileBytes != null)
            {
                // Pins the buffer for the duration of the native send and frees the pin in
                // finally, even if the send throws.
                GCHandle pinnedArray = GCHandle.Alloc(zplFileBytes, GCHandleType.Pinned);
                try
                {
                    // The byte count passed is the full file length; a false return is logged as a
                    // failure.
                    if (!LibPartnerProxy.SendFileToPrinter(zplFileBytes, (uint)zplFileBytes.Length))
                    {
                        App.Log?.LogMsg(LogLevels.Production, "Failed to send ZPL file to printer.");
                    }
                    else
                    {
                        App.Log?.LogMsg(LogLevels.Debug1, "Successfully sent ZPL file to printer.");
                    }
                }
                finally
                {
                    pinnedArray.Free();
                }
            }
        }

        /// <summary>
        /// Read in a zpl file into a byte array.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public byte[] ReadZplFileBytes(string filename)
        {
            byte[] fileBytes = null;
            try
            {
                // Any read exception is logged at Debug1 and turned into a null result, which the
                // caller checks.
                fileBytes = File.ReadAllBytes(filename);
            }
            catch (Exception ex)
            {
                App.Log?.LogMsg(LogLevels.Debug1, $"Failed to read ZPL file: {filename}. Exception: {ex.Message}");
            }
            return fileBytes;
        }
        #endregion

        #region Exit

        public ICommand ExitCommand
        {
            get
            {
                if (exit == null)
                {
                    exit = new RelayCommand(
                        param => Exit());
                }
                return exit;
            }
        }

        void Exit()
        {
            // Closes the driver handle before the spooler handle and then ends the application,
            // without committing any edits.
            DriverProxy.CloseSyranexPrinter(this.driverPrinterHandle);
            WinspoolProxy.ClosePrinter(this.printerHandle);
            Application.Current.Shutdown();
        }

        #endregion

        #region Preferences Logic

        /// <summary>
        /// Opens an print spooler handle to the printer referenced by the model.
        /// </summary>
        private void InitPrinterHandle()
        {
            // Requests only PrinterUse access. If OpenPrinter fails, both fields keep their
            // default values, including a zero handle.
            WinspoolProxy.PrinterDefaults d = new WinspoolProxy.PrinterDefaults();
            IntPtr hPrinter = IntPtr.Zero;

            d.DesiredAccess = WinspoolProxy.PrinterAccess.PrinterUse;
            if (WinspoolProxy.OpenPrinter(model.PrinterName, out hPrinter, ref d))
            {
                this.printerHandle = hPrinter;
                this.printerDefaults = d;
            }
        }

        /// <summary>
        /// Gets the driver info version from the print spooler and parses it into the version string for our preferences display.
        /// </summary>
        void GetDriverInfo()
        {
            WinspoolProxy.DRIVER_INFO_8 driverinfo;
            IntPtr ptrBuf = IntPtr.Zero;

            // Both fields are blanked first, so a failed query leaves empty strings rather than
            // null for the logger and the ModelFactory lookup.
            model.PrinterModel = string.Empty;
            model.DriverVersion = string.Empty;

            uint cbNeeded = 0;
            // First call, with no buffer, only to learn the required byte count in cbNeeded.
            WinspoolProxy.GetPrinterDriver(this.printerHandle, null, 8, ptrBuf, 0, out cbNeeded);

            // Second call, with a buffer of the reported size; the buffer is freed below whether
            // or not parsing succeeds.
            ptrBuf = Marshal.AllocHGlobal((Int32)cbNeeded);
            if (ptrBuf != IntPtr.Zero) // check for memory allocation
            {
                if (WinspoolProxy.GetPrinterDriver(this.printerHandle, null, 8, ptrBuf, (Int32)cbNeeded, out cbNeeded))
                {
                    // Copies the DRIVER_INFO_8 structure out of the native buffer before the
                    // buffer is freed.
                    driverinfo = (WinspoolProxy.DRIVER_INFO_8)Marshal.PtrToStructure(ptrBuf, typeof(WinspoolProxy.DRIVER_INFO_8));

                    // Driver Version.
                    this.model.DriverVersion = string.Format("{4}\t{0}.{1}.{2}.{3}",
                        (uint)(driverinfo.dwlDriverVersion >> 48) & 0xFFFF,
                        (uint)(driverinfo.dwlDriverVersion >> 32) & 0xFFFF,
                        (uint)(driverinfo.dwlDriverVersion >> 16) & 0xFFFF,
                        (uint)(driverinfo.dwlDriverVersion & 0xFFFF),
                        PrinterPreferences.Properties.Resources.Version);

                    // Driver Name aka Model and Series.
                    byte[] buffer = System.Text.Encoding.Unicode.GetBytes(driverinfo.pName);
                    // The name is cut at the first NUL character when one appears after the first
                    // position; otherwise it is kept whole.
                    string pName = System.Text.Encoding.UTF8.GetString(buffer);
                    int endIndex = pName.IndexOf('\0');
                    if (endIndex > 0)
                    {
                        pName = pName.Substring(0, endIndex);
                    }

                    this.model.PrinterModel = pName;
                }
                Marshal.FreeHGlobal(ptrBuf);
            }
        }


        /// <summary>
        /// Returns an array of translated print quality strings based on the comma delimited input string using the firmware-provided strings.
        /// </summary>
        /// <param name="commaDelimitedPrintModes"></param>
        /// <returns></returns>
        private List<string> UpdateTranslatedQualityStrings(string commaDelimitedPrintModes)
        {
            // Each comma-separated mode is mapped to a localized string by finding the resource
            // key whose invariant value equals it; unmatched modes are kept as given. For example,
            // Draft,Best yields two entries, translated where a key exists.
            List<string> updatedList = new List<string>();
            if (commaDelimitedPrintModes != null)
            {
                string[] originalList = commaDelimitedPrintModes.Split(new char[] { ',' });
                foreach (String quality in originalList)
                {
                    bool match = false;
                    string resxKey = GetResxKeyByValue(quality);

                    if (resxKey != null)
                    {
                        string val = Properties.Resources.ResourceManager.GetString(resxKey);
                        if (!string.IsNullOrEmpty(val))
                        {
                            updatedList.Add(val);
                            match = true;
                        }
                    }

                    if (!match)
                    {
                        updatedList.Add(quality);
                    }
                }
            }

            // Only a null input ends up empty and gets the Normal fallback. An empty string splits
            // into one empty item, so its list already has one entry.
            if (updatedList.Count == 0)
            {
                updatedList.Add(PrinterPreferences.Properties.Resources.Normal);
            }

            return updatedList;
        }

        /// <summary>
        /// Wraps Windows regional info calls to check for measurement settings.
        /// </summary>
        /// <returns></returns>
        bool ShouldDefaultToMetricUnits()
        {
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the value of a specified resource key.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        string GetResxKeyByValue(string value)
        {
            // Scans the invariant-culture resource set for the first entry whose value text equals
            // the input. When nothing matches, the default DictionaryEntry has a null Key, so ?.
            // returns null.
            return Properties.Resources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true)
                .OfType<DictionaryEntry>()
                .FirstOrDefault(e => e.Value.ToString() == value)
                .Key?.ToString();
        }


        /// <summary>
        /// Loads a boolean driver setting and parses it into our MVVM Model.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        bool GetBooleanSetting(string key, bool defaultValue = false)
        {
            int errorCode = 0;
            // The returned value is used only when the error code reports success; otherwise the
            // caller's default is returned.
            bool val = DriverProxy.GetBoolPrinterSetting(this.driverPrinterHandle, key, out errorCode);
            if (DriverProxy.IsSuccess(errorCode))
            {
                return val;
            }
            return defaultValue;
        }

        /// <summary>
        /// Loads an integer driver setting and parses it into our MVVM Model.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        int GetIntegerSetting(string key, int defaultValue = 0)
        {
            int errorCode = 0;
            // Same success check as the other getters; for example, a failed read of
            // SpotColorEnabledRibbons returns the -1 its caller passes.
            int val = DriverProxy.GetIntPrinterSetting(this.driverPrinterHandle, key, out errorCode);
            if (DriverProxy.IsSuccess(errorCode))
            {
                return val;
            }
            return defaultValue;
        }

        /// <summary>
        /// Loads a UTF-8 string driver setting and parses it into our MVVM Model.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        string GetStringSetting(string key, string defaultValue = "")
        {
            int errorCode = 0;
            // The native string is copied and freed only on the success path. A null pointer or
            // null result is replaced by the default, so MediaColor falls back to #FFFFFF.
            IntPtr ptr = DriverProxy.GetStringPrinterSetting(this.driverPrinterHandle, key, out errorCode);
            if (DriverProxy.IsSuccess(errorCode))
            {
                string str = Marshal.PtrToStringAnsi(ptr);
                DriverProxy.FreeString(ptr);
                if (str == null)
                {
                    str = defaultValue;
                }
                return str;
            }
            return defaultValue;
        }

        /// <summary>
        /// Loads an integer enumeration driver setting and parses it into our MVVM Model.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        int GetEnumSetting(string key, int defaultValue = 0)
        {
            int errorCode = 0;
            // Enum values come back as plain ints; callers cast them to their enum type, and a
            // failed read gives the caller's default, usually 0.
            int val = DriverProxy.GetEnumPrinterSetting(this.driverPrinterHandle, key, out errorCode);
            if (DriverProxy.IsSuccess(errorCode))
            {
                return val;
            }
            return defaultValue;
        }

        void SaveBooleanSetting(string key, bool value)
        {
            // Setters write to the driver layer only; nothing is persisted until
            // DriverProxy.SavePrinterSettings runs in one of the save paths.
            DriverProxy.SetBoolPrinterSetting(this.driverPrinterHandle, key, value);
        }
        void SaveIntegerSetting(string key, int value)
        {
            DriverProxy.SetIntPrinterSetting(this.driverPrinterHandle, key, value);
        }
        void SaveStringSetting(string key, string value)
        {
            // Null is turned into an empty string, so the driver never receives a null string
            // value.
            if (value == null)
            {
                value = String.Empty;
            }
            DriverProxy.SetStringPrinterSetting(this.driverPrinterHandle, key, value);
        }
        void SaveEnumSetting(string key, int value)
        {
            DriverProxy.SetEnumPrinterSetting(this.driverPrinterHandle, key, value);
        }

        #endregion

        #region INotifyPropertyChangedInterface
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Raises the event with the given name; the nameof arguments in the setters keep names
            // and bindings in step.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
