/*
 * Turns one configuration property into a C preprocessor define line, choosing the literal form
 * from the value's runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ModelConfigElements
{
    public class BuildtimePrinterDefaultsHeaderWriter : PrinterDefaultsHeaderWriter
    {
        public BuildtimePrinterDefaultsHeaderWriter() : base()
        {
        }

        protected override string GenerateDefineStatement(KeyValuePair<string, object> property)
        {
            // A null value passes none of these type tests, so it reaches the last branch and
            // produces the key followed by an empty value.
            if (property.Value is string)
            {
                return $"#define {property.Key} \"{property.Value?.ToString()}\"\n";
            }
            else if (property.Value is bool)
            {
                // For example, a value of true gives "#define KEY 1" and false gives "#define KEY
                // 0".
                return $"#define {property.Key} {((bool)property.Value ? 1 : 0).ToString()}\n";
            }
            else if (property.Value is Enum)
            {
                return $"#define {property.Key} {Convert.ToInt32(property.Value).ToString()}\n";
            }
            else
            {
                return $"#define {property.Key} {property.Value?.ToString()}\n";
            }
        }
    }
}
