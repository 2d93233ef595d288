/*
 * Sets the C1-30 profile by overriding base ModelConfig values, including size limits, streaming
 * and ESM support, ZPL and alternate branding. The class name uses '_' because '-' cannot appear
 * in a C# identifier; ModelFactory swaps '-' for '_' when looking the type up and back when
 * listing models.
 */
using System.Runtime.Serialization;

namespace ModelConfigElements;

[DataContract]
public class C1_30ModelConfig : ModelConfig
{
    public C1_30ModelConfig()
    {
        // Application Related:
        COMPILED_MODEL = "C1-30";

        // The following definition is used by firmware, printer driver and management
        // Not used by host app (that only takes model at compilation)
        DEFAULT_PRINTER_MODEL = "C1-30";

        FEATURE_CUT_OPTIONS = false;
        // Among the profiles shown, only this one overrides the width and length limits.
        DEFAULT_MAX_WIDTH = 1250;
        DEFAULT_MAX_LENGTH = 11500;
        DEFAULT_PRINTER_USB_PID = 0x18;
        USB_MODEL = "C1-30";
        FEATURE_USE_WINUSB = true;
        FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
        FEATURE_PRINTER_ANALYTICS_FILES = true;
        FEATURE_JOB_STREAMING = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
        FEATURE_ESM_SUPPORT = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
        FEATURE_SUPPORTS_ZPL = true;
        USE_TELNODOR_BRANDING = true;
        // Installer Related
        INSTALLER_DISPLAY_NAME = "TELNODOR by Syranex™ C1-30 Printer";
        INSTALLER_HAS_USB = true;
        INSTALLER_HAS_NETWORK = true;
        // Unlike the other composite-device profiles shown, this one leaves WinUSB out of the
        // installer requirements even though FEATURE_USE_WINUSB is true.
        INSTALLER_REQUIRES_WINUSB = false;
        INSTALLER_IS_COMPOSITE_DEVICE = true;
        INSTALLER_NUM_INTERFACES = 2;
        INSTALLER_MSI_UPGRADE_CODE = "490e87f2-8be5-4379-bcb2-d2fae006560d";
        INSTALLER_BUNDLE_UPGRADE_CODE = "0f7ceefd-de4c-4429-a1fc-d33a8a36cd64";
        INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "bcf44e80-6a4f-4ed5-8142-9ad873c4c114";
        INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "TELNODOR by Syranex C1-30 Driver";
    }
}
