/*
 * Holds GUID strings shaped like the component, group and name arguments of SendPICLSetRequest;
 * unlike the other constant classes, these fields are not readonly, so any assignment changes them
 * for all later readers.
 */
namespace PrinterPreferences
{
    public class PICLPropertyIds
    {
        // Printer Unique Identifier
        public static string FirmwareComponent = "B80EB2EA-4F49-423A-875C-8ACB1ACB9734";
        public static string SubstratePrinterPropertiesGroup = "41B87577-BD88-48CE-BF21-BF5A6BFC9FE3";
        public static string GroupGeneral = "99A61D40-20CE-41EA-A579-EB92C6ED94C6";
        public static string OpenCoreThermalPrintingMethod = "7F4D08F4-94D4-4EB4-8F54-9D3E31FB49A7";
        public static string OpenCoreLabelType = "DAC8D758-79A8-4408-AD6E-8B8117FF9C2A";

    }
}
