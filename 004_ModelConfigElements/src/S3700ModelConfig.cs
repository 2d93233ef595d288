/*
 * Describes the S3700 color printer. After base(), the constructor assigns model names, USB
 * identity, WinUSB use, spot-color and color flags, 24-bit depth, bitmap offsets off and installer
 * settings, each overriding the base value.
 */
namespace ModelConfigElements
{
    using System.Runtime.Serialization;

    [DataContract]
    public class S3700ModelConfig : ModelConfig
    {
        public S3700ModelConfig()
            : base()
        {
            COMPILED_MODEL = "S3700";
            DEFAULT_PRINTER_MODEL = "S3700";
            DEFAULT_PRINTER_USB_PID = 0x10E;
            USB_MODEL = "S3700";
            FEATURE_USE_WINUSB = true;
            FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
            // Spot color, general color and 24-bit depth are set together here; the M811J sets the
            // last two but not spot color.
            FEATURE_SPOT_COLOR = true;
            FEATURE_HAS_COLOR = true;
            DEFAULT_PRINTER_BITDEPTH = 24;
            FEATURE_BITMAP_OFFSETS = false;
            INSTALLER_DISPLAY_NAME = "Syranex™ S3700 Printer";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = true;
            INSTALLER_REQUIRES_WINUSB = false;
            INSTALLER_IS_COMPOSITE_DEVICE = true;
            INSTALLER_NUM_INTERFACES = 2;
            // The legacy driver name differs from the model name, unlike the M511.
            INSTALLER_LEGACY_DRIVER_NAME = "SyranexS3700";
            INSTALLER_MSI_UPGRADE_CODE = "bff83f56-956c-4dc0-a9c3-88690da28144";
            INSTALLER_BUNDLE_UPGRADE_CODE = "037b6c3e-9e2c-4612-9959-2fbed8769c7e";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "d98297b8-5f09-4636-800e-46fabe916ad5";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex S3700 Driver";
        }
    }
}
