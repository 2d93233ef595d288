/*
 * Configures a ZPL model with no bidi support and manual substrate mode. It is the only class here
 * that sets a full min, max, step and default set for both print energy and print speed. The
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
	public class i6100ModelConfig : ModelConfig
	{
		public i6100ModelConfig()
		{
			//core
			COMPILED_MODEL = "i6100";
			DEFAULT_PRINTER_MODEL = "i6100";
			// ZPL pairs with bidi language None and FEATURE_SUPPORTS_BIDI false further down, even
			// though a bidi port of 9100 is set.
			DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.ZPL;
			DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.None;
			DEFAULT_PRINTER_USB_PID = 26;
			// The trailing space is part of the stored string.
			USB_MANUFACTURER = "Syranex ";
			USB_MODEL = "i6100";
			DEFAULT_PRINTER_BIDI_PORT = 9100;
			FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;
			FEATURE_CUSTOM_PAGE_SIZE = true;
			FEATURE_PRINT_ENERGY = true;
			FEATURE_PRINT_SPEED = true;
			FEATURE_POST_PRINT_ACCESSORIES = true;
			FEATURE_SET_BY_PRINTER = true;
			FEATURE_OPEN_CORE = true;
			FEATURE_CUT_AFTER_SET = true;
			FEATURE_SUPPORTS_BIDI = false;

			//settings
			DEFAULT_SUBSTRATE_MODE = ENUM_SUBSTRATE_MODE.Manual;
			// Speed runs from 2000 to 10000 with a default of 6000. Energy runs from 0 to 30 in
			// steps of 1, which gives 31 values, with a default of 15 at the midpoint.
			DEFAULT_MAX_PRINT_SPEED = 10000;
			DEFAULT_MIN_PRINT_SPEED = 2000;
			DEFAULT_PRINT_ENERGY_STEP = 1;
			DEFAULT_MAX_PRINT_ENERGY = 30;
			DEFAULT_MIN_PRINT_ENERGY = 0;
			DEFAULT_PRINT_ENERGY = 15;
			DEFAULT_PRINT_SPEED = 6000;

			FEATURE_SUPPORTS_ZPL = true;

			INSTALLER_DISPLAY_NAME = "Syranex™ i6100 Printer";
			INSTALLER_HAS_USB = true;
			INSTALLER_HAS_NETWORK = true;
			INSTALLER_REQUIRES_WINUSB = false;
			INSTALLER_IS_COMPOSITE_DEVICE = false;
			// Zero interfaces, non-composite and no WinUSB requirement, unlike the other
			// network-and-USB models, which list 2.
			INSTALLER_NUM_INTERFACES = 0;
			INSTALLER_MSI_UPGRADE_CODE = "8051c808-e199-40b8-8398-34679fe95751";
			INSTALLER_BUNDLE_UPGRADE_CODE = "a8831608-eef8-42cd-9904-9121cb0f1cbe";
			INSTALLER_WIX3_BUNDLE_UPGRADE_CODE = "a043d6bd-9151-4e75-9cac-3480a0d6577e";
			INSTALLER_WIX3_BUNDLE_DISPLAY_NAME = "Syranex i6100 Driver";
		}
	}
}
