/*
 * Generates the C++ side of the model configuration from one template ModelConfig and every model
 * returned by ModelFactory.GetAllModels. The template's property dictionary fixes the set of
 * getters, their names (Get plus the PascalCase key) and their C++ return types. Each model class
 * then reads its own values under those same keys, so all generated classes line up with the
 * interface. Files are written one after another, the first failure stops the rest, and the reason
 * is left in error. Guards, name conversion and file output come from the HeaderWriter base class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ModelConfigElements
{
    /// <summary>
    /// Writes structural, model-agnostic C++ definitions from the template ModelConfig —
    /// the PrinterModelConfig interface, one concrete subclass per model with its config
    /// values baked in as constants, and a factory function.
    ///
    /// <para>Files (written into the output directory):</para>
    /// <list type="bullet">
    ///   <item>PrinterModelConfig.h    — PrinterModelConfig interface (pure virtual getters per property)</item>
    ///   <item>ModelConfigs.generated.h — one config class per model, plus UnknownModelConfig</item>
    ///   <item>ModelConfigFactory.h    — CreateModelConfig(), GetSupportedModels()</item>
    ///   <item>PrinterEnums.h          — enum class definitions</item>
    ///   <item>DriverVersion.h         — gDriverVersion</item>
    /// </list>
    ///
    /// <para>WriteNecessaryFiles() writes these headers into the directory of the given
    /// file path and then delegates that file itself to PoisonPrinterDefaultsHeaderWriter.</para>
    /// </summary>
    public class ModelAgnosticHeaderWriter : HeaderWriter
    {
        /// <summary>
        /// Writes PrinterModelConfig.h, ModelConfigs.generated.h, ModelConfigFactory.h,
        /// PrinterEnums.h, and DriverVersion.h into outputDir.
        /// </summary>
        public bool WriteModelConfigHeaders(ModelConfig templateConfig, string outputDir, out string error)
        {
            error = "";
            try
            {
                var templateProperties = templateConfig.GetProperties();
                var driverVersion = templateConfig.DRIVER_VERSION;
                // ToList walks the sequence once, so the model instances that receive the driver
                // version below are the same ones written out.
                var allModels = ModelFactory.GetAllModels().ToList();
                foreach (var model in allModels)
                {
                    // Copies the template's driver version into every model, so a value read from
                    // a model's DRIVER_VERSION matches the template's rather than the model's own.
                    model.model.DRIVER_VERSION = driverVersion;
                }

                // PrinterModelConfig.h and ModelConfigs.generated.h take their getter list from
                // the same templateProperties dictionary, which keeps every class's overrides in
                // step with the pure virtual declarations.
                WritePrinterModelConfigH(templateProperties, Path.Combine(outputDir, "PrinterModelConfig.h"));
                WriteModelConfigsGeneratedH(allModels, templateProperties, Path.Combine(outputDir, "ModelConfigs.generated.h"));
                WriteModelConfigFactoryH(allModels, Path.Combine(outputDir, "ModelConfigFactory.h"));

                // PrinterEnums.h and DriverVersion.h reuse the existing
                // HeaderWriter-based writers rather than duplicating their logic.
                var enumsOk = new PrinterEnumsHeaderWriter().WriteNecessaryFiles(templateConfig, Path.Combine(outputDir, "PrinterEnums.h"), out error);
                if (!enumsOk)
                {
                    return false;
                }

                // Reached only after PrinterEnums.h succeeded; it writes into the same error
                // output.
                var driverVersionOk = new DriverVersionHeaderWriter().WriteNecessaryFiles(templateConfig, Path.Combine(outputDir, "DriverVersion.h"), out error);
                if (!driverVersionOk)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
        }

        public override bool WriteNecessaryFiles(ModelConfig modelConfig, string filePath, out string error)
        {
            // The headers go into the directory of filePath. The file at filePath itself is
            // written last, by PoisonPrinterDefaultsHeaderWriter, and only when every header
            // succeeded.
            var outputDir = Path.GetDirectoryName(filePath);
            if (!WriteModelConfigHeaders(modelConfig, outputDir, out error))
            {
                return false;
            }

            return new PoisonPrinterDefaultsHeaderWriter().WriteNecessaryFiles(modelConfig, filePath, out error);
        }

        private void WritePrinterModelConfigH(Dictionary<string, object> properties, string filePath)
        {
            var guardName = "PRINTER_MODEL_CONFIG_H_";
            var sb = new StringBuilder();
            sb.Append(GenerateIfDefGuards(ref guardName));
            sb.AppendLine("#include <cstdint>");
            sb.AppendLine("#include \"PrinterEnums.h\"");
            sb.AppendLine();
            sb.AppendLine("class PrinterModelConfig");
            sb.AppendLine("{");
            sb.AppendLine("public:");
            sb.AppendLine("    virtual ~PrinterModelConfig() = default;");
            sb.AppendLine();
            sb.AppendLine("    // False only for the sentinel returned when a model name is not recognized.");
            sb.AppendLine("    virtual bool IsValid() const { return true; }");
            sb.AppendLine();

            // A property with no entry in this map simply gets no Doxygen block above its getter.
            var doxygenMap = LoadXmlDocComments();
            foreach (var kvp in properties)
            {
                if (doxygenMap.TryGetValue(kvp.Key, out var docInfo))
                {
                    sb.Append(GenerateDoxygenComment(docInfo));
                }

                // ConvertToPascalCase lowercases the key and capitalizes each underscore-separated
                // part, so "PAPER_WIDTH" gives "GetPaperWidth".
                var getterName = "Get" + ConvertToPascalCase(kvp.Key);
                // The return type follows the template value's runtime type: strings become const
                // char*, bools become bool, enums use the enum type's name, and every other type
                // becomes int32_t.
                if (kvp.Value is string)
                {
                    sb.AppendLine($"    virtual const char* {getterName}() const = 0;");
                }
                else if (kvp.Value is bool)
                {
                    sb.AppendLine($"    virtual bool {getterName}() const = 0;");
                }
                else if (kvp.Value is Enum)
                {
                    var enumTypeName = kvp.Value.GetType().Name;
                    sb.AppendLine($"    virtual {enumTypeName} {getterName}() const = 0;");
                }
                else
                {
                    sb.AppendLine($"    virtual int32_t {getterName}() const = 0;");
                }
            }

            sb.AppendLine("};");
            sb.Append(GenerateFooterGuards(ref guardName));

            var header = sb.ToString();
            WriteHeaderToFile(ref header, ref filePath);
        }

        private void WriteModelConfigsGeneratedH(
            List<(string ModelName, ModelConfig ModelConfig)> allModels,
            Dictionary<string, object> templateProperties,
            string filePath)
        {
            var guardName = "MODEL_CONFIGS_GENERATED_H_";
            var sb = new StringBuilder();
            sb.Append(GenerateIfDefGuards(ref guardName));
            sb.AppendLine("#include \"PrinterModelConfig.h\"");
            sb.AppendLine();

            foreach (var (modelName, modelConfig) in allModels)
            {
                // Hyphens are not allowed in C++ identifiers, so a model name such as "ABC-100"
                // becomes the class ABC_100Config.
                var className = modelName.Replace('-', '_') + "Config";
                sb.AppendLine($"class {className} : public PrinterModelConfig");
                sb.AppendLine("{");
                sb.AppendLine("public:");

                var modelProperties = modelConfig.GetProperties();
                // Iterates the template's keys, not the model's, so a model property missing from
                // the template is not emitted. A template key missing from the model makes the
                // indexer throw, which WriteModelConfigHeaders turns into a false result.
                foreach (var kvp in templateProperties)
                {
                    var getterName = "Get" + ConvertToPascalCase(kvp.Key);
                    var value = modelProperties[kvp.Key];

                    // The branch is chosen by the template value's type, while the cast is applied
                    // to the model's value, so a key whose model value has a different type makes
                    // the cast throw.
                    if (kvp.Value is string)
                    {
                        // Backslashes are doubled before quotes are escaped; the reverse order
                        // would double the backslash just added, turning a"b into a\\"b instead of
                        // a\"b.
                        var escaped = ((string)value).Replace("\\", "\\\\").Replace("\"", "\\\"");
                        sb.AppendLine($"    const char* {getterName}() const override {{ return \"{escaped}\"; }}");
                    }
                    else if (kvp.Value is bool)
                    {
                        var literal = ((bool)value) ? "true" : "false";
                        sb.AppendLine($"    bool {getterName}() const override {{ return {literal}; }}");
                    }
                    else if (kvp.Value is Enum)
                    {
                        var enumTypeName = kvp.Value.GetType().Name;
                        // ToString gives the member name for a defined value, producing a scoped
                        // literal such as Type::Member.
                        var enumLiteral = value.ToString();
                        sb.AppendLine($"    {enumTypeName} {getterName}() const override {{ return {enumTypeName}::{enumLiteral}; }}");
                    }
                    else
                    {
                        // Any template value that is not a string, bool or enum is unboxed as int
                        // here, so the model's value must be a boxed int for this cast to succeed.
                        var intLiteral = (int)value;
                        sb.AppendLine($"    int32_t {getterName}() const override {{ return {intLiteral}; }}");
                    }
                }

                sb.AppendLine("};");
                sb.AppendLine();
            }

            // Appended after all model classes and still inside the guards, so the sentinel lives
            // in the same header the factory includes.
            WriteUnknownModelConfigClass(sb, templateProperties);
            sb.Append(GenerateFooterGuards(ref guardName));

            var header = sb.ToString();
            WriteHeaderToFile(ref header, ref filePath);
        }

        // The sentinel for unrecognized model names: IsValid() is false and every
        // getter returns an empty string, false, zero or the enum's first value.
        private void WriteUnknownModelConfigClass(StringBuilder sb, Dictionary<string, object> templateProperties)
        {
            sb.AppendLine("class UnknownModelConfig : public PrinterModelConfig");
            sb.AppendLine("{");
            sb.AppendLine("public:");
            // Overrides the interface's default of true, so callers can tell the sentinel apart
            // from a real model.
            sb.AppendLine("    bool IsValid() const override { return false; }");
            sb.AppendLine();

            foreach (var kvp in templateProperties)
            {
                var getterName = "Get" + ConvertToPascalCase(kvp.Key);
                if (kvp.Value is string)
                {
                    sb.AppendLine($"    const char* {getterName}() const override {{ return \"\"; }}");
                }
                else if (kvp.Value is bool)
                {
                    sb.AppendLine($"    bool {getterName}() const override {{ return false; }}");
                }
                else if (kvp.Value is Enum)
                {
                    var enumTypeName = kvp.Value.GetType().Name;
                    // Uses whichever value Enum.GetValues lists first, and that method orders
                    // members by their binary values, not by declaration order.
                    var firstEnumValue = Enum.GetValues(kvp.Value.GetType()).GetValue(0);
                    sb.AppendLine($"    {enumTypeName} {getterName}() const override {{ return {enumTypeName}::{firstEnumValue}; }}");
                }
                else
                {
                    sb.AppendLine($"    int32_t {getterName}() const override {{ return 0; }}");
                }
            }

            sb.AppendLine("};");
            sb.AppendLine();
        }

        private void WriteModelConfigFactoryH(
            List<(string ModelName, ModelConfig ModelConfig)> allModels,
            string filePath)
        {
            var guardName = "MODEL_CONFIG_FACTORY_H_";
            var sb = new StringBuilder();
            sb.Append(GenerateIfDefGuards(ref guardName));
            sb.AppendLine("#include \"PrinterModelConfig.h\"");
            sb.AppendLine("#include \"ModelConfigs.generated.h\"");
            sb.AppendLine("#include <memory>");
            sb.AppendLine("#include <string>");
            sb.AppendLine("#include <vector>");
            sb.AppendLine();
            sb.AppendLine("// Returned by CreateModelConfig() when the model name is not recognized,");
            sb.AppendLine("// so callers never receive (or need to null-check) a null config.");
            sb.AppendLine("inline std::shared_ptr<const PrinterModelConfig> CreateUnknownModelConfig()");
            sb.AppendLine("{");
            sb.AppendLine("    return std::make_shared<UnknownModelConfig>();");
            sb.AppendLine("}");
            sb.AppendLine();
            sb.AppendLine("inline std::shared_ptr<const PrinterModelConfig>");
            sb.AppendLine("CreateModelConfig(const std::string& modelName)");
            sb.AppendLine("{");
            // Emits one string comparison per model in list order; the first match wins, and an
            // unmatched name falls through to the UnknownModelConfig sentinel.
            foreach (var (modelName, _) in allModels)
            {
                var className = modelName.Replace('-', '_') + "Config";
                // The C++ comparison uses the model name as given, hyphens included, while the
                // class name uses the underscore form.
                sb.AppendLine($"    if (modelName == \"{modelName}\") return std::make_shared<{className}>();");
            }
            sb.AppendLine("    return CreateUnknownModelConfig();");
            sb.AppendLine("}");
            sb.AppendLine();
            sb.AppendLine("inline const std::vector<std::string>& GetSupportedModels()");
            sb.AppendLine("{");
            sb.AppendLine("    static const std::vector<std::string> kModels = {");
            // The first entry gets plain indentation and each later entry a leading comma, so the
            // initializer list never ends with a trailing comma; with no models the list is empty.
            var first = true;
            foreach (var (modelName, _) in allModels)
            {
                var prefix = first ? "        " : "        , ";
                sb.AppendLine($"{prefix}\"{modelName}\"");
                first = false;
            }
            sb.AppendLine("    };");
            sb.AppendLine("    return kModels;");
            sb.AppendLine("}");
            sb.Append(GenerateFooterGuards(ref guardName));

            var header = sb.ToString();
            WriteHeaderToFile(ref header, ref filePath);
        }
    }
}
