/*
 * Configures the model with the most settings in this group. It has duplex, energy and speed
 * control, accessories, RFID encoding and ZPL. It also turns on three firmware-gated features,
 * each set to CheckVersion with its own version string. The constructor overwrites inherited
 * fields after the base constructor runs. The class also sets image orientations and separate USB
 * timeouts, which no other class here touches.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class i7500ModelConfig : ModelConfig
	{
		public i7500ModelConfig()
		{
			//core
			COMPILED_MODEL = "i7500";
			DEFAULT_PRINTER_MODEL = "i7500";
			FEATURE_USE_BIDI_DPI = true;

			DEFAULT_PRINTER_USB_PID = 23;
			FEATURE_DUPLEX = true;
			USB_MODEL = "i7500";
			FEATURE_USE_WINUSB = true;
			FEATURE_CUSTOM_PAGE_SIZE = true;
			FEATURE_PRINT_ENERGY = true;
			FEATURE_PRINT_SPEED = true;
			FEATURE_POST_PRINT_ACCESSORIES = true;
			FEATURE_SET_BY_PRINTER = true;
			FEATURE_OPEN_CORE = true;
			// CheckVersion is paired with the version string on the next line; the name pattern
			// differs from the FW_VERSION_ fields used below.
			FEATURE_PAGINATE_ON_PRINTER = ENUM_FIRMWARE_FEATURE_SUPPORT.CheckVersion;
			FW_FEATURE_PAGINATE_ON_PRINTER = "2.0.0";
			FEATURE_DYNAMIC_PRINT_PORT = true;
			FEATURE_PRINTER_ANALYTICS_FILES = true;

			FEATURE_CUT_AFTER_SET = true;
			FEATURE_JOB_STREAMING = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
			FEATURE_JOB_NAME_OPTIONS = true;

			// Native orientation is 180 degrees for both continuous and die-cut media, and
			// landscape adds a 90-degree rotation for each.
			NATIVE_CONTINUOUS_ORIENTATION = ImageRotation.Deg180;
			NATIVE_DIECUT_ORIENTATION = ImageRotation.Deg180;
			CONTINUOUS_LANDSCAPE_ROTATION = ImageRotation.Deg90;
			DIECUT_LANDSCAPE_ROTATION = ImageRotation.Deg90;

			FEATURE_AREA_ROTATION_FIX = true;
			// Flow control and ESM share the same version string, "2.1.0"; change each string on
			// its own if their firmware needs differ.
			FEATURE_JOB_FLOW_CONTROL = ENUM_FIRMWARE_FEATURE_SUPPORT.CheckVersion;
			FW_VERSION_JOB_FLOW_CONTROL = "2.1.0";
			FEATURE_ESM_SUPPORT = ENUM_FIRMWARE_FEATURE_SUPPORT.CheckVersion;
			FW_VERSION_ESM_SUPPORT = "2.1.0";
			FEATURE_RFID_ENCODING = true;
			// The bidi timeout of 45 seconds is three times the PDL timeout of 15.
			DEFAULT_USB_PDL_TIMEOUT_SECONDS = 15;
			DEFAULT_USB_BIDI_TIMEOUT_SECONDS = 45;

			FEATURE_SUPPORTS_ZPL = true;
			FEATURE_SDK_SUPPORTED = true;

			INSTALLER_DISPLAY_NAME = "Syranex™ i7500 Printer";
			INSTALLER_HAS_USB = true;
			INSTALLER_HAS_NETWORK = true;
			// The installer does not require WinUSB, although FEATURE_USE_WINUSB is true above.
			INSTALLER_REQUIRES_WINUSB = false;
			INSTALLER_IS_COMPOSITE_DEVICE = true;
			INSTALLER_NUM_INTERFACES = 2;
			INSTALLER_MSI_UPGRADE_CODE = "e58b0a0e-e4a9-4338-ba16-4f7250f322f3";
			INSTALLER_BUNDLE_UPGRADE_CODE = "42542621-1e61-4b53-9ddd-93b7839210b6";
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "f9bcc352-88b8-4c8b-bc7f-0c8247f0b9a4";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex i7500 Driver";
		}
	}
}
