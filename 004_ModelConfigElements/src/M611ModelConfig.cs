/*
 * Describes the M611 printer as a ModelConfig subclass. After base(), its constructor assigns
 * model names, USB identity, icon, firmware feature flags and installer settings that replace the
 * base values.
 */
namespace ModelConfigElements
{
    using System.Runtime.Serialization;

    [DataContract]
    public class M611ModelConfig : ModelConfig
    {
        public M611ModelConfig()
            : base()
        {
            COMPILED_MODEL = "M611";
            DEFAULT_PRINTER_MODEL = "M611";
            DEFAULT_PRINTER_USB_PID = 0x13;
            // USB_MODEL is lowercase here, unlike COMPILED_MODEL.
            USB_MODEL = "m611";
            SYRANEX_DRIVER_ICON = "M611.ico";
            // CheckVersion goes with the FW_VERSION_STORE_TO_FILE string below. This is the only
            // shown model that gives such a version; models set to NoSupport give none.
            FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.CheckVersion;
            FW_VERSION_STORE_TO_FILE = "1.3.809354";
            FEATURE_USE_WINUSB = true;
            FEATURE_CUT_AFTER_SET = true;
            FEATURE_JOB_NAME_OPTIONS = true;
            INSTALLER_DISPLAY_NAME = "Syranex™ M611 Printer";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = true;
            INSTALLER_REQUIRES_WINUSB = true;
            INSTALLER_IS_COMPOSITE_DEVICE = true;
            INSTALLER_NUM_INTERFACES = 2;
            INSTALLER_MSI_UPGRADE_CODE = "95933b66-35e8-4cd2-9fd6-85a9e2dd95b6";
            INSTALLER_BUNDLE_UPGRADE_CODE = "f996dca7-033c-468b-b752-db64d9549574";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "bb72b79f-2ac8-4bf5-bcaa-e17acddf5f5b";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex M611 Driver";
        }
    }
}
