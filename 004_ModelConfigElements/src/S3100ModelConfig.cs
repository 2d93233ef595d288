/*
 * Describes the S3100 printer. After base(), the constructor assigns model names, model hint,
 * continuous orientation, VGL language ids, USB product id, bidi port, store-to-file support and
 * installer settings, each overriding the base value.
 */
namespace ModelConfigElements
{
    using System.Runtime.Serialization;

    [DataContract]
    public class S3100ModelConfig : ModelConfig
    {
        public S3100ModelConfig()
            : base()
        {
            COMPILED_MODEL = "S3100";
            DEFAULT_PRINTER_MODEL = "S3100";
            DEFAULT_MODEL_HINT = 56;
            NATIVE_CONTINUOUS_ORIENTATION = ImageRotation.Deg180;
            DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.VGL;
            DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.VGL;
            DEFAULT_PRINTER_USB_PID = 0x08;
            USB_MODEL = "S3100";
            // This model's bidi port is 9100, while the M511, M610 and M710 use 9101.
            DEFAULT_PRINTER_BIDI_PORT = 9100;
            FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
            INSTALLER_DISPLAY_NAME = "Syranex™ S3100 Printer";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = true;
            INSTALLER_REQUIRES_WINUSB = false;
            INSTALLER_IS_COMPOSITE_DEVICE = false;
            // This model has zero interfaces, is non-composite and does not require WinUSB, unlike
            // the single interface set for the M610.
            INSTALLER_NUM_INTERFACES = 0;
            INSTALLER_MSI_UPGRADE_CODE = "dc825919-f177-4ca9-9af4-ae7b7a299216";
            INSTALLER_BUNDLE_UPGRADE_CODE = "8cb7bcbc-d7ab-4cf8-9aee-8b5ff6470ccb";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "c2e4b837-db85-46f5-a196-2424f2890378";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex S3100 Driver";
        }
    }
}
