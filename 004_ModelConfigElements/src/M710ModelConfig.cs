/*
 * Describes the M710 printer. The constructor runs base() and then assigns model names, landscape
 * rotations, VGL language ids, USB and bidi settings, media height and installer values, each
 * replacing what the base constructor set.
 */
namespace ModelConfigElements
{
    using System.Runtime.Serialization;

    [DataContract]
    public class M710ModelConfig : ModelConfig
    {
        public M710ModelConfig()
            : base()
        {
            COMPILED_MODEL = "M710";
            DEFAULT_PRINTER_MODEL = "M710";
            DEFAULT_MODEL_HINT = 15;
            // Only this shown model sets the landscape rotations, giving Deg90 to both continuous
            // and die-cut media; the other models keep whatever the base class holds.
            CONTINUOUS_LANDSCAPE_ROTATION = ImageRotation.Deg90;
            DIECUT_LANDSCAPE_ROTATION = ImageRotation.Deg90;
            DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.VGL;
            DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.VGL;
            DEFAULT_PRINTER_USB_PID = 0x10C;
            USB_MODEL = "M710";
            DEFAULT_PRINTER_BIDI_PORT = 9101;
            FEATURE_JOB_NAME_OPTIONS = true;
            DEFAULT_MEDIA_HEIGHT = 1900;
            INSTALLER_DISPLAY_NAME = "Syranex™ M710 Printer";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = true;
            INSTALLER_REQUIRES_WINUSB = true;
            INSTALLER_IS_COMPOSITE_DEVICE = true;
            INSTALLER_NUM_INTERFACES = 2;
            INSTALLER_MSI_UPGRADE_CODE = "804ac4cb-c264-4d6d-8315-dbf3e8cff49e";
            INSTALLER_BUNDLE_UPGRADE_CODE = "d4b02989-c17c-4077-a192-7533a857a909";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "173b465a-b138-4330-b69b-dcbe7c118f65";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex M710 Driver";
        }
    }
}
