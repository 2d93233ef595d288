/*
 * Builds the settings for one model by assigning fields inherited from ModelConfig inside the
 * constructor. C# runs the base constructor first, so each value set here replaces the base value,
 * and any field not named keeps whatever the base gave it. The core block sets the model name,
 * render and resize resolutions, USB identity and feature flags. The INSTALLER_ block holds
 * installer-facing names, interfaces and upgrade codes.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class J7300ModelConfig : ModelConfig
	{
		public J7300ModelConfig()
		{
			//core
			COMPILED_MODEL = "J7300";
			DEFAULT_PRINTER_MODEL = "J7300";
			DEFAULT_PRINTER_RENDER_XDPI = 600;
			DEFAULT_PRINTER_RENDER_YDPI = 600;
			// Only the X resize value differs from render here: 1200 against 600, a ratio of 2 on
			// X and 1 on Y.
			DEFAULT_PRINTER_RESIZE_XDPI = 1200;
			DEFAULT_PRINTER_RESIZE_YDPI = 600;
			DEFAULT_PRINTER_BITDEPTH = 24;
			DEFAULT_MAX_WIDTH = 4250;
			DEFAULT_PRINTER_USB_PID = 22;
			USB_MODEL = "J7300";
			FEATURE_HAS_COLOR = true;
			FEATURE_INKJET_PRINTER = true;
			FEATURE_COLOR_PIPELINE = true;
			FEATURE_HAS_MONO_INK_CARTRIDGE = true;
			FEATURE_SYRANEX_COM_SERVICE = true;
			FEATURE_USE_WINUSB = true;
			FEATURE_CUT_AFTER_SET = true;
			FW_VERSION_JOB_STREAMING = "1.0.1121744";
			// Streaming is CheckVersion rather than full support, paired with the
			// FW_VERSION_JOB_STREAMING string on the line above.
			FEATURE_JOB_STREAMING = ENUM_FIRMWARE_FEATURE_SUPPORT.CheckVersion;
			FEATURE_PRINTER_ANALYTICS_FILES = true;
			FEATURE_JOB_NAME_OPTIONS = true;
			FEATURE_BITMAP_OFFSETS = false;
			
			INSTALLER_DISPLAY_NAME = "SyranexJet™ J7300 Color Label Printer";
			INSTALLER_HAS_USB = true;
			INSTALLER_HAS_NETWORK = true;
			INSTALLER_REQUIRES_WINUSB = false;
			// FEATURE_USE_WINUSB is true above while INSTALLER_REQUIRES_WINUSB is false; they are
			// separate fields and each must be set on its own.
			INSTALLER_IS_COMPOSITE_DEVICE = true;
			INSTALLER_NUM_INTERFACES = 2;
			INSTALLER_MSI_UPGRADE_CODE = "271cd63b-f6c4-4422-9669-e66d2b8f97e1";
			INSTALLER_BUNDLE_UPGRADE_CODE = "db313fa7-d9c5-4161-83d7-546847a8786d";
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "6545d604-c00b-41a3-85cf-6a2d37214f79";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex J7300 Driver";
			INSTALLER_CHAIN_PRINT_UTILITY = true;
		}
	}
}
