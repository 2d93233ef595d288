/*
 * Configures a model that has no bidirectional language and renders 1-bit images. Its constructor
 * overwrites inherited ModelConfig fields after the base constructor has run. Several features are
 * set to false or NoSupport outright, so the base values for those fields never apply to this
 * model.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class M310JModelConfig : ModelConfig
	{
		public M310JModelConfig()
		{
			//core
			COMPILED_MODEL = "M310J";
			DEFAULT_PRINTER_MODEL = "M310J";
			// The REST PCL id goes with bidi language None and FEATURE_SUPPORTS_BIDI false on the
			// next two lines.
			DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.REST;
			DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.None;
			FEATURE_SUPPORTS_BIDI = false;
			FEATURE_HANDHELD_ROLL_PRINTER = true;
			DEFAULT_PRINTER_RENDER_XDPI = 600;
			DEFAULT_PRINTER_RENDER_YDPI = 600;
			DEFAULT_PRINTER_RESIZE_XDPI = 600;
			DEFAULT_PRINTER_RESIZE_YDPI = 600;
			DEFAULT_PRINTER_BITDEPTH = 1;
			// Max width is 48000, while max length and media height are both 1063 and media width
			// is 2000.
			DEFAULT_MAX_WIDTH = 48000;
			DEFAULT_MAX_LENGTH = 1063;
			DEFAULT_MEDIA_HEIGHT = 1063;
			DEFAULT_MEDIA_WIDTH = 2000;

			// Writing false here overrides the base value for each flag, whatever that value is.
			FEATURE_USE_WINUSB = false;
			FEATURE_SYRANEX_COM_SERVICE = false;
			FEATURE_PRINTER_ANALYTICS_FILES = false;
			FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
			FEATURE_CUT_OPTIONS = false;
			FEATURE_BITMAP_OFFSETS = false;
			FEATURE_JOB_NAME_OPTIONS = true;
			INSTALLER_DISPLAY_NAME = "Syranex™ M310J Printer";
			// The installer sees network only, yet INSTALLER_NUM_INTERFACES is still 2.
			INSTALLER_HAS_USB = false;
			INSTALLER_HAS_NETWORK = true;
			INSTALLER_REQUIRES_WINUSB = false;
			INSTALLER_IS_COMPOSITE_DEVICE = false;
			INSTALLER_NUM_INTERFACES = 2;
			INSTALLER_MSI_UPGRADE_CODE = "54c94581-1efb-4442-a8d0-f4fa82c8d56d";
			INSTALLER_BUNDLE_UPGRADE_CODE = "6f606de2-b7c6-4d08-8ba6-f730848c407b";
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "6ddff3b4-e4d4-4f95-b81b-ca615491c491";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex M310J Driver";
		}
	}
}
