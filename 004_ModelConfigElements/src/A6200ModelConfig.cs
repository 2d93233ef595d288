/*
 * Sets the A6200 profile by overriding base ModelConfig values in its constructor; unassigned
 * settings keep base values. ModelFactory resolves "A6200" to this class by its name.
 * PrinterSpecificHeaderWriter turns DEFAULT_PRINTER_MODEL into a C++ class named A6200Config, and
 * that name appears in the list PrinterConfigWrapperHeaderWriter includes and puts into its
 * variant.
 */
using System.Runtime.Serialization;

namespace ModelConfigElements
{
    [DataContract]
    public class A6200ModelConfig : ModelConfig
    {
        public A6200ModelConfig()
        {
            // Application Related:
            COMPILED_MODEL = "A6200";

            // The following definition is used by firmware, printer driver and management
            // Not used by host app (that only takes model at compilation)
            DEFAULT_PRINTER_MODEL = "A6200";

            FEATURE_CUT_OPTIONS = false;
            DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.WGL;
            DEFAULT_MODEL_HINT = 2;
            // This product ID differs from those in the A5500 (0x106) and A6500 (0x102) profiles.
            DEFAULT_PRINTER_USB_PID = 0x105;
            // USB_MODEL and the Bonjour and legacy driver names here differ from COMPILED_MODEL,
            // so these settings cannot be read interchangeably.
            USB_MODEL = "Wraptor A6200";
            FEATURE_USE_WINUSB = true;
            FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
            FEATURE_JOB_NAME_OPTIONS = true;
            FEATURE_WRAPPER_PRINTER = true;
            // Installer Related
            INSTALLER_DISPLAY_NAME = "Syranex™ A6200 Printer";
            INSTALLER_BONJOUR_NAME = "Wraptor A6200";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = true;
            INSTALLER_REQUIRES_WINUSB = true;
            INSTALLER_IS_COMPOSITE_DEVICE = true;
            INSTALLER_NUM_INTERFACES = 2;
            INSTALLER_LEGACY_DRIVER_NAME = "Wraptor A6200";
            INSTALLER_MSI_UPGRADE_CODE = "895a1c3e-d391-44e8-a232-a73d560525f1";
            INSTALLER_BUNDLE_UPGRADE_CODE = "3cfe5a28-678e-4b8e-b840-be16eaa0b070";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "5cbdce91-e498-46a6-b129-9b2db3f27ef3";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex A6200 Driver";
        }
    }
}
