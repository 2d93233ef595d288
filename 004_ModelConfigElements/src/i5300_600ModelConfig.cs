/*
 * Configures the -600 variant. It matches the -300 class except that it sets every render and
 * resize resolution to 600 and has its own PID, model strings and MSI and bundle codes. The
 * constructor overwrites inherited fields after the base constructor runs.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class i5300_600ModelConfig : ModelConfig
	{
		public i5300_600ModelConfig()
		{
			//core
			COMPILED_MODEL = "i5300-600";
			DEFAULT_PRINTER_MODEL = "i5300-600";
			// All four resolutions are 600, so render and resize agree on both axes; the -300
			// class sets none of these.
			DEFAULT_PRINTER_RENDER_XDPI = 600;
			DEFAULT_PRINTER_RENDER_YDPI = 600;
			DEFAULT_PRINTER_RESIZE_XDPI = 600;
			DEFAULT_PRINTER_RESIZE_YDPI = 600;
			// PID 265, one above the -300 variant.
			DEFAULT_PRINTER_USB_PID = 265;
			USB_MODEL = "i5300-600";
			FEATURE_USE_WINUSB = true;
			FEATURE_CUT_AFTER_SET = true;
			FEATURE_JOB_NAME_OPTIONS = true;
			FEATURE_DUPLEX = true;

			INSTALLER_DISPLAY_NAME = "Syranex™ i5300-600 Printer";
			INSTALLER_HAS_USB = true;
			INSTALLER_HAS_NETWORK = true;
			INSTALLER_REQUIRES_WINUSB = false;
			INSTALLER_IS_COMPOSITE_DEVICE = true;
			INSTALLER_NUM_INTERFACES = 2;
			INSTALLER_MSI_UPGRADE_CODE = "e0b4f39b-c334-431d-9ce2-41afa689b332";
			INSTALLER_BUNDLE_UPGRADE_CODE = "7ed72dbc-6bfe-46de-9df1-8ff55bc8176d";
			// This WiX3 upgrade code and display name repeat the -300 class values exactly; the
			// MSI and bundle codes above do not.
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "eaab6a92-8e66-4936-a2ba-767af89b2c09";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex i5300 Driver";
		}
	}
}
