/*
 * Describes the M511 printer as a DataContract-serializable ModelConfig subclass. Its constructor
 * runs base() first and then assigns this model's driver, media, orientation and installer values.
 * Each assignment replaces whatever the base constructor left in that member, and members not
 * named here keep the base value.
 */
namespace ModelConfigElements
{
    using System.Runtime.Serialization;

    [DataContract]
    public class M511ModelConfig : ModelConfig
    {
        public M511ModelConfig()
            : base()
        {
            COMPILED_MODEL = "M511";
            DEFAULT_PRINTER_MODEL = "M511";
            DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.WGL;
            DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.PICLLite;
            DEFAULT_PRINTER_BIDI_PORT = 9101;
            DEFAULT_MODEL_HINT = 1;
            DEFAULT_PRINTER_USB_PID = 0x10D;
            USB_MODEL = "M511";
            FEATURE_USE_WINUSB = true;
            FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
            FEATURE_PAGINATE_ON_PRINTER = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
            DEFAULT_MEDIA_WIDTH = 300;
            DEFAULT_MEDIA_HEIGHT = 1000;
            NATIVE_CONTINUOUS_ORIENTATION = ImageRotation.Deg180;
            NATIVE_DIECUT_ORIENTATION = ImageRotation.Deg180;
            FEATURE_BUFFER_PRINT_JOB_BYTES = true;
            INSTALLER_DISPLAY_NAME = "Syranex™ M511 Printer";
            INSTALLER_BONJOUR_NAME = "M511";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = false;
            INSTALLER_REQUIRES_WINUSB = true;
            INSTALLER_IS_COMPOSITE_DEVICE = true;
            INSTALLER_NUM_INTERFACES = 2;
            INSTALLER_LEGACY_DRIVER_NAME = "M511";
            // The three upgrade-code GUIDs differ from those of every other model shown. Windows
            // Installer matches installs by upgrade code, so changing one stops an upgrade from
            // finding the earlier install.
            INSTALLER_MSI_UPGRADE_CODE = "9112347d-78a1-428e-a32c-7ba578b1537b";
            INSTALLER_BUNDLE_UPGRADE_CODE = "ed5b3e97-1b7a-4335-9b34-d90f8ed413e0";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "39d63f2f-bab2-42cd-8225-f56912896191";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex M511 Driver";
        }
    }
}
