/*
 * Describes the M811J color inkjet model. After base(), it assigns 600 dpi render and resize
 * resolution, 24-bit depth, a maximum width, and the SyranexIPP PCL id with its PDL port. It also
 * sets color, inkjet and firmware feature flags, plus installer settings that include chaining a
 * print utility. Every assignment overrides the base value of that member.
 */
namespace ModelConfigElements
{
    using System.Runtime.Serialization;

    [DataContract]
    public class M811JModelConfig : ModelConfig
    {
        public M811JModelConfig()
            : base()
        {
            COMPILED_MODEL = "M811J";
            DEFAULT_PRINTER_MODEL = "M811J";
            // Render and resize resolutions are set equal on both axes, 600 by 600.
            DEFAULT_PRINTER_RENDER_XDPI = 600;
            DEFAULT_PRINTER_RENDER_YDPI = 600;
            DEFAULT_PRINTER_RESIZE_XDPI = 600;
            DEFAULT_PRINTER_RESIZE_YDPI = 600;
            DEFAULT_PRINTER_BITDEPTH = 24;
            DEFAULT_MAX_WIDTH = 2200;
            DEFAULT_PRINTER_USB_PID = 0x1B;
            DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.SyranexIPP;
            USB_MODEL = "M811J";
            // FEATURE_HAS_COLOR is true while FEATURE_COLOR_PIPELINE is false; these are separate
            // flags and are set independently here.
            FEATURE_HAS_COLOR = true;
            FEATURE_INKJET_PRINTER = true;
            FEATURE_COLOR_PIPELINE = false;
            FEATURE_HAS_MONO_INK_CARTRIDGE = false;
            FEATURE_SYRANEX_COM_SERVICE = true;
            FEATURE_USE_WINUSB = true;
            FEATURE_CUT_AFTER_SET = true;
            FEATURE_JOB_STREAMING = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
            FEATURE_PRINTER_ANALYTICS_FILES = true;
            FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
            FEATURE_BITMAP_OFFSETS = false;
            // Port 631 is the standard IPP port, which fits the SyranexIPP PCL id.
            DEFAULT_PRINTER_PDL_PORT = 631;
            INSTALLER_DISPLAY_NAME = "SyranexJet™ M811J Color Label Printer";
            INSTALLER_HAS_USB = true;
            INSTALLER_HAS_NETWORK = false;
            INSTALLER_REQUIRES_WINUSB = true;
            INSTALLER_IS_COMPOSITE_DEVICE = true;
            INSTALLER_NUM_INTERFACES = 2;
            INSTALLER_MSI_UPGRADE_CODE = "ac89dab7-1e4d-4dbc-8794-331a4b45d63b";
            INSTALLER_BUNDLE_UPGRADE_CODE = "796c36ec-0226-4220-ae11-cb7498ca2d9f";
            INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "9451ad27-7a64-446f-aa42-01da6cf501cc";
            INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex M811J Driver";
            // Only this shown model sets INSTALLER_CHAIN_PRINT_UTILITY.
            INSTALLER_CHAIN_PRINT_UTILITY = true;
        }
    }
}
