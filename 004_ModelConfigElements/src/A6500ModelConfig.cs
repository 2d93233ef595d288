/*
 * Sets the A6500 profile by overriding base ModelConfig values in its constructor; settings it
 * does not assign keep their base values. ModelFactory resolves "A6500" to this class by its name.
 * PrinterSpecificHeaderWriter emits a C++ class named A6500Config from DEFAULT_PRINTER_MODEL,
 * which is the name PrinterConfigWrapperHeaderWriter lists last in its includes and variant.
 */
using System.Runtime.Serialization;

namespace ModelConfigElements
{
    [DataContract]
    public class A6500ModelConfig : ModelConfig
    {
        public A6500ModelConfig()
        {
            // Application Related:
            COMPILED_MODEL = "A6500";

            // The following definition is used by firmware, printer driver and management
            // Not used by host app (that only takes model at compilation)
            DEFAULT_PRINTER_MODEL = "A6500";

            FEATURE_CUT_OPTIONS = false;
            DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.WGL;
            DEFAULT_MODEL_HINT = 2;
            DEFAULT_PRINTER_USB_PID = 0x102;
            // Among the profiles shown, only this one overrides DEFAULT_MAX_JOB_NAME_LENGTH; the
            // others keep the base value.
            DEFAULT_MAX_JOB_NAME_LENGTH = 40;
            USB_MODEL = "Wraptor A6500";
            FEATURE_USE_WINUSB = true;
            FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
            FEATURE_JOB_NAME_OPTIONS = true;
            // Same wrapper flag as A6200.
            FEATURE_WRAPPER_PRINTER = true;
            // Installer Related
            INSTALLER_DISPLAY_NAME = "Syranex™ A6500 Printer";
            INSTALLER_BONJOUR_NAME = "Wraptor A6500";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = true;
            INSTALLER_REQUIRES_WINUSB = true;
            INSTALLER_IS_COMPOSITE_DEVICE = true;
            INSTALLER_NUM_INTERFACES = 2;
            INSTALLER_LEGACY_DRIVER_NAME = "Wraptor A6500";
            INSTALLER_MSI_UPGRADE_CODE = "94cb6c3c-6f8c-4737-9826-25d1a6e45c71";
            INSTALLER_BUNDLE_UPGRADE_CODE = "2f2df1ac-3766-4ed8-bdec-c214d213775c";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "f9bcc352-88b8-4c8b-bc7f-0c8247f0b9a4";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex A6500 Driver";
        }
    }
}
