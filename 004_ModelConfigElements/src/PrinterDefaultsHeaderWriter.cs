/*
 * Base for writers of a PRINTER_DEFAULTS_H_-guarded header: it adds the guard, the lines from
 * GenerateIncludes and, for each model property, an optional Doxygen comment followed by the line
 * the subclass's GenerateDefineStatement returns, then writes the text to filePath. An exception
 * becomes a false result with a message in error.
 */
using System;

namespace ModelConfigElements;

public abstract class PrinterDefaultsHeaderWriter : HeaderWriter
{
    public PrinterDefaultsHeaderWriter()
    {
    }

    public override bool WriteNecessaryFiles(ModelConfig modelConfig, string filePath, out string error)
    {
        error = "";
        try
        {
            return WritePrinterDefaultsDotH(modelConfig, filePath);
        }
        catch (Exception ex)
        {
            error = string.Format("Error creating model configuration file: {0}", ex.Message);
            return false;
        }
    }

    private bool WritePrinterDefaultsDotH(ModelConfig modelConfig, string filePath)
    {
        // Header guards
        var guardName = "PRINTER_DEFAULTS_H_";
        var fileContent = GenerateIfDefGuards(ref guardName);

        // Includes
        fileContent += GenerateIncludes();

        // Generate #define statements for each property with Doxygen comments if available
        var comments = LoadXmlDocComments();

        // Properties are emitted in GetProperties order; a comment is added only when
        // LoadXmlDocComments has an entry under the exact property key.
        foreach (var item in modelConfig.GetProperties())
        {
            // Check if we have a Doxygen comment for this property
            if (comments.TryGetValue(item.Key, out var commentInfo))
            {
                fileContent += GenerateDoxygenComment(commentInfo);
            }

            // Generate the define statement
            fileContent += GenerateDefineStatement(item);
        }

        // Footer guards
        fileContent += GenerateFooterGuards(ref guardName);

        // Write file
        WriteHeaderToFile(ref fileContent, ref filePath);

        return true;
    }

    /// <summary>
    /// Subclasses may override this to change the include lines; the default adds &lt;string&gt;
    /// and &lt;map&gt; and a blank line.
    /// </summary>
    protected virtual string GenerateIncludes()
    {
        return "#include <string>\n#include <map>\n\n";
    }

    protected abstract string GenerateDefineStatement(System.Collections.Generic.KeyValuePair<string, object> property);
}
