/*
 * Minimal fallback profile named "Default"; GetAllModels skips it, and all other settings keep
 * base values.
 */
using System.Runtime.Serialization;

namespace ModelConfigElements;

[DataContract]
public class DefaultModelConfig : ModelConfig
{
    public DefaultModelConfig()
    {
        COMPILED_MODEL = "Default";
        DEFAULT_PRINTER_MODEL = "Default";
        USB_MODEL = "Default";
    }
}
