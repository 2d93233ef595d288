/*
 * Gives the BBP85 model its names, model hint, VGL PCL and BIDI language, USB product ID, BIDI
 * port 9100 and two installer upgrade codes; installer display name, USB and network flags keep
 * base values.
 */
using System.Runtime.Serialization;

namespace ModelConfigElements;

[DataContract]
public class BBP85ModelConfig : ModelConfig
{
    public BBP85ModelConfig()
    {
        COMPILED_MODEL = "BBP85";
        DEFAULT_PRINTER_MODEL = "BBP85";
        DEFAULT_MODEL_HINT = 0x3A;
        DEFAULT_PRINTER_PCL_ID = ENUM_PCL_ID.VGL;
        DEFAULT_BIDI_LANGUAGE = ENUM_BIDI_LANGUAGE.VGL;
        DEFAULT_PRINTER_USB_PID = 0x12;
        USB_MODEL = "BBP85";
        DEFAULT_PRINTER_BIDI_PORT = 9100;
        FEATURE_STORE_TO_FILE = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;

        //Installer Related
        INSTALLER_MSI_UPGRADE_CODE = "b0b7fb09-f92a-42b8-bff1-5ea68b6fca5b";
        INSTALLER_BUNDLE_UPGRADE_CODE = "a11f7fae-fe37-4e71-88a3-c21eee0ff880";
    }
}
