/*
 * Sets the i3300 profile by overriding base ModelConfig values in its constructor; settings it
 * does not assign keep their base values. ModelFactory resolves "i3300" to this class by its name,
 * and PrinterSpecificHeaderWriter emits i3300Config, the second name in
 * PrinterConfigWrapperHeaderWriter's list.
 */
using System.Runtime.Serialization;

namespace ModelConfigElements
{
    [DataContract]
    public class i3300ModelConfig : ModelConfig
    {
        public i3300ModelConfig()
        {
            // Application Related:
            COMPILED_MODEL = "i3300";

            // The following definition is used by firmware, printer driver and management
            // Not used by host app (that only takes model at compilation)
            DEFAULT_PRINTER_MODEL = "i3300";

            // Among the profiles shown, only this one overrides NATIVE_CONTINUOUS_ORIENTATION,
            // here to a 180-degree rotation.
            NATIVE_CONTINUOUS_ORIENTATION = ImageRotation.Deg180;
            DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.VGL;
            DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.VGL;
            DEFAULT_PRINTER_USB_PID = 0x14;
            USB_MODEL = "i3300";
            DEFAULT_PRINTER_BIDI_PORT = 9100;
            FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
            // Installer Related
            INSTALLER_DISPLAY_NAME = "Syranex™ i3300 Printer";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = true;
            INSTALLER_REQUIRES_WINUSB = false;
            INSTALLER_IS_COMPOSITE_DEVICE = false;
            // Zero interfaces fits this model not being a composite USB device.
            INSTALLER_NUM_INTERFACES = 0;
            INSTALLER_MSI_UPGRADE_CODE = "6bf368d4-d8df-44f0-b1b7-06b76cf2d4ff";
            INSTALLER_BUNDLE_UPGRADE_CODE = "92511f4e-c0b5-4f02-8b52-09a246c7a694";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "a8c44443-6203-4599-bf51-928500e958bc";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex i3300 Driver";
        }
    }
}
