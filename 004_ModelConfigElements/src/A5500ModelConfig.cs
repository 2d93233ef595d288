/*
 * Defines the A5500 model profile: the constructor overrides base ModelConfig settings with this
 * model's names, USB identifiers, feature flags and installer values, and anything it does not
 * assign keeps the base value. ModelFactory finds it by the model name "A5500", and the header
 * writers take such an object and emit the entries its GetProperties returns.
 */
using System.Runtime.Serialization;

namespace ModelConfigElements;

[DataContract]
public class A5500ModelConfig : ModelConfig
{
    /// <summary>
    /// Runs after the base constructor, so each assignment here replaces the base default.
    /// </summary>
    public A5500ModelConfig()
    {
        // Application Related:
        COMPILED_MODEL = "A5500";

        // The following definition is used by firmware, printer driver and management
        // Not used by host app (that only takes model at compilation)
        DEFAULT_PRINTER_MODEL = "A5500";

        FEATURE_CUT_OPTIONS = false;
        DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.WGL;
        DEFAULT_MODEL_HINT = 2;
        DEFAULT_PRINTER_USB_PID = 0x106;
        USB_MODEL = "A5500";
        FEATURE_USE_WINUSB = true;
        FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
        FEATURE_JOB_NAME_OPTIONS = true;
        // The A6200 and A6500 profiles set FEATURE_WRAPPER_PRINTER here instead of this flag.
        FEATURE_FLAGGER_PRINTER = true;
        // Installer Related
        INSTALLER_DISPLAY_NAME = "Syranex™ A5500 Flag Printer Applicator";
        INSTALLER_BONJOUR_NAME = "A5500";
        INSTALLER_HAS_USB = true;
        INSTALLER_HAS_NETWORK = true;
        INSTALLER_REQUIRES_WINUSB = true;
        INSTALLER_IS_COMPOSITE_DEVICE = true;
        INSTALLER_NUM_INTERFACES = 2;
        INSTALLER_LEGACY_DRIVER_NAME = "A5500";
        INSTALLER_MSI_UPGRADE_CODE = "7dfc15bc-a860-4103-b115-6c51a1ce98b3";
        INSTALLER_BUNDLE_UPGRADE_CODE = "8417bf7f-3b65-448f-a5b7-052b345bb51a";
        INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "6bda38ae-a900-4a62-968b-e58654136493";
        INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex A5500 Driver";
    }
}
