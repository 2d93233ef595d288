/*
 * Turns each property into a #define whose body is a marker token instead of the model value.
 */
using System.Collections.Generic;

namespace ModelConfigElements;

public class PoisonPrinterDefaultsHeaderWriter : PrinterDefaultsHeaderWriter
{
    protected override string GenerateDefineStatement(KeyValuePair<string, object> property)
    {
        return "#define " + property.Key + " MODEL_MACRO_REMOVED__use_PrinterModelConfig\n";
    }
}
