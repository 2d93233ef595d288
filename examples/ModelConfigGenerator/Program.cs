/*
 * Builds one model by name, sets its driver version and writes every generated file into the
 * output folder: five headers, an installer .wxi and a JSON description. A writer's failure does
 * not stop the others; its error goes to stderr and is only remembered, so the exit code is 2 for
 * wrong usage, 1 if any writer failed and 0 otherwise.
 */
using System;
using System.IO;
using ModelConfigElements;

namespace ModelConfigGenerator;

/// <summary>
/// Writes every generated file of one model for a driver version into an output folder.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Exactly three arguments are needed; the usage line goes to stderr and nothing is
        // written.
        if (args.Length != 3)
        {
            Console.Error.WriteLine("Usage: ModelConfigGenerator <model> <driverVersion> <outputFolder>");
            return 2;
        }

        var model = ModelFactory.GetModel(args[0]);
        // Set before any writer runs, so every file below is made from a model carrying this
        // version.
        model.DRIVER_VERSION = args[1];
        var outputFolder = args[2];
        // CreateDirectory also makes missing parent folders and does nothing if the folder already
        // exists.
        Directory.CreateDirectory(outputFolder);

        // The three printer-defaults headers share one guard; the poisoned one takes the legacy name.
        // ModelAgnosticHeaderWriter also writes PrinterModelConfig.h, ModelConfigs.generated.h,
        // ModelConfigFactory.h, PrinterEnums.h and DriverVersion.h beside its file.
        var headerWriters = new (HeaderWriter writer, string fileName)[]
        {
            (new BuildtimePrinterDefaultsHeaderWriter(), "BuildtimePrinterDefaults.h"),
            (new RuntimePrinterDefaultsHeaderWriter(), "RuntimePrinterDefaults.h"),
            (new PrinterSpecificHeaderWriter(), model.DEFAULT_PRINTER_MODEL.Replace('-', '_') + "Config.h"),
            (new PrinterConfigWrapperHeaderWriter(), "PrinterConfigWrapper.h"),
            (new ModelAgnosticHeaderWriter(), "PrinterDefaults.h"),
        };

        // Stays false only if every writer below succeeds.
        var failed = false;
        foreach (var (writer, fileName) in headerWriters)
        {
            // Each writer reports failure through its return value and puts its text in error, so
            // the loop goes on to the next header.
            if (!writer.WriteNecessaryFiles(model, Path.Combine(outputFolder, fileName), out var error))
            {
                Console.Error.WriteLine($"{fileName}: {error}");
                failed = true;
            }
        }

        if (!new InstallerVariablesWxiWriter().WriteNecessaryFiles(model, Path.Combine(outputFolder, "InstallerVariables.wxi"), out var wxiError))
        {
            Console.Error.WriteLine(wxiError);
            failed = true;
        }

        // The JSON file takes the model argument as its name, written as <model>.json.
        if (!HumanFriendlyWriter.WriteToFile(model, Path.Combine(outputFolder, args[0] + ".json"), out var jsonError))
        {
            Console.Error.WriteLine(jsonError);
            failed = true;
        }

        // The success line is printed only when no writer failed.
        if (failed)
        {
            return 1;
        }

        Console.WriteLine($"Wrote the files of {args[0]} {args[1]} into {outputFolder}");
        return 0;
    }
}
