/*
 * Writes a one-line C++ header that exposes the model config's DRIVER_VERSION as the string
 * constant gDriverVersion, wrapped in include guards.
 */
using System;

namespace ModelConfigElements
{
    public class DriverVersionHeaderWriter : HeaderWriter
    {
        public override bool WriteNecessaryFiles(
            ModelConfig modelConfig,
            string filePath,
            out string error)
        {
            error = "";

            try
            {
                var guardName = "DRIVER_VERSION_H_";
                   var header = GenerateIfDefGuards(ref guardName);
               header += $"inline constexpr const char* gDriverVersion = \"{modelConfig.DRIVER_VERSION}\";\n";
               header += GenerateFooterGuards(ref guardName);
               WriteHeaderToFile(ref header, ref filePath);

                return true;
            }
            catch (Exception e)
            {
                // Any exception from building or writing the header is reported through error with
                // a false result instead of propagating.
                error = e.Message;
                return false;
            }
        }
    }
}
