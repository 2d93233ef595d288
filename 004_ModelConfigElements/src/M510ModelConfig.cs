/*
 * Configures a USB-only model that uses VGL for its PCL id and its bidi language. Like its
 * siblings, the constructor overwrites inherited fields after the base constructor runs. It turns
 * job name options on and end-of-job cutting off.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class M510ModelConfig : ModelConfig
	{
		public M510ModelConfig()
		{
			//core
			COMPILED_MODEL = "M510";
			DEFAULT_PRINTER_MODEL = "M510";
			DEFAULT_MODEL_HINT = 16;
			DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.VGL;
			DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.VGL;
			DEFAULT_PRINTER_USB_PID = 16;
			USB_MODEL = "M510";
			FEATURE_JOB_NAME_OPTIONS = true;
			// Setting this false overrides the base value, so jobs for this model take no
			// end-of-job cut from this setting.
			FEATURE_CUT_END_OF_JOB = false;
			
			INSTALLER_DISPLAY_NAME = "Syranex™ M510 Printer";
			INSTALLER_HAS_USB = true;
			INSTALLER_HAS_NETWORK = false;
			INSTALLER_REQUIRES_WINUSB = false;
			INSTALLER_IS_COMPOSITE_DEVICE = false;
			INSTALLER_NUM_INTERFACES = 1;
			INSTALLER_MSI_UPGRADE_CODE = "827d89cf-46ef-42c9-b89e-0e02ac55b782";
			INSTALLER_BUNDLE_UPGRADE_CODE = "9e59fecf-7e06-4d96-8dbc-20612f25db38";
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "f8b735b6-ff7f-4d2a-be55-d64376f69e9b";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex M510 Driver";
		}
	}
}
