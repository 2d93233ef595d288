/*
 * Configures a duplex model with a cut-after-set feature. Unlike the -600 variant, it leaves all
 * render and resize resolutions at the base defaults. The constructor overwrites inherited fields
 * after the base constructor runs.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class i5300_300ModelConfig : ModelConfig
	{
		public i5300_300ModelConfig()
		{
			//core
			COMPILED_MODEL = "i5300-300";
			DEFAULT_PRINTER_MODEL = "i5300-300";
			// PID 264, one below the -600 variant's 265.
			DEFAULT_PRINTER_USB_PID = 264;
			USB_MODEL = "i5300-300";
			FEATURE_USE_WINUSB = true;
			FEATURE_CUT_AFTER_SET = true;
			FEATURE_JOB_NAME_OPTIONS = true;
			FEATURE_DUPLEX = true;
			
			INSTALLER_DISPLAY_NAME = "Syranex™ i5300-300 Printer";
			INSTALLER_HAS_USB = true;
			INSTALLER_HAS_NETWORK = true;
			INSTALLER_REQUIRES_WINUSB = false;
			INSTALLER_IS_COMPOSITE_DEVICE = true;
			INSTALLER_NUM_INTERFACES = 2;
			INSTALLER_MSI_UPGRADE_CODE = "5f5842a4-21df-4c3e-9b07-fc7330d29062";
			INSTALLER_BUNDLE_UPGRADE_CODE = "26f506ea-22f8-4afd-876c-69162f40b642";
			// This upgrade code and the display name below are the same strings as in
			// i5300_600ModelConfig.
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "eaab6a92-8e66-4936-a2ba-767af89b2c09";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex i5300 Driver";
		}
	}
}
