/*
 * Declares numeric codes exchanged with the driver as setting values. Most are uint and list their
 * values, so each name keeps its driver number. CutOptions, PeelOptions and BooleanOperations
 * number implicitly in declaration order, so inserting or reordering a member shifts every later
 * value.
 */
namespace PrinterPreferences
{
    public enum SubstrateMode : uint
    {
        Unknown = 0,
        NotPresent = 1,
        SmartCell = 2,
        Manual = 3,
    }

    public enum BooleanOperations
    {
        Not,
        And,
        Or,
        Xor,
        Matches,
        FeatureSupported,
        IsStringEmptyOrWhitespace,
        FirmwareSupportAvailable
    }

    /// <summary>
    /// Starts at 1, so default(PclId) is 0 and matches no member.
    /// </summary>
    public enum PclId
    {
        VGL = 1,
        AEPP = 2,
        WGL = 3,
        ZPL = 4
    }

    public enum StoretoFileOption : uint
    {
        PrintDirectly = 0,
        StoreToFileNextJob = 1,
        AlwaysStoreToFile = 2
    }

    public enum MeasurementUnits : uint
    {
        Inches = 0,
        Millimeters = 1
    }

    public enum ThermalPrintingMethods : uint
    {
        DirectThermal = 0,
        ThermalTransfer = 1
    }

    public enum ManualMediaSettings : uint
    {
        Continuous = 0,
        Notched = 1,
        Gapped = 2,
        BlackMark = 3
    }

    /// <summary>
    /// Portrait is 1, so a zero-initialised value is neither orientation.
    /// </summary>
    public enum PageOrientations : uint
    {
        Portrait = 1,
        Landscape = 2
    }

    public enum ImageRotation : uint
    {
        Rotate0 = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3
    }

    public enum OffSetDirection : uint
    {
        Left = 0,
        Right = 1,
        Top = 2,
        Bottom = 3
    }

    /// <summary>
    /// The implicit values are EndOfPage 1, EndOfJob 2, CutAfterSet 3, PerfCutEndOfJob 4,
    /// PerfCutAfterSet 5 and PerfAndFullCutAfterSet 6.
    /// </summary>
    public enum CutOptions : uint
    {
        NoCut = 0,
        EndOfPage,
        EndOfJob,
        CutAfterSet,
        PerfCutEndOfJob,
        PerfCutAfterSet,
        PerfAndFullCutAfterSet
    }

    /// <summary>
    /// Shares names with CutOptions but not numbers: EndOfJob is 0 here and 2 there, so casting
    /// between the two changes meaning.
    /// </summary>
    public enum PerfCutterOptions : uint
    {
        EndOfJob = 0,
        CutAfterSet = 1,
        PerfAndFullCutAfterSet = 2,
        Never = 3
    }

    public enum PerfCutterCutTypes : uint
    {
        FullCut = 0,
        PerfCut = 1
    }

    public enum PeelOptions : uint
    {
        StandardPrint, // = 0
        PeelPresentManualNext, // = 1
        PeelPresentAutoNext, // = 2
        InternalRewind, // = 3
    }

    public enum FileNameOption : uint
    {
        UseApplicationName = 0,
        UseSpecifiedFileName = 1,
        PromptFilename = 2
    }

    public enum SpotColorBackgroundModes : uint
    {
        DisableRemoval = 0,
        BidiSubstrateColor = 1,
        WhiteAsBackground = 2
    }

    public enum PostPrintAccessories : uint
    {
        TearOff = 0, 
        AutoCutter = 1, 
        PeelMode = 2,
        PeelModeWithLabelTaken = 3,
        PerfCutter = 4, 
        Rewinder = 5  
    }

    public enum LengthUnitConvertParams : uint
    {
        SpeedSetting = 0
    }


}
