/*
 * Configures a model that has the same feature set as the i3311 and i4311 classes. It adds
 * FEATURE_USE_BIDI_DPI and uses a wider speed range. The constructor overwrites inherited fields
 * after the base constructor runs, and all firmware-dependent features are set to FullSupport, so
 * no version strings are needed.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class i5311ModelConfig : ModelConfig
	{
		public i5311ModelConfig()
		{
			COMPILED_MODEL = "i5311";
			DEFAULT_PRINTER_MODEL = "i5311";
			DEFAULT_PRINTER_USB_PID = 30;
			FEATURE_DUPLEX = true;
			USB_MODEL = "i5311";
			FEATURE_USE_WINUSB = true;
			FEATURE_PRINT_ENERGY = true;
			FEATURE_PRINT_SPEED = true;
			// Default 6000 of a maximum 10000, against 3000 of 4000 in the i3311 and i4311
			// classes.
			DEFAULT_PRINT_SPEED = 6000;
			DEFAULT_MAX_PRINT_SPEED = 10000;
			FEATURE_SET_BY_PRINTER = true;
			FEATURE_CUT_AFTER_SET = true;
			FEATURE_PAGINATE_ON_PRINTER = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
			FEATURE_DYNAMIC_PRINT_PORT = true;
			FEATURE_PRINTER_ANALYTICS_FILES = true;
			FEATURE_JOB_STREAMING = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
			FEATURE_JOB_NAME_OPTIONS = true;
			// Among these sibling classes, only this one and i7500 turn this flag on.
			FEATURE_USE_BIDI_DPI = true;
			FEATURE_SUPPORTS_ZPL = true;
			FEATURE_SDK_SUPPORTED = true;
			
			INSTALLER_DISPLAY_NAME = "Syranex™ i5311 Printer";
			INSTALLER_HAS_USB = true;
			INSTALLER_HAS_NETWORK = true;
			INSTALLER_REQUIRES_WINUSB = true;
			INSTALLER_IS_COMPOSITE_DEVICE = true;
			INSTALLER_NUM_INTERFACES = 2;
			INSTALLER_MSI_UPGRADE_CODE = "f4033880-1d1f-4660-8786-0c29eff4c679";
			INSTALLER_BUNDLE_UPGRADE_CODE = "b1192cce-260d-44ef-8544-32e462e17e91";
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "e2a964d6-fe78-4d90-a189-4f2b9bdb41cf";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex i5311 Driver";
		}
	}
}
