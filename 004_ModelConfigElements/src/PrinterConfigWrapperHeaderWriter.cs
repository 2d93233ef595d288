/*
 * Generates PrinterConfigWrapper.h, a C++ header that includes every per-model config header named
 * in printerConfigs, joins their types into one std::variant, and wraps it in a class whose
 * getters use std::visit to read from whichever config is active. The printerConfigs names match
 * the classes PrinterSpecificHeaderWriter emits, and the first entry is the default state. The
 * text is built in order: guard, includes, variant alias, class, closing guard, then the write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ModelConfigElements;

public class PrinterConfigWrapperHeaderWriter : HeaderWriter
{
    // List of all available printer configuration classes, from oldest to newest
    private static readonly string[] printerConfigs = new[]
    {
        "DefaultConfig",
        "i3300Config",
        "S3100Config",
        "i5300_300Config",
        "i5300_600Config",
        "S3700Config",
        "BBP85Config",
        "M410Config",
        "M510Config",
        "M511Config",
        "M610Config",
        "M611Config",
        "M710Config",
        "A5500Config",
        "A6200Config",
        "A6500Config"
    };

    public PrinterConfigWrapperHeaderWriter() : base()
    {
    }

    /// <summary>
    /// An exception from building or writing gives false, with its message in error; otherwise
    /// error stays empty and the result is true.
    /// </summary>
    public override bool WriteNecessaryFiles(ModelConfig modelConfig, string filePath, out string error)
    {
        error = "";
        try
        {
            return WritePrinterConfigWrapperDotH(modelConfig, filePath);
        }
        catch (Exception ex)
        {
            error = $"Exception in PrinterConfigWrapperHeaderWriter.WriteNecessaryFiles: {ex.Message}";
            return false;
        }
    }

    private bool WritePrinterConfigWrapperDotH(ModelConfig modelConfig, string filePath)
    {
        // Header guards
        var guardName = "PRINTER_CONFIG_WRAPPER_H_";
        var fileContent = GenerateIfDefGuards(ref guardName);

        // Includes
        fileContent += "#include <string>\n";
        fileContent += "#include <variant>\n";
        fileContent += "\n\n";

        // Include all printer config headers
        fileContent += "// Include all printer configurations\n";
        fileContent += GeneratePrinterConfigIncludes();
        fileContent += "\n\n";

        // Define variant type
        fileContent += GenerateVariantTypeDefinition();
        fileContent += "\n";

        // Generate wrapper class
        fileContent += GeneratePrinterConfigWrapperClass(modelConfig);

        // Footer guards
        fileContent += GenerateFooterGuards(ref guardName);

        // Write file
        var newFileName = Path.Combine(Path.GetDirectoryName(filePath)!, "PrinterConfigWrapper.h");
        // The name is always PrinterConfigWrapper.h in filePath's directory; a bare file name
        // gives an empty directory, so the header lands in the working directory.
        WriteHeaderToFile(ref fileContent, ref newFileName);

        return true;
    }

    private string GeneratePrinterConfigIncludes()
    {
        var includes = "";
        foreach (var config in printerConfigs)
        {
            // One line per entry in list order, e.g. "A5500Config" gives #include "A5500Config.h".
            includes += $"#include \"{config}.h\"\n";
        }
        return includes;
    }

    private string GenerateVariantTypeDefinition()
    {
        StringBuilder variantType = new StringBuilder();
        variantType.AppendLine("// Define our variant type that can hold any printer configuration type");
        variantType.AppendLine("// Using DefaultConfig for the default state");

        string variantTypes = string.Join(", ", printerConfigs);
        // Alternatives keep list order, so DefaultConfig is index 0, which a default-constructed
        // std::variant holds.
        variantType.AppendLine($"using PrinterConfigVariant = std::variant<{variantTypes}>;");

        return variantType.ToString();
    }

    private string GeneratePrinterConfigWrapperClass(ModelConfig modelConfig)
    {
        // Used by the constructor, Reset and the member initializer, so reordering printerConfigs
        // changes the default state.
        string defaultConfigName = printerConfigs[0]; // Use the first config as default
        var fileContent = "class PrinterConfigWrapper\n";
        fileContent += "{\n";
        fileContent += "public:\n";

        // Constructor initializes with default config
        fileContent += $"    PrinterConfigWrapper() : config({defaultConfigName}{{}}) {{}}\n\n";

        // SetConfig template method
        fileContent += "    // Set the printer configuration variant\n";
        // The emitted SetConfig<T>() replaces the active alternative with a new T; T must be a
        // variant alternative or the C++ will not compile.
        fileContent += "    template <typename T> void SetConfig() { config = T{}; }\n\n";

        // Reset method to return to default state
        fileContent += $"    // Reset to default state\n";
        fileContent += $"    inline void Reset() {{ SetConfig<{defaultConfigName}>(); }}\n\n";

        // Get methods for each property
        var properties = modelConfig.GetProperties();
        // A null property set gives a class with no getters.
        if (properties != null)
        {
            fileContent += "    // Getter methods for all configuration properties\n";
            foreach (var item in properties)
            {
                // The getter and member names both come from ConvertToPascalCase of the key, so
                // key K gives GetK() reading c.K, where K is the converted form.
                string getterName = ConvertToGetterMethodName(item.Key);
                string returnType = GetReturnType(item.Value);
                string memberName = ConvertToMemberAccess(item.Key);

                fileContent += $"    inline {returnType} {getterName}() const\n";
                fileContent += "    {\n";
                // The generic lambda is compiled for every alternative, so each listed config
                // class needs that member, convertible to returnType.
                fileContent += $"        return std::visit(\n";
                fileContent += $"            [](const auto& c) -> {returnType}\n";
                fileContent += "            {\n";
                fileContent += $"                return c.{memberName};\n";
                fileContent += "            },\n";
                fileContent += "            config);\n";
                fileContent += "    }\n\n";
            }
        }

        // Private member to hold the current configuration variant
        fileContent += "private:\n";
        fileContent += $"    PrinterConfigVariant config{{{defaultConfigName}()}};\n";

        fileContent += "};\n\n";

        return fileContent;
    }

    /// <summary>
    /// Keys already starting with "Get" are returned unconverted; all others get "Get" plus the
    /// PascalCase form.
    /// </summary>
    private string ConvertToGetterMethodName(string propertyKey)
    {
        // If the property key already starts with "Get", don't add another "Get"
        if (propertyKey.StartsWith("Get"))
            return propertyKey;

        return "Get" + ConvertToPascalCase(propertyKey);
    }

    /// <summary>
    /// The runtime type decides: string gives const char* const, int or long int, bool bool, double
    /// or float double, and anything else, including enums and null, int.
    /// </summary>
    private string GetReturnType(object value)
    {
        if (value is string)
            return "const char* const";
        else if (value is int || value is long)
            return "int";
        else if (value is bool)
            return "bool";
        else if (value is double || value is float)
            return "double";
        
        return "int"; // Default
    }

    private string ConvertToMemberAccess(string propertyKey)
    {
        // Since all properties in the model config already match the member names in the printer configs,
        // we don't need to do any special conversion
        return ConvertToPascalCase(propertyKey);
    }
}
