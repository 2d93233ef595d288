/*
 * Writes a per-model C++ header to filePath: a class named from DEFAULT_PRINTER_MODEL with '-'
 * replaced by '_' and "Config" appended, holding one static constexpr per model property. These
 * names are the ones PrinterConfigWrapperHeaderWriter includes, e.g. A5500 gives A5500Config.
 */
using System;

namespace ModelConfigElements;

public class PrinterSpecificHeaderWriter : HeaderWriter
{
    public PrinterSpecificHeaderWriter()
    {
    }

    public override bool WriteNecessaryFiles(ModelConfig modelConfig, string filePath, out string error)
    {
        error = "";
        try
        {
            // A false return prints a console line and leaves error empty; an exception fills
            // error instead.
            if (!WritePrinterSpecificConfigDotH(modelConfig, filePath))
            {
                Console.WriteLine("Failed to write printer specific config");
                return false;
            }
        }
        catch (Exception ex)
        {
            error = string.Format("Error creating model configuration file: {0}", ex.Message);
            return false;
        }

        return true;
    }

    private bool WritePrinterSpecificConfigDotH(ModelConfig modelConfig, string filePath)
    {
        // Header guards
        var newHeaderName = modelConfig.DEFAULT_PRINTER_MODEL.Replace('-', '_');
        // E.g. "C1-30" gives class C1_30Config and guard C1_30_CONFIG_H_; ToUpper uses the current
        // culture.
        var guardName = $"{newHeaderName.ToUpper()}_CONFIG_H_";
        // Carries the year the generator runs, so output differs between years for the same model.
        var fileContent = $"// Copyright (C) Syranex Corporation {DateTime.Now.Year.ToString()}\n";
        fileContent += GenerateIfDefGuards(ref guardName);

        // Includes
        fileContent += "#include <string>\n";
        fileContent += "\n";

        // Class definition
        fileContent += $"class {newHeaderName}Config\n";
        fileContent += "{\n";
        fileContent += "public:\n";

        foreach (var item in modelConfig.GetProperties())
        {
            var pascalCase = ConvertToPascalCase(item.Key);
            if (item.Value is string)
            {
                // Values go between double quotes verbatim, without escaping.
                fileContent += $"    static constexpr const char* const {pascalCase} = \"{item.Value?.ToString()}\";\n";
            }
            else
            {
                if (item.Value is bool boolValue)
                {
                    // Bools become 1 or 0, and enums their Convert.ToInt32 value, not the member
                    // name.
                    fileContent += $"    static constexpr int32_t {pascalCase} = {(boolValue ? 1 : 0)};\n";
                }
                else if (item.Value is Enum)
                {
                    // Handle enum types by converting to int
                    fileContent += $"    static constexpr int32_t {pascalCase} = {Convert.ToInt32(item.Value).ToString()};\n";
                }
                else
                {
                    // Other values use ToString(); a null value gives empty text after the '='.
                    fileContent += $"    static constexpr int32_t {pascalCase} = {item.Value?.ToString()};\n";
                }
            }
        }

        fileContent += "};\n\n";

        // Footer guards
        fileContent += GenerateFooterGuards(ref guardName);

        // Write file
        WriteHeaderToFile(ref fileContent, ref filePath);

        return true;
    }
}
