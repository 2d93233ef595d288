/*
 * Declares one class whose every field is a public static readonly string, arranged by comments
 * into metric names, print job fields, settings keys, navigation events and common values. It
 * computes nothing: renaming a field leaves every string unchanged, while editing a value changes
 * the text that each reader of that field receives. Several names also exist in MetricNames with
 * identical values, but some related fields do not line up, as noted below.
 */
namespace PrinterPreferences
{
    /// <summary>
    /// Only static members are declared, so the class is used by name rather than through an
    /// instance. The fields are static readonly instead of const, so code in other assemblies reads
    /// each value at run time rather than compiling a copy in, and a changed value takes effect
    /// without rebuilding that code.
    /// </summary>
    public class AnalyticConsts
    {
        // Metric Names
        public static readonly string CurrentPrintJob = "CurrentPrintJob";
        public static readonly string PrinterAdded = "PrinterAdded";
        public static readonly string InstalledPartChanged = "InstalledpartChanged";
        public static readonly string MediaYNumberChanged = "MediaYNumberChanged";
        public static readonly string DriverInstalled = "DriverInstalled";     
        /// <summary>
        /// Each value from here through DriverVersion is spelled exactly like its field name, so a
        /// field and its string can be matched by sight.
        /// </summary>
        public static readonly string OSVersion = "OSVersion";
        public static readonly string ClientId = "ClientId";
        public static readonly string ComputerName = "ComputerName";
        public static readonly string MachineGuid = "MachineGuid";
        public static readonly string MachineArch = "MachineArch";
        public static readonly string ProcessorName = "ProcessorName";
        public static readonly string Country = "Country";
        public static readonly string Language = "Language";
        public static readonly string Timezone = "Timezone";
        public static readonly string Locale = "Locale";
        public static readonly string SyranexWorkstationId = "SyranexWorkstationId";
        public static readonly string PrinterModel = "PrinterModel";
        public static readonly string DriverVersion = "DriverVersion";

        // Print Job Metrics
        public static readonly string PrintJobEvent = "PrintJob";
        /// <summary>
        /// Unlike its neighbours, this value drops the PrintJobStatus_ prefix and is just the word
        /// Sending.
        /// </summary>
        public static readonly string PrintJobStatus_Sending = "Sending";
        public static readonly string Collate = "Collate";
        public static readonly string JobSource = "JobSource";
        public static readonly string JobCreator = "JobCreator";
        public static readonly string LabelPart = "LabelPart";
        public static readonly string YNumber = "YNumber";
        public static readonly string NumCopies = "NumCopies";
        public static readonly string NumPages = "NumPages";
        public static readonly string PrintQuality = "PrintQuality";
        public static readonly string CuttingOption = "CuttingOption";
        public static readonly string CutAfterSetCount = "CutAfterSetCount";
        public static readonly string PeelOption = "PeelOption";
        public static readonly string PageOrientation = "PageOrientation";
        public static readonly string MirrorPrint = "MirrorPrint";
        public static readonly string ReverseOrder = "ReverseOrder";
        public static readonly string PrintToFile = "PrintToFile";
        public static readonly string BitmapXOffset = "BitmapXOffset";
        public static readonly string BitmapYOffset = "BitmapYOffset";
        public static readonly string AdditionalRotation = "AdditionalRotation";
        public static readonly string SubstrateMode = "SubstrateMode";
        public static readonly string ThermalPrintingMethod = "ThermalPrintingMethod";
        public static readonly string LabelRollType = "LabelRollType";
        public static readonly string UsePrinterSettings = "UsePrinterSettings";
        public static readonly string PrintSpeed = "PrintSpeed";
        public static readonly string PrintEnergy = "PrintEnergy";
        public static readonly string PrintJobSize = "PrintJobSize";
        public static readonly string InkheadTypeMono = "InkheadTypeMono";
        public static readonly string InkheadTypeCmy = "InkheadTypeCmy";
        public static readonly string ContinuousLength = "ContinuousLength";
        public static readonly string ConnectionType = "ConnectionType";
        /// <summary>
        /// The value is PrintingApplication, without the Current prefix, while
        /// MetricNames.CurrentPrintingApplication keeps it, so the two fields yield different
        /// strings.
        /// </summary>
        public static readonly string CurrentPrintingApplication = "PrintingApplication";
        /// <summary>
        /// Likewise CurrentOpenApplications here differs from MetricNames.CurrentOpenApps, and
        /// ReverseOrder differs from MetricNames.ReversePrint, so text from one class does not
        /// match the other.
        /// </summary>
        public static readonly string CurrentOpenApplications = "CurrentOpenApplications";
        public static readonly string PrinterSerialNumber = "PrinterSerialNumber";
        public static readonly string FirmwareVersion = "FirmwareVersion";
        public static readonly string InkheadSerialNumberMono = "InkheadSerialNumberMono";
        public static readonly string InkheadSerialNumberCmy = "InkheadSerialNumberCmy";
        public static readonly string SubstrateRomId = "SubstrateRomId";
        public static readonly string PostPrintAccessoryType = "PostPrintAccessoryType";
        /// <summary>
        /// AEPP, VGL and WGL keep their own names as their values.
        /// </summary>
        public static readonly string AEPP = "AEPP";
        public static readonly string VGL = "VGL";
        public static readonly string WGL = "WGL";

        // Settings
        public static readonly string PrinterPreferencesSessionGuid = "PrinterPreferencesSessionGuid";
        public static readonly string SettingChanged = "SettingChanged";
        public static readonly string DisplayUnit = "DisplayUnit";
        public static readonly string CustomSupplyHeight = "CustomSupplyHeight";
        public static readonly string CustomSupplyWidth = "CustomSupplyWidth";
        public static readonly string LabelRefreshButton = "LabelRefreshButton";

        // Page Navigation (Events)
        public static readonly string BPULaunchedFromPreferences = "BPULaunchedFromPreferences";
        /// <summary>
        /// The navigation events come in four pairs, each with a FromPreferences field and a plain
        /// field holding distinct values. This value is the only one in the class that contains a
        /// space, so it has to be matched with the space included.
        /// </summary>
        public static readonly string BPULaunched = "BPU Launched";
        public static readonly string WebpageLaunchedFromPreferences = "WebpageLaunchedFromPreferences";
        /// <summary>
        /// The value carries a Printer prefix that the field name lacks.
        /// </summary>
        public static readonly string WebpageLaunched = "PrinterWebpageLaunched";
        public static readonly string ZplFileSentFromPreferences = "ZplFileSentFromPreferences";
        public static readonly string ZplFileSent = "ZplFileSent";
        public static readonly string SupportReportCreatedFromPreferences = "SupportReportCreatedFromPreferences";
        public static readonly string SupportReportCreated = "SupportReportCreated";

        // Common Values
        public static readonly string True = "True";
        /// <summary>
        /// True and False match the text that Boolean.ToString produces, so a bool turned into a
        /// string compares equal to one of them.
        /// </summary>
        public static readonly string False = "False";
        public static readonly string Portrait = "Portrait";
        public static readonly string Landscape = "Landscape";
        public static readonly string TCP = "TCP";
        public static readonly string USB = "USB";
        public static readonly string File = "File";
        public static readonly string Other = "Other";
        public static readonly string OldValue = "OldValue";
        public static readonly string NewValue = "NewValue";
        public static readonly string NotFound = "NotFound";
        /// <summary>
        /// Unknown here is the word itself, whereas MetricNames.Unknown holds a different value, so
        /// the two fields are not interchangeable.
        /// </summary>
        public static readonly string Unknown = "Unknown";
        public static readonly string Clicked = "Clicked";
        public static readonly string Timestamp = "Timestamp";
        public static readonly string TimestampUTC = "TimestampUTC";
        public static readonly string EventName = "EventName";
        public static readonly string EventValue = "EventValue";
        public static readonly string Details = "Details";
    }
}
