/*
 * Sets up a model that uses VGL for both its PCL id and its bidi language. The constructor
 * overwrites a short list of inherited fields after the base constructor runs, and everything not
 * listed keeps the ModelConfig value.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using ModelConfigElements;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements
{
	[DataContract]
	public class M410ModelConfig : ModelConfig
	{
		public M410ModelConfig()
		{
			//core
			COMPILED_MODEL = "M410";
			DEFAULT_PRINTER_MODEL = "M410";
			// The hint is stored as given; what 12 selects is decided where DEFAULT_MODEL_HINT is
			// read.
			DEFAULT_MODEL_HINT = 12;
			DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.VGL;
			DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.VGL;
			DEFAULT_PRINTER_USB_PID = 17;
			USB_MODEL = "M410";
			FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
			INSTALLER_DISPLAY_NAME = "Syranex™ M410 Printer";
			INSTALLER_HAS_USB = true;
			// USB only, with one interface and no composite device.
			INSTALLER_HAS_NETWORK = false;
			INSTALLER_REQUIRES_WINUSB = false;
			INSTALLER_IS_COMPOSITE_DEVICE = false;
			INSTALLER_NUM_INTERFACES = 1;
			INSTALLER_MSI_UPGRADE_CODE = "1facf22d-70a3-495d-9eeb-5b25ca22f097";
			INSTALLER_BUNDLE_UPGRADE_CODE = "afca8e0f-504a-4d33-8a7e-6067f70fc863";
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "fa60645a-cb10-4a7d-b9e4-c8547a156daa";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex M410 Driver";
		}
	}
}
