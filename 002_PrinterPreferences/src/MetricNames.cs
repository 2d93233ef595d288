/*
 * Declares one class of public static readonly strings covering printer identity, network,
 * resolution, media, ribbon, print settings, calibration files and file output. Apart from
 * Unknown, each value is its field name spelled out exactly, so the field name shows the string
 * that readers receive. It computes nothing and has no members beyond these fields.
 */
namespace PrinterPreferences
{
    public class MetricNames
    {
        public static readonly string Unknown = "";
        /// <summary>
        /// PrinterModel, PrinterSerialNumber and FirmwareVersion hold the same text as the fields
        /// of the same name in AnalyticConsts.
        /// </summary>
        public static readonly string PrinterModel = "PrinterModel";
        public static readonly string PrinterSerialNumber = "PrinterSerialNumber";
        public static readonly string FirmwareVersion = "FirmwareVersion";
        /// <summary>
        /// Three separate IP address keys exist, for Ethernet, Wi-Fi and the port, alongside
        /// separate connected flags for Ethernet and Wi-Fi.
        /// </summary>
        public static readonly string IpAddressEthernet = "IpAddressEthernet";
        public static readonly string IpAddressWifi = "IpAddressWifi";
        public static readonly string IpAddressPort = "IpAddressPort";
        public static readonly string IsEthernetConnected = "IsEthernetConnected";
        public static readonly string IsWifiConnected = "IsWifiConnected";
        /// <summary>
        /// XDpi and YDpi are separate keys, so horizontal and vertical resolution can differ;
        /// PrintheadDpiOverride is a third, independent key.
        /// </summary>
        public static readonly string XDpi = "XDpi";
        public static readonly string YDpi = "YDpi";
        public static readonly string PrintheadDpiOverride = "PrintheadDpiOverride";
        public static readonly string MediaPartNo = "MediaPartNo";
        public static readonly string MediaColor = "MediaColor";
        /// <summary>
        /// MediaYNumber differs from AnalyticConsts.YNumber, so the two classes give different
        /// strings for what their names pair up.
        /// </summary>
        public static readonly string MediaYNumber = "MediaYNumber";
        public static readonly string MediaBNumber = "MediaBNumber";
        public static readonly string RibbonPartNo = "RibbonPartNo";
        public static readonly string RibbonYNumber = "RibbonYNumber";
        /// <summary>
        /// Remaining amounts and their percentages use separate keys, one pair for substrate and
        /// one for ribbon.
        /// </summary>
        public static readonly string SubstrateRemaining = "SubstrateRemaining";
        public static readonly string SubstrateRemainingPercent = "SubstrateRemainingPercent";
        public static readonly string RibbonRemaining = "RibbonRemaining";
        public static readonly string RibbonRemainingPercent = "RibbonRemainingPercent";
        public static readonly string MediaWidth = "MediaWidth";
        public static readonly string MediaHeight = "MediaHeight";
        public static readonly string PrintableWidth = "PrintableWidth";
        public static readonly string PrintableHeight = "PrintableHeight";
        public static readonly string MediaXOffset = "MediaXOffset";
        public static readonly string MediaYOffset = "MediaYOffset";
        /// <summary>
        /// BitmapXOffset and BitmapYOffset match the AnalyticConsts fields of the same names, while
        /// MediaXOffset and MediaYOffset have no counterpart there.
        /// </summary>
        public static readonly string BitmapXOffset = "BitmapXOffset";
        public static readonly string BitmapYOffset = "BitmapYOffset";
        public static readonly string HorizontalGap = "HorizontalGap";
        public static readonly string PartsAcross = "PartsAcross";
        public static readonly string IsContinuous = "IsContinuous";
        public static readonly string IsSubstrateValid = "IsSubstrateValid";
        public static readonly string IsCustom = "IsCustom";        
        public static readonly string UsePrinterSettings = "UsePrinterSettings";
        public static readonly string PrintEnergy = "PrintEnergy";
        /// <summary>
        /// Six keys end in OnPrinter, each beside a field of the same name without the suffix:
        /// PrintEnergy, PrintSpeed, CutOption, CutAfterSetInterval, PerfCutAfterSetInterval and
        /// PeelOption. Each pair holds two different strings.
        /// </summary>
        public static readonly string PrintEnergyOnPrinter = "PrintEnergyOnPrinter";
        public static readonly string PrintSpeed = "PrintSpeed";
        public static readonly string PrintSpeedOnPrinter = "PrintSpeedOnPrinter";
        /// <summary>
        /// Speed has four limit keys, MaxSupportedPrintSpeed and MaxRecommendedPrintSpeed here plus
        /// MaxPrintSpeed and MinPrintSpeed further down, each a distinct string.
        /// </summary>
        public static readonly string MaxSupportedPrintSpeed = "MaxSupportedPrintSpeed";
        public static readonly string MaxRecommendedPrintSpeed = "MaxRecommendedPrintSpeed";
        public static readonly string PrintheadMonoInkType = "PrintheadMonoInkType";
        public static readonly string PrintheadCmyInkType = "PrintheadCmyInkType";
        /// <summary>
        /// These serial ID keys differ from AnalyticConsts.InkheadSerialNumberMono,
        /// InkheadSerialNumberCmy and SubstrateRomId, so the two classes give different strings for
        /// them.
        /// </summary>
        public static readonly string PrintheadMonoSerialId = "PrintheadMonoSerialId";
        public static readonly string PrintheadCmySerialId = "PrintheadCmySerialId";
        public static readonly string SubstrateSerialId = "SubstrateSerialId";
        public static readonly string PortType = "PortType";
        public static readonly string DynamicPrintPort = "DynamicPrintPort";
        public static readonly string AdditionalRotation = "AdditionalRotation";        
        public static readonly string PostPrintAccessory = "PostPrintAccessory";
        public static readonly string PrinterAccessoryMode = "PrinterAccessoryMode";        
        public static readonly string CutOptionOnPrinter = "CutOptionOnPrinter";
        public static readonly string CutAfterSetIntervalOnPrinter = "CutAfterSetIntervalOnPrinter";
        public static readonly string PerfCutAfterSetIntervalOnPrinter = "PerfCutAfterSetIntervalOnPrinter";
        public static readonly string PeelOptionOnPrinter = "PeelOptionOnPrinter";
        public static readonly string SubstrateMode = "SubstrateMode";
        public static readonly string ThermalPrintingMethod = "ThermalPrintingMethod";
        public static readonly string LabelRollType = "LabelRollType";
        public static readonly string PrinterBitDepth = "PrinterBitDepth";
        public static readonly string PrinterPCL = "PrinterPCL";        
        public static readonly string SpotColorEnabledRibbons = "SpotColorEnabledRibbons";
        public static readonly string SpotColorBackgroundMode = "SpotColorBackgroundMode";
        public static readonly string CutOption = "CutOption";        
        public static readonly string MirrorPrint = "MirrorPrint";
        /// <summary>
        /// StoreToFile and StoreToFilePersist are distinct keys, as are the file-name keys near the
        /// end of the class.
        /// </summary>
        public static readonly string StoreToFile = "StoreToFile";
        public static readonly string StoreToFilePersist = "StoreToFilePersist";
        public static readonly string IsSyranexWorkstationSettings = "IsSyranexWorkstationSettings";
        public static readonly string IncludeCustomForms = "IncludeCustomForms";
        public static readonly string DefaultLengthContinuousMedia = "DefaultLengthContinuousMedia";
        /// <summary>
        /// The flag's key abbreviates its words while DefaultLengthContinuousMedia spells them out;
        /// both must be used exactly as written.
        /// </summary>
        public static readonly string DefLenContMediaHasBeenSet = "DefLenContMediaHasBeenSet";
        public static readonly string PrefOrientation = "PrefOrientation";
        public static readonly string Collate = "Collate";        
        /// <summary>
        /// ReversePrint differs from AnalyticConsts.ReverseOrder, while Collate above matches its
        /// AnalyticConsts namesake.
        /// </summary>
        public static readonly string ReversePrint = "ReversePrint";
        /// <summary>
        /// Four print mode keys cover the start mode, an index, a name and the current list of
        /// modes.
        /// </summary>
        public static readonly string StartPrintMode = "StartPrintMode";
        public static readonly string PrintModeIndex = "PrintModeIndex";
        public static readonly string PrintModeName = "PrintModeName";
        public static readonly string CurrentPrintModes = "CurrentPrintModes";
        public static readonly string DisplayMetricUnits = "DisplayMetricUnits";        
        /// <summary>
        /// Four keys name calibration files: halftone threshold, ICC profile, linearization and
        /// total ink limiting.
        /// </summary>
        public static readonly string HalftoneThresholdFile = "HalftoneThresholdFile";
        public static readonly string ICCProfileFile = "ICCProfileFile";
        public static readonly string LinearizationFile = "LinearizationFile";
        public static readonly string TotalInkLimitingFile = "TotalInkLimitingFile";                      
        public static readonly string IsBidiConnected = "IsBidiConnected";
        public static readonly string CustomPageWidth = "CustomPageWidth";
        public static readonly string CustomPageHeight = "CustomPageHeight";
        /// <summary>
        /// Print energy has a step key as well as maximum and minimum keys.
        /// </summary>
        public static readonly string PrintEnergyStep = "PrintEnergyStep";
        public static readonly string MaxPrintEnergy = "MaxPrintEnergy";
        public static readonly string MinPrintEnergy = "MinPrintEnergy";
        public static readonly string PeelOption = "PeelOption";
        public static readonly string CutAfterSetInterval = "CutAfterSetInterval";
        public static readonly string PerfCutAfterSetInterval = "PerfCutAfterSetInterval";
        public static readonly string MaxPrintSpeed = "MaxPrintSpeed";
        public static readonly string MinPrintSpeed = "MinPrintSpeed";
        /// <summary>
        /// These two differ from AnalyticConsts, whose values are PrintingApplication and
        /// CurrentOpenApplications.
        /// </summary>
        public static readonly string CurrentPrintingApplication = "CurrentPrintingApplication";
        public static readonly string CurrentOpenApps = "CurrentOpenApps";
        /// <summary>
        /// The file-output keys run to the end of the class: naming option, specified name, counter
        /// append, user ID prepend, the counter itself and a prompted name.
        /// </summary>
        public static readonly string FileNameOption = "FileNameOption";
        public static readonly string SpecifiedFileName = "SpecifiedFileName";
        public static readonly string AppendFileNameCounter = "AppendFileNameCounter";
        public static readonly string PrependFileNameUserId = "PrependFileNameUserId";
        public static readonly string FileNameCounter = "FileNameCounter";
        public static readonly string PromptedFilename = "PromptedFilename";       
    }
}
