/*
 * Configures a model with duplex, energy and speed control, on-printer pagination and job
 * streaming, all at full support. Only its USB PID, name strings and upgrade codes tell it apart
 * from the i4311 class.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class i3311ModelConfig : ModelConfig
	{
		public i3311ModelConfig()
		{
			COMPILED_MODEL = "i3311";
			DEFAULT_PRINTER_MODEL = "i3311";
			DEFAULT_PRINTER_USB_PID = 29;
			FEATURE_DUPLEX = true;
			USB_MODEL = "i3311";
			FEATURE_USE_WINUSB = true;
			FEATURE_PRINT_ENERGY = true;
			FEATURE_PRINT_SPEED = true;
			// The default speed of 3000 sits below the maximum of 4000; no minimum is set here, so
			// the base value applies.
			DEFAULT_PRINT_SPEED = 3000;
			DEFAULT_MAX_PRINT_SPEED = 4000;
			FEATURE_SET_BY_PRINTER = true;
			FEATURE_CUT_AFTER_SET = true;
			// FullSupport needs no firmware version string, unlike the CheckVersion settings in
			// other models.
			FEATURE_PAGINATE_ON_PRINTER = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
			FEATURE_DYNAMIC_PRINT_PORT = true;
			FEATURE_PRINTER_ANALYTICS_FILES = true;
			FEATURE_JOB_STREAMING = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;
			FEATURE_JOB_NAME_OPTIONS = true;
			FEATURE_SUPPORTS_ZPL = true;
			FEATURE_SDK_SUPPORTED = true;

			INSTALLER_DISPLAY_NAME = "Syranex™ i3311 Printer";
			INSTALLER_HAS_USB = true;
			INSTALLER_HAS_NETWORK = true;
			// Here both WinUSB flags are true, so the installer and the runtime setting agree.
			INSTALLER_REQUIRES_WINUSB = true;
			INSTALLER_IS_COMPOSITE_DEVICE = true;
			INSTALLER_NUM_INTERFACES = 2;
			INSTALLER_MSI_UPGRADE_CODE = "76dc653a-1e45-4d2f-b07c-a980b859d6a0";
			INSTALLER_BUNDLE_UPGRADE_CODE = "c3d49295-ce9d-444a-8d63-d01bb4fdf1d1";
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "037fbe43-694c-4028-8a8b-7f28dbda7541";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex i3311 Driver";
		}
	}
}
