/*
 * Configures a model whose feature set, speeds and installer layout match the i3311 class. Only
 * the USB PID, name strings and upgrade codes differ. The constructor overwrites inherited fields
 * after the base constructor runs, so a new shared feature must be added to both classes.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class i4311ModelConfig : ModelConfig
	{
		public i4311ModelConfig()
		{
			COMPILED_MODEL = "i4311";
			DEFAULT_PRINTER_MODEL = "i4311";
			// This PID and USB_MODEL below are the values that set this model apart from i3311 on
			// USB.
			DEFAULT_PRINTER_USB_PID = 25;
			FEATURE_DUPLEX = true;
			USB_MODEL = "i4311";
			FEATURE_USE_WINUSB = true;
			FEATURE_PRINT_ENERGY = true;
			FEATURE_PRINT_SPEED = true;
			// Default speed 3000 within a maximum of 4000, the same pair as i3311.
			DEFAULT_PRINT_SPEED = 3000;
			DEFAULT_MAX_PRINT_SPEED = 4000;
			FEATURE_SET_BY_PRINTER = true;
			FEATURE_CUT_AFTER_SET = true;
			FEATURE_PAGINATE_ON_PRINTER = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
			FEATURE_DYNAMIC_PRINT_PORT = true;
			FEATURE_PRINTER_ANALYTICS_FILES = true;
			FEATURE_JOB_STREAMING = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
			FEATURE_JOB_NAME_OPTIONS = true;
			FEATURE_SUPPORTS_ZPL = true;
			FEATURE_SDK_SUPPORTED = true;
			
			INSTALLER_DISPLAY_NAME = "Syranex™ i4311 Printer";
			INSTALLER_HAS_USB = true;
			INSTALLER_HAS_NETWORK = true;
			// WinUSB is required by the installer and also turned on in FEATURE_USE_WINUSB above.
			INSTALLER_REQUIRES_WINUSB = true;
			INSTALLER_IS_COMPOSITE_DEVICE = true;
			INSTALLER_NUM_INTERFACES = 2;
			INSTALLER_MSI_UPGRADE_CODE = "97322286-1c35-4af2-81b4-56fae4ef0750";
			INSTALLER_BUNDLE_UPGRADE_CODE = "d892008f-3efd-4a77-afe5-177ea8b647c5";
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "6fde32f5-86d0-48d5-ba75-4e67e60dabb8";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex i4311 Driver";
		}
	}
}
