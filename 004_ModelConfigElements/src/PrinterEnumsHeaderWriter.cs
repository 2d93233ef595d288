/*
 * Writes a PRINTER_ENUMS_H_-guarded header to filePath holding <string> and <map> includes
 * followed by the enum string code GenerateEnumStringInstantiations returns for the model.
 */
using System;

namespace ModelConfigElements;

public class PrinterEnumsHeaderWriter : HeaderWriter
{
    public override bool WriteNecessaryFiles(ModelConfig modelConfig, string filePath, out string error)
    {
        error = "";
        try
        {
            // Header guards
            var guardName = "PRINTER_ENUMS_H_";
            var fileContent = GenerateIfDefGuards(ref guardName);

            // Includes
            fileContent += "#include <string>\n";
            fileContent += "#include <map>\n";
            fileContent += "\n";

            // Enum string instantiations
            fileContent += GenerateEnumStringInstantiations(ref modelConfig);

            // Footer guards
            fileContent += GenerateFooterGuards(ref guardName);

            // Write file
            WriteHeaderToFile(ref fileContent, ref filePath);
            // An exception from generation or the write yields false, with only the raw exception
            // message in error.
            return true;
        }
        catch (Exception ex)
        {
            error = ex.Message;
            return false;
        }
    }
}
