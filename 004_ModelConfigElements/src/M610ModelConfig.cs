/*
 * Describes the M610 printer. After base() runs, the constructor overwrites the model names, VGL
 * language ids, USB product id, bidi port, media height and installer settings, so these values
 * win over the base ones.
 */
namespace ModelConfigElements
{
    using System.Runtime.Serialization;

    [DataContract]
    public class M610ModelConfig : ModelConfig
    {
        public M610ModelConfig()
            : base()
        {
            COMPILED_MODEL = "M610";
            DEFAULT_PRINTER_MODEL = "M610";
            DEFAULT_MODEL_HINT = 16;
            DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.VGL;
            DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.VGL;
            DEFAULT_PRINTER_USB_PID = 0x10B;
            USB_MODEL = "M610";
            DEFAULT_PRINTER_BIDI_PORT = 9101;
            FEATURE_CUT_END_OF_JOB = false;
            FEATURE_JOB_NAME_OPTIONS = true;
            DEFAULT_MEDIA_HEIGHT = 1900;
            INSTALLER_DISPLAY_NAME = "Syranex™ M610 Printer";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = false;
            // The installer treats this model as a plain single-interface USB device: no WinUSB
            // requirement, not composite, one interface, and no network install.
            INSTALLER_REQUIRES_WINUSB = false;
            INSTALLER_IS_COMPOSITE_DEVICE = false;
            INSTALLER_NUM_INTERFACES = 1;
            INSTALLER_MSI_UPGRADE_CODE = "d05cafd9-8f91-46c5-9a95-8e79dfa4e82e";
            INSTALLER_BUNDLE_UPGRADE_CODE = "d07684de-4ea0-4edc-9142-fe191ebc732a";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "c8c8368b-9be5-4866-b533-d15feafafe75";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex M610 Driver";
        }
    }
}
