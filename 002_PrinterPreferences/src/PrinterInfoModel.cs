/*
 * Holds one printer's identity, connection state, media, cutter, print-quality, energy, speed and
 * file-output settings as bindable properties. Each setter stores its value and then raises
 * PropertyChanged with the property's name, so a bound view refreshes. The printhead DPI comes
 * from three sources: a user override, a BiDi-reported value and a model default.
 * EffectivePrintheadDpi chooses among them, and their setters also notify for the derived
 * AutoDetectPrinthead and EffectivePrintheadDpi. Two collections are created once with the object
 * and have no setter, so callers fill or read them but cannot replace them.
 * GetAnalyticsIdentifiers pairs the serial number with the first non-empty address.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace PrinterPreferences
{
    /// <summary>
    /// Setters never compare the new value with the old one, so assigning the same value again
    /// still raises PropertyChanged. The names passed to OnPropertyChanged are string literals, so
    /// they must be edited by hand when a property is renamed. If they are not, bindings to that
    /// property stop refreshing without any error.
    /// </summary>
    public class PrinterInfoModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Text properties start null unless their field has an initializer, so a binding sees no
        /// value until something assigns them.
        /// </summary>
        string printerName = null;
        public string PrinterName
        {
            get { return printerName; }
            set
            {
                printerName = value;
                OnPropertyChanged(@"PrinterName");
            }
        }

        string printerMarketName = null;
        public string PrinterMarketName
        {
            get { return printerMarketName; }
            set
            {
                printerMarketName = value;
                OnPropertyChanged(@"PrinterMarketName");
            }
        }

        string printerModel = null;
        public string PrinterModel
        {
            get { return printerModel; }
            set
            {
                printerModel = value;
                OnPropertyChanged(@"PrinterModel");
            }
        }

        PclId printerPCL;
        public PclId PrinterPCL
        {
            get { return printerPCL; }
            set
            {
                printerPCL = value;
                OnPropertyChanged(@"PrinterPCL");
            }
        }

        string printerFWVersion = null;
        public string PrinterFWVersion
        {
            get { return printerFWVersion; }
            set
            {
                printerFWVersion = value;
                OnPropertyChanged(@"PrinterFWVersion");
            }
        }

        string serialNumber;
        public string SerialNumber
        {
            get { return serialNumber; }
            set
            {
                serialNumber = value;
                OnPropertyChanged(@"SerialNumber");
            }
        }

        /// <summary>
        /// The three address fields are read by GetAnalyticsIdentifiers in this order of
        /// preference: port address, then Ethernet, then Wi-Fi.
        /// </summary>
        string ipAddressEthernet = null;
        public string IpAddressEthernet
        {
            get { return ipAddressEthernet; }
            set
            {
                ipAddressEthernet = value;
                OnPropertyChanged(@"IpAddressEthernet");
            }
        }
        string ipAddressWifi = null;
        public string IpAddressWifi
        {
            get { return ipAddressWifi; }
            set
            {
                ipAddressWifi = value;
                OnPropertyChanged(@"IpAddressWifi");
            }
        }
        string ipAddressPort = null;
        public string IpAddressPort
        {
            get { return ipAddressPort; }
            set
            {
                ipAddressPort = value;
                OnPropertyChanged(@"IpAddressPort");
            }
        }

        /// <summary>
        /// These connection flags are set independently of the address strings. No setter here
        /// keeps IsEthernetConnected or IsWifiConnected in step with IpAddressEthernet or
        /// IpAddressWifi.
        /// </summary>
        bool isEthernetConnected;
        public bool IsEthernetConnected
        {
            get { return isEthernetConnected; }
            set
            {
                isEthernetConnected = value;
                OnPropertyChanged(@"IsEthernetConnected");
            }
        }
        bool isWifiConnected;
        public bool IsWifiConnected
        {
            get { return isWifiConnected; }
            set
            {
                isWifiConnected = value;
                OnPropertyChanged(@"IsWifiConnected");
            }
        }
        /// <summary>
        /// PrinterXDPI and PrinterYDPI are separate values. EffectivePrintheadDpi and the override
        /// chain below never read them.
        /// </summary>
        int printerXDPI;
        public int PrinterXDPI
        {
            get { return printerXDPI; }
            set
            {
                printerXDPI = value;
                OnPropertyChanged(@"PrinterXDPI");
            }
        }
        int printerYDPI;
        public int PrinterYDPI
        {
            get { return printerYDPI; }
            set
            {
                printerYDPI = value;
                OnPropertyChanged(@"PrinterYDPI");
            }
        }

        string driverVersion;
        public string DriverVersion
        {
            get { return driverVersion; }
            set
            {
                driverVersion = value;
                OnPropertyChanged(@"DriverVersion");
            }
        }

        bool hasSetPermissions;
        public bool HasSetPermissions
        {
            get { return hasSetPermissions; }
            set
            {
                hasSetPermissions = value;
                OnPropertyChanged(@"HasSetPermissions");
            }
        }
        bool hasReadPermissions;
        public bool HasReadPermissions
        {
            get { return hasReadPermissions; }
            set
            {
                hasReadPermissions = value;
                OnPropertyChanged(@"HasReadPermissions");
            }
        }

        /// <summary>
        /// CurrentYear is stored as the string it is given; nothing in this class computes it.
        /// </summary>
        string currentYear;
        public string CurrentYear
        {
            get { return currentYear; }
            set
            {
                currentYear = value;
                OnPropertyChanged(@"CurrentYear");
            }
        }

        string supplyName;
        public string SupplyName
        {
            get { return supplyName; }
            set
            {
                supplyName = value;
                OnPropertyChanged(@"SupplyName");
            }
        }

        bool isUnknownSupply;
        public bool IsUnknownSupply
        {
            get { return isUnknownSupply; }
            set
            {
                isUnknownSupply = value;
                OnPropertyChanged(@"IsUnknownSupply");
            }
        }
        bool isSupplyContinuous;
        public bool IsSupplyContinuous
        {
            get { return isSupplyContinuous; }
            set
            {
                isSupplyContinuous = value;
                OnPropertyChanged(@"IsSupplyContinuous");
            }
        }
        /// <summary>
        /// SupplyWidth and SupplyHeight are kept apart from CustomSupplyWidth and
        /// CustomSupplyHeight further down, and neither pair is derived from the other here.
        /// </summary>
        int supplyWidth;
        public int SupplyWidth
        {
            get { return supplyWidth; }
            set
            {
                supplyWidth = value;
                OnPropertyChanged(@"SupplyWidth");
            }
        }
        int supplyHeight;
        public int SupplyHeight
        {
            get { return supplyHeight; }
            set
            {
                supplyHeight = value;
                OnPropertyChanged(@"SupplyHeight");
            }
        }

        /// <summary>
        /// Starts as white in #RRGGBB form. The setter accepts any non-empty text without checking
        /// its format.
        /// </summary>
        string mediaColor = @"#FFFFFF";
        public string MediaColor
        {
            get { return mediaColor; }
            set
            {
                // A null or empty value is dropped without a notification, so the previous colour
                // stays. For example, assigning "" to a model still holding "#FFFFFF" leaves
                // "#FFFFFF". Whitespace such as " " is not empty and is stored.
                if (String.IsNullOrEmpty(value)) { return; }
                mediaColor = value;
                OnPropertyChanged(@"MediaColor");
            }
        }

        /// <summary>
        /// Created once per model and exposed without a setter, so callers add or remove items
        /// rather than swap the collection. ObservableCollection raises its own change events for
        /// those edits.
        /// </summary>
        public ObservableCollection<RibbonColorItem> RibbonColors { get; } = new ObservableCollection<RibbonColorItem>();

        /// <summary>
        /// Stored as a plain int. Nothing in this class ties its bits to the entries in
        /// RibbonColors.
        /// </summary>
        int ribbonColorsEnabledMask;
        public int RibbonColorsEnabledMask
        {
            get { return ribbonColorsEnabledMask; }
            set
            {
                ribbonColorsEnabledMask = value;
                OnPropertyChanged(@"RibbonColorsEnabledMask");
            }
        }

        SubstrateMode substrateMode;
        public SubstrateMode SubstrateMode
        {
            get { return substrateMode; }
            set
            {
                substrateMode = value;
                OnPropertyChanged(@"SubstrateMode");
            }
        }
        int customSupplyWidth;
        public int CustomSupplyWidth
        {
            get { return customSupplyWidth; }
            set
            {
                customSupplyWidth = value;
                OnPropertyChanged(@"CustomSupplyWidth");
            }
        }
        int customSupplyHeight;
        public int CustomSupplyHeight
        {
            get { return customSupplyHeight; }
            set
            {
                customSupplyHeight = value;
                OnPropertyChanged(@"CustomSupplyHeight");
            }
        }

        ManualMediaSettings manualMediaSetting;
        public ManualMediaSettings ManualMediaSetting
        {
            get { return manualMediaSetting; }
            set
            {
                manualMediaSetting = value;
                OnPropertyChanged("ManualMediaSetting");
            }
        }

        /// <summary>
        /// Offsets are signed ints paired with separate direction enums, and no setter here limits
        /// either one.
        /// </summary>
        int horizontalOffset;
        public int HorizontalOffset
        {
            get { return horizontalOffset; }
            set
            {
                horizontalOffset = value;
                OnPropertyChanged(@"HorizontalOffset");
            }
        }
        int verticalOffset;
        public int VerticalOffset
        {
            get { return verticalOffset; }
            set
            {
                verticalOffset = value;
                OnPropertyChanged(@"VerticalOffset");
            }
        }
        OffSetDirection horizontalOffsetDirection;
        public OffSetDirection HorizontalOffsetDirection
        {
            get { return horizontalOffsetDirection; }
            set
            {
                horizontalOffsetDirection = value;
                OnPropertyChanged(@"HorizontalOffsetDirection");
            }
        }
        OffSetDirection verticalOffsetDirection;
        public OffSetDirection VerticalOffsetDirection
        {
            get { return verticalOffsetDirection; }
            set
            {
                verticalOffsetDirection = value;
                OnPropertyChanged(@"VerticalOffsetDirection");
            }
        }
        CutOptions cutOption;
        public CutOptions CutOption
        {
            get { return cutOption; }
            set
            {
                cutOption = value;
                OnPropertyChanged(@"CutOption");
            }
        }
        /// <summary>
        /// A fixed list of four choices built when the model is constructed. It is a plain List
        /// with no setter, so adding or removing items raises no change event for bound views.
        /// </summary>
        public List<PerfCutterOptionItem> PerfCutterOptionsList { get; } = new List<PerfCutterOptionItem>
        {
            new PerfCutterOptionItem
            {
                // Titles and subtitles are read from the resource class once, at construction. A
                // later change of UI culture does not relabel existing items.
                Title = Properties.Resources.EndOfJob, Subtitle = Properties.Resources.EndOfJobSubtitle,
                PerfCutterOption = PerfCutterOptions.EndOfJob
            },
            new PerfCutterOptionItem
            {
                Title = Properties.Resources.CutAfterSetTitle, Subtitle = Properties.Resources.CutAfterSetSubtitle,
                PerfCutterOption = PerfCutterOptions.CutAfterSet
            },
            new PerfCutterOptionItem
            {
                Title = Properties.Resources.BothCutAfterSetTitle, Subtitle = Properties.Resources.BothCutAfterSetSubtitle,
                PerfCutterOption = PerfCutterOptions.PerfAndFullCutAfterSet
            },
            new PerfCutterOptionItem
            {
                Title = Properties.Resources.Never, Subtitle = Properties.Resources.NeverSubtitle,
                PerfCutterOption = PerfCutterOptions.Never
            },
        };

        /// <summary>
        /// Holds the chosen enum value. Nothing here checks that it matches one of the items in
        /// PerfCutterOptionsList.
        /// </summary>
        PerfCutterOptions perfCutterOption;
        public PerfCutterOptions PerfCutterOption
        {
            get { return perfCutterOption; }
            set
            {
                perfCutterOption = value;
                OnPropertyChanged(@"PerfCutterOption");
            }
        }
        PerfCutterCutTypes perfCutterCutType;
        public PerfCutterCutTypes PerfCutterCutType
        {
            get { return perfCutterCutType; }
            set
            {
                perfCutterCutType = value;
                OnPropertyChanged(@"PerfCutterCutType");
            }
        }
        PeelOptions peelOption;
        public PeelOptions PeelOption
        {
            get { return peelOption; }
            set
            {
                peelOption = value;
                OnPropertyChanged(@"PeelOption");
            }
        }

        /// <summary>
        /// Unlike most enum-backed settings here, this one starts from an explicit default instead
        /// of the enum's zero value.
        /// </summary>
        SpotColorBackgroundModes spotColorBackgroundMode = SpotColorBackgroundModes.BidiSubstrateColor;
        public SpotColorBackgroundModes SpotColorBackgroundMode
        {
            get { return spotColorBackgroundMode; }
            set
            {
                spotColorBackgroundMode = value;
                OnPropertyChanged(@"SpotColorBackgroundMode");
            }
        }

        /// <summary>
        /// Interval values are stored unchecked, so zero or negative numbers are kept as given.
        /// </summary>
        int cutAfterSetInterval;
        public int CutAfterSetInterval
        {
            get { return cutAfterSetInterval; }
            set
            {
                cutAfterSetInterval = value;
                OnPropertyChanged(@"CutAfterSetInterval");
            }
        }
        int perfCutAfterSetInterval;
        public int PerfCutAfterSetInterval
        {
            get { return perfCutAfterSetInterval; }
            set
            {
                perfCutAfterSetInterval = value;
                OnPropertyChanged(@"PerfCutAfterSetInterval");
            }
        }
        bool doCollate;
        public bool DoCollate
        {
            get { return doCollate; }
            set
            {
                doCollate = value;
                OnPropertyChanged(@"DoCollate");
            }
        }
        bool doReverse;
        public bool DoReverse
        {
            get { return doReverse; }
            set
            {
                doReverse = value;
                OnPropertyChanged(@"DoReverse");
            }
        }
        /// <summary>
        /// DoStartPrint is the only Do flag here that starts true; the other flags start false.
        /// </summary>
        bool doStartPrint = true;
        public bool DoStartPrint
        {
            get { return doStartPrint; }
            set
            {
                doStartPrint = value;
                OnPropertyChanged(@"DoStartPrint");
            }
        }
        bool doMirror;
        public bool DoMirror
        {
            get { return doMirror; }
            set
            {
                doMirror = value;
                OnPropertyChanged(@"DoMirror");
            }
        }
        bool doRotate180;
        public bool DoRotate180
        {
            get { return doRotate180; }
            set
            {
                doRotate180 = value;
                OnPropertyChanged(@"DoRotate180");
            }
        }
        PageOrientations pageOrientation;
        public PageOrientations PageOrientation
        {
            get { return pageOrientation; }
            set
            {
                pageOrientation = value;
                OnPropertyChanged(@"PageOrientation");
            }
        }

        int defaultLength;
        public int DefaultLength
        {
            get { return defaultLength; }
            set
            {
                defaultLength = value;
                OnPropertyChanged(@"DefaultLength");
            }
        }

        uint printMode;
        public uint PrintMode
        {
            get { return printMode; }
            set
            {
                printMode = value;
                OnPropertyChanged(@"PrintMode");
            }
        }
        /// <summary>
        /// Assigning a new list raises PropertyChanged. Adding to or removing from the current list
        /// raises nothing from this class.
        /// </summary>
        IList<string> printQualities;
        public IList<string> PrintQualities
        {
            get { return printQualities; }
            set
            {
                printQualities = value;
                OnPropertyChanged(@"PrintQualities");
            }
        }
        /// <summary>
        /// DisplayUnit and DisplayUnitString are independent. Setting one does not update the
        /// other, so callers keep them consistent.
        /// </summary>
        MeasurementUnits displayUnit;
        public MeasurementUnits DisplayUnit
        {
            get { return displayUnit; }
            set
            {
                displayUnit = value;
                OnPropertyChanged(@"DisplayUnit");
            }
        }
        string displayUnitString;
        public string DisplayUnitString
        {
            get { return displayUnitString; }
            set
            {
                displayUnitString = value;
                OnPropertyChanged(@"DisplayUnitString");
            }
        }

        ThermalPrintingMethods thermalPrintMethod;
        public ThermalPrintingMethods ThermalPrintMethod
        {
            get { return thermalPrintMethod; }
            set
            {
                thermalPrintMethod = value;
                OnPropertyChanged(@"ThermalPrintMethod");
            }
        }

        bool usePrinterSettings;
        public bool UsePrinterSettings
        {
            get { return usePrinterSettings; }
            set
            {
                usePrinterSettings = value;
                OnPropertyChanged(@"UsePrinterSettings");
            }
        }

        /// <summary>
        /// Zero means auto-detect, and any positive value is a fixed DPI. The setter accepts
        /// negative values too; EffectivePrintheadDpi then ignores the override and falls back to
        /// the other sources.
        /// </summary>
        int printheadDpiOverride;
        /// <summary>User override for printhead DPI. 0 = auto-detect via BiDi, otherwise a fixed DPI value.</summary>
        public int PrintheadDpiOverride
        {
            get { return printheadDpiOverride; }
            set
            {
                printheadDpiOverride = value;
                OnPropertyChanged(@"PrintheadDpiOverride");
                // AutoDetectPrinthead and EffectivePrintheadDpi have no fields of their own and
                // are computed from this value. Views bound to them only refresh because these
                // extra notifications are raised here.
                OnPropertyChanged(@"AutoDetectPrinthead");
                OnPropertyChanged(@"EffectivePrintheadDpi");
            }
        }

        int bidiReportedDpi;
        /// <summary>DPI reported by the printhead via BiDi (0 = not yet queried).</summary>
        public int BidiReportedDpi
        {
            get { return bidiReportedDpi; }
            set
            {
                bidiReportedDpi = value;
                OnPropertyChanged(@"BidiReportedDpi");
                // The BiDi value only affects the effective DPI, so only EffectivePrintheadDpi is
                // re-announced, not AutoDetectPrinthead.
                OnPropertyChanged(@"EffectivePrintheadDpi");
            }
        }

        /// <summary>
        /// Starts at 300, so EffectivePrintheadDpi has a non-zero answer even before any model data
        /// or BiDi value is assigned.
        /// </summary>
        int modelConfigDefaultDpi = 300;
        /// <summary>Printer-model XML default DPI (fallback when BiDi unavailable).</summary>
        public int ModelConfigDefaultDpi
        {
            get { return modelConfigDefaultDpi; }
            set
            {
                modelConfigDefaultDpi = value;
                OnPropertyChanged(@"ModelConfigDefaultDpi");
                OnPropertyChanged(@"EffectivePrintheadDpi");
            }
        }

        /// <summary>True when PrintheadDpiOverride == 0 (auto-detect enabled).</summary>
        public bool AutoDetectPrinthead
        {
            // Derived purely from the override. Any non-zero override, including a negative one,
            // reports false.
            get { return PrintheadDpiOverride == 0; }
            set
            {
                // Both branches go through the PrintheadDpiOverride setter, so its three
                // notifications fire and no separate notification is needed here.
                if (value)
                {
                    // Clearing the override makes EffectivePrintheadDpi fall back to the BiDi
                    // value, or to the model default if BiDi is zero.
                    PrintheadDpiOverride = 0;
                }
                else
                {
                    // When disabling auto-detect, seed with current detected value.
                    PrintheadDpiOverride = BidiReportedDpi > 0 ? BidiReportedDpi : ModelConfigDefaultDpi;
                }
            }
        }

        /// <summary>Effective DPI for print job resolution calculations.</summary>
        public int EffectivePrintheadDpi
        {
            get
            {
                // Precedence is a positive override first, then a positive BiDi value, then the
                // model default. For example, with override 0, BiDi 600 and default 300, the
                // result is 600. With override 0 and BiDi 0, it is 300. With override 203, it is
                // 203 whatever the other two hold.
                if (PrintheadDpiOverride > 0) return PrintheadDpiOverride;
                if (BidiReportedDpi > 0) return BidiReportedDpi;
                return ModelConfigDefaultDpi;
            }
        }

        /// <summary>
        /// In this energy and speed block, each backing field is declared just below the property
        /// that uses it. Min, max and step values are stored beside the settings but never applied
        /// to them, so EnergySetting and SpeedSetting take any int.
        /// </summary>
        public int EnergySetting
        {
            get { return energySetting; }
            set
            {
                energySetting = value;
                OnPropertyChanged("EnergySetting");
            }
        }

        int energySetting;
        public int EnergyStep
        {
            get { return energyStep; }
            set
            {
                energyStep = value;
                OnPropertyChanged("EnergyStep");
            }
        }

        int energyStep;
        public int MinEnergySetting
        {
            get { return minEnergySetting; }
            set
            {
                minEnergySetting = value;
                OnPropertyChanged("MinEnergySetting");
            }
        }

        int minEnergySetting;
        public int MaxEnergySetting
        {
            get { return maxEnergySetting; }
            set
            {
                maxEnergySetting = value;
                OnPropertyChanged("MaxEnergySetting");
            }
        }

        int maxEnergySetting;
        public int SpeedSetting
        {
            get { return speedSetting; }
            set
            {
                speedSetting = value;
                OnPropertyChanged("SpeedSetting");
            }
        }

        int speedSetting;
        public int MinSpeedSetting
        {
            get { return minSpeedSetting; }
            set
            {
                minSpeedSetting = value;
                OnPropertyChanged("MinSpeedSetting");
            }
        }

        int minSpeedSetting;
        public int MaxSpeedSetting
        {
            get { return maxSpeedSetting; }
            set
            {
                maxSpeedSetting = value;
                OnPropertyChanged("MaxSpeedSetting");
            }
        }

        int maxSpeedSetting;

        PostPrintAccessories currentPostPrintAccessory;
        public PostPrintAccessories CurrentPostPrintAccessory
        {
            get { return currentPostPrintAccessory; }
            set
            {
                currentPostPrintAccessory = value;
                OnPropertyChanged("CurrentPostPrintAccessory");
            }
        }

        /// <summary>
        /// The file-name properties in this block are stored independently. No setter here clears
        /// or checks one based on another, such as SpecifiedFileName against FileNameOption.
        /// </summary>
        FileNameOption fileNameOption;
        public FileNameOption FileNameOption
        {
            get { return fileNameOption; }
            set
            {
                fileNameOption = value;
                OnPropertyChanged("FileNameOption");
            }
        }

        string specifiedFileName;
        public string SpecifiedFileName
        {
            get { return specifiedFileName; }
            set
            {
                specifiedFileName = value;
                OnPropertyChanged("SpecifiedFileName");
            }
        }

        bool appendFileNameCounter;
        public bool AppendFileNameCounter
        {
            get { return appendFileNameCounter; }
            set
            {
                appendFileNameCounter = value;
                OnPropertyChanged("AppendFileNameCounter");
            }
        }

        bool prependFileNameUserId;
        public bool PrependFileNameUserId
        {
            get { return prependFileNameUserId; }
            set
            {
                prependFileNameUserId = value;
                OnPropertyChanged("PrependFileNameUserId");
            }
        }

        string promptedFilename;
        public string PromptedFilename
        {
            get { return promptedFilename; }
            set
            {
                promptedFilename = value;
                OnPropertyChanged("PromptedFilename");
            }
        }

        StoretoFileOption doStoreToFile;
        public StoretoFileOption DoStoreToFile
        {
            get { return doStoreToFile; }
            set
            {
                doStoreToFile = value;
                OnPropertyChanged("DoStoreToFile");
            }
        }

        /// <summary>
        /// Stored as given. Nothing in this class trims any name to this length.
        /// </summary>
        int maxJobNameLength;
        public int MaxJobNameLength
        {
            get { return maxJobNameLength; }
            set
            {
                maxJobNameLength = value;
                OnPropertyChanged("MaxJobNameLength");
            }
        }

        /// <summary>
        /// Raised synchronously on the thread that runs the setter, once per setter call. The DPI
        /// setters raise it two or three times.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the handler once, so a model with no subscribers can
            // still be set freely without a null check.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Builds the analytics key from SerialNumber, which is passed through even when null, and
        /// the first address that is neither null nor empty.
        /// </summary>
        public AnalyticsIdentifiers GetAnalyticsIdentifiers()
        {
            // Fallback order is port address, then Ethernet, then Wi-Fi. For example, a port
            // address of null and an Ethernet address of "" pass over to the Wi-Fi address.
            string printerIdentifier = IpAddressPort;
            if (String.IsNullOrEmpty(printerIdentifier))
            {
                printerIdentifier = IpAddressEthernet;
                if (String.IsNullOrEmpty(printerIdentifier))
                {
                    printerIdentifier = IpAddressWifi;
                    if (String.IsNullOrEmpty(printerIdentifier))
                    {
                        // When all three addresses are missing, an empty string is used instead of
                        // null, so AnalyticsIdentifiers never receives a null address from here.
                        printerIdentifier = @"";
                    }
                }
            }
            return new AnalyticsIdentifiers(SerialNumber, printerIdentifier);
        }
   
    }
}
