/*
 * Runs each code generator on the C1-30 model, with DRIVER_VERSION set, and checks fragments of
 * the text it writes. Each test instance writes into a temp folder of its own, which Dispose
 * deletes with everything in it. Write calls the given HeaderWriter, asserts that it succeeded
 * with an empty error, and returns the text of the target file. Some writers ignore the target
 * name or write more files beside it, and those tests read the folder directly. The last test
 * points every writer at a folder that does not exist and expects false with an error message.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using ModelConfigElements;
using Xunit;

namespace ModelConfigElements.Tests;

public class WriterTests : IDisposable
{
    /// <summary>
    /// A GUID in the name keeps concurrent or leftover runs out of each other's folders.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "ModelConfigElements.Tests." + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// xUnit builds a new class instance for each test, so the changes made to this model never
    /// reach another test.
    /// </summary>
    private readonly ModelConfig c130 = ModelFactory.GetModel("C1-30");

    public WriterTests()
    {
        Directory.CreateDirectory(dir);
        // A known version lets the headers, the version split and the JSON round trip be checked
        // against fixed text.
        c130.DRIVER_VERSION = "1.2.3.4";
    }

    public void Dispose() => Directory.Delete(dir, true);

    private string Write(HeaderWriter writer, string fileName)
    {
        var path = Path.Combine(dir, fileName);
        // The error text is the failure message, so a failed write shows why it failed.
        Assert.True(writer.WriteNecessaryFiles(c130, path, out var error), error);
        Assert.Equal("", error);
        return File.ReadAllText(path);
    }

    [Fact]
    public void BuildtimeDefaults_DefineEachValue_WithBriefFromXmlDocumentation()
    {
        var header = Write(new BuildtimePrinterDefaultsHeaderWriter(), "BuildtimePrinterDefaults.h");

        // The header uses include guards and "\n" line endings on every platform.
        Assert.StartsWith("#ifndef PRINTER_DEFAULTS_H_\n#define PRINTER_DEFAULTS_H_\n", header);
        Assert.Contains("#define USB_MODEL \"C1-30\"\n", header);
        Assert.Contains("#define DRIVER_VERSION \"1.2.3.4\"\n", header);
        Assert.Contains("#define DEFAULT_PRINTER_USB_PID 24\n", header);
        Assert.Contains("#define FEATURE_USE_WINUSB 1\n", header);
        Assert.Contains("#define FEATURE_CUT_OPTIONS 0\n", header);
        Assert.Contains("#define CONTINUOUS_LANDSCAPE_ROTATION 3\n", header);
        // Installer-only members are left out of the build-time header.
        Assert.DoesNotContain("INSTALLER_", header);
        // The @brief comes from ModelConfigElements.xml beside the assembly.
        Assert.Contains("/**\n * @brief The default is AEPP, not the first member, so a model that sets nothing uses AEPP.\n */\n#define DEFAULT_PRINTER_PCL_ID 2\n", header);
        // A long brief is wrapped onto a second " * " line.
        Assert.Contains(" * @brief Render and resize DPI both default to 300 on each axis, so a model that sets none of\n * them needs no scaling.\n", header);
        Assert.EndsWith("#endif // PRINTER_DEFAULTS_H_\n", header);
    }

    [Fact]
    public void RuntimeDefaults_DefineEachKeyAsItsWrapperGetter()
    {
        // Each key becomes a macro that calls the wrapper's getter on a global instance, so the
        // value is chosen at run time.
        var header = Write(new RuntimePrinterDefaultsHeaderWriter(), "RuntimePrinterDefaults.h");

        Assert.Contains("#include \"PrinterConfigWrapper.h\"\n", header);
        Assert.Contains("extern PrinterConfigWrapper globalConfig;\n", header);
        // The getter name is the key in PascalCase with a Get prefix: DEFAULT_MEDIA_HEIGHT becomes
        // GetDefaultMediaHeight.
        Assert.Contains("#define DEFAULT_MEDIA_HEIGHT (globalConfig.GetDefaultMediaHeight())\n", header);
        Assert.Contains("#define DEFAULT_PRINTER_RENDER_XDPI (globalConfig.GetDefaultPrinterRenderXdpi())\n", header);
    }

    [Fact]
    public void PrinterSpecific_WritesTheModelClassWithItsValues()
    {
        // The class name comes from the model name with its hyphen turned into an underscore.
        var header = Write(new PrinterSpecificHeaderWriter(), "C1_30Config.h");

        Assert.Contains("#ifndef C1_30_CONFIG_H_\n", header);
        Assert.Contains("class C1_30Config\n{\npublic:\n", header);
        Assert.Contains("    static constexpr const char* const UsbModel = \"C1-30\";\n", header);
        Assert.Contains("    static constexpr int32_t DefaultPrinterUsbPid = 24;\n", header);
        // Bools and support enums are written as int32_t, so true and FullSupport both appear as
        // 1.
        Assert.Contains("    static constexpr int32_t FeatureUseWinusb = 1;\n", header);
        Assert.Contains("    static constexpr int32_t FeatureJobStreaming = 1;\n", header);
        Assert.Contains("    static constexpr int32_t DefaultMaxLength = 11500;\n", header);
    }

    [Fact]
    public void ConfigWrapper_GoesToItsFixedName_WithTypedGetters()
    {
        // This writer ignores the file name it is given and writes PrinterConfigWrapper.h in the
        // same folder.
        var otherName = Path.Combine(dir, "ignored.h");
        Assert.True(new PrinterConfigWrapperHeaderWriter().WriteNecessaryFiles(c130, otherName, out var error), error);
        Assert.False(File.Exists(otherName));
        var header = File.ReadAllText(Path.Combine(dir, "PrinterConfigWrapper.h"));

        // The variant lists the model config classes and starts with DefaultConfig, the one the
        // default constructor selects.
        Assert.Contains("using PrinterConfigVariant = std::variant<DefaultConfig, i3300Config,", header);
        Assert.Contains("    PrinterConfigWrapper() : config(DefaultConfig{}) {}\n", header);
        Assert.Contains("    inline const char* const GetUsbModel() const\n", header);
        Assert.Contains("    inline int GetDefaultPrinterUsbPid() const\n", header);
        // In the wrapper, unlike the printer-specific header, getters keep their C++ type, so a
        // bool feature reads as bool.
        Assert.Contains("    inline bool GetFeatureUseWinusb() const\n", header);
        Assert.Contains("                return c.FeatureUseWinusb;\n", header);
    }

    [Fact]
    public void ModelAgnostic_WritesInterfaceModelsFactoryEnumsVersion_AndPoisonsItsFile()
    {
        // Write returns the file at the given path, which this writer turns into a header that
        // poisons the old macros.
        var poison = Write(new ModelAgnosticHeaderWriter(), "PrinterDefaults.h");
        string Read(string name) => File.ReadAllText(Path.Combine(dir, name));

        // Each old macro is redefined to a name that tells the reader to use PrinterModelConfig
        // instead.
        Assert.Contains("#define USB_MODEL MODEL_MACRO_REMOVED__use_PrinterModelConfig\n", poison);

        var modelInterface = Read("PrinterModelConfig.h");
        Assert.Contains("/**\n * @brief The default is AEPP, not the first member, so a model that sets nothing uses AEPP.\n */\n    virtual ENUM_PCL_ID GetDefaultPrinterPclId() const = 0;\n", modelInterface);
        Assert.Contains("    virtual const char* GetUsbModel() const = 0;\n", modelInterface);
        Assert.Contains("    virtual bool GetFeatureUseWinusb() const = 0;\n", modelInterface);
        Assert.Contains("    virtual int32_t GetDefaultPrinterUsbPid() const = 0;\n", modelInterface);

        var models = Read("ModelConfigs.generated.h");
        // The text is cut from C1_30Config's class line up to its first "};", so the asserts below
        // see only that class.
        var c130Class = models.Substring(models.IndexOf("class C1_30Config : public PrinterModelConfig"));
        c130Class = c130Class.Substring(0, c130Class.IndexOf("};"));
        Assert.Contains("    const char* GetDriverVersion() const override { return \"1.2.3.4\"; }", c130Class);
        Assert.Contains("    int32_t GetDefaultPrinterUsbPid() const override { return 24; }", c130Class);
        Assert.Contains("    bool GetFeatureUseWinusb() const override { return true; }", c130Class);
        // Support enums are written as scoped enum values, not numbers.
        Assert.Contains("    ENUM_FIRMWARE_FEATURE_SUPPORT GetFeatureJobStreaming() const override { return ENUM_FIRMWARE_FEATURE_SUPPORT::FullSupport; }", c130Class);
        Assert.Contains("class M410Config : public PrinterModelConfig", models);
        // Default gets no class of its own, while UnknownModelConfig does, with VGL as its PCL ID.
        Assert.DoesNotContain("class DefaultConfig", models);
        Assert.Contains("    ENUM_PCL_ID GetDefaultPrinterPclId() const override { return ENUM_PCL_ID::VGL; }", models.Substring(models.IndexOf("class UnknownModelConfig")));

        var factory = Read("ModelConfigFactory.h");
        // The factory compares model names as strings and returns a shared pointer to the matching
        // class.
        Assert.Contains("    if (modelName == \"C1-30\") return std::make_shared<C1_30Config>();\n", factory);
        // The name list starts at A5500 and writes each later entry on its own line with a leading
        // comma.
        Assert.Contains("        \"A5500\"\n        , \"A6200\"\n", factory);

        var enums = Read("PrinterEnums.h");
        // Enum members are written with explicit values, tab-indented.
        Assert.Contains("enum class ENUM_PCL_ID {\n\tVGL = 1,\n\tAEPP = 2,\n\tWGL = 3,\n\tZPL = 4,\n\tSyranexIPP = 5,\n\tREST = 6\n};\n", enums);
        Assert.Contains("\t{ImageRotation::Deg270, \"Deg270\"}\n};\n", enums);

        Assert.Contains("inline constexpr const char* gDriverVersion = \"1.2.3.4\";\n", Read("DriverVersion.h"));
    }

    [Fact]
    public void InstallerVariables_DefineIdentityAndSplitVersion_MissingSegmentsAsZero()
    {
        // The wxi writer is called directly, because it is not a HeaderWriter.
        var path = Path.Combine(dir, "InstallerVariables.wxi");
        Assert.True(new InstallerVariablesWxiWriter().WriteNecessaryFiles(c130, path, out var error), error);
        var wxi = File.ReadAllText(path);

        Assert.Contains("  <?define PrinterModelName=\"C1-30\"?>\n", wxi);
        Assert.Contains("  <?define PrinterPID=\"24\"?>\n", wxi);
        Assert.Contains("  <?define PrinterHasNetwork=\"1\"?>\n", wxi);
        Assert.Contains("  <?define WiX3BundleUpgradeCode=\"{bcf44e80-6a4f-4ed5-8142-9ad873c4c114}\"?>\n", wxi);
        Assert.Contains("  <?define MajorVersion=\"1\"?>\n  <?define MinorVersion=\"2\"?>\n  <?define RevisionNumber=\"3\"?>\n  <?define BuildNumber=\"4\"?>\n", wxi);

        // "7.x" gives 7, 0, 0, 0: the non-numeric segment and the three missing ones all become 0.
        c130.DRIVER_VERSION = "7.x";
        Assert.True(new InstallerVariablesWxiWriter().WriteNecessaryFiles(c130, path, out error), error);
        Assert.Contains("  <?define MajorVersion=\"7\"?>\n  <?define MinorVersion=\"0\"?>\n  <?define RevisionNumber=\"0\"?>\n  <?define BuildNumber=\"0\"?>\n", File.ReadAllText(path));
    }

    [Fact]
    public void HumanFriendly_WritesJsonThatReadsBackAsTheSameModel()
    {
        var path = Path.Combine(dir, "C1-30.json");
        Assert.True(HumanFriendlyWriter.WriteToFile(c130, path, out var error), error);

        using var stream = File.OpenRead(path);
        var readBack = (ModelConfig)new DataContractJsonSerializer(typeof(C1_30ModelConfig)).ReadObject(stream);

        // The JSON is tab-indented with no space after the colon, and CRLF is folded to "\n" so
        // the check works on any platform.
        Assert.Contains("\n\t\"USB_MODEL\":\"C1-30\",", File.ReadAllText(path).Replace("\r\n", "\n"));
        // The read-back object must equal the written one, and the installer-only display name
        // must survive as well.
        Assert.True(c130.Equals(readBack));
        Assert.Equal(c130.INSTALLER_DISPLAY_NAME, readBack.INSTALLER_DISPLAY_NAME);
    }

    [Fact]
    public void Writers_GivenAPathTheyCannotWrite_ReturnFalseWithTheError()
    {
        // The parent folder does not exist, so every write must fail.
        var path = Path.Combine(dir, "missing", "x.h");
        HeaderWriter[] headerWriters =
        {
            new BuildtimePrinterDefaultsHeaderWriter(), new RuntimePrinterDefaultsHeaderWriter(), new PoisonPrinterDefaultsHeaderWriter(),
            new PrinterSpecificHeaderWriter(), new PrinterEnumsHeaderWriter(), new DriverVersionHeaderWriter(),
            new PrinterConfigWrapperHeaderWriter(), new ModelAgnosticHeaderWriter(),
        };

        foreach (var writer in headerWriters)
        {
            // The writer's type name is the failure message, so the writer that wrongly succeeds
            // is named.
            Assert.False(writer.WriteNecessaryFiles(c130, path, out var error), writer.GetType().Name);
            Assert.NotEqual("", error);
        }
        Assert.False(new InstallerVariablesWxiWriter().WriteNecessaryFiles(c130, path, out var wxiError));
        // The wxi and JSON writers put their own prefix in front of the exception text.
        Assert.StartsWith("Error creating InstallerVariables.wxi: ", wxiError);
        Assert.False(HumanFriendlyWriter.WriteToFile(c130, path, out var jsonError));
        Assert.StartsWith("Error creating model configuration file: ", jsonError);
        // No writer may create the missing folder in order to succeed.
        Assert.False(Directory.Exists(Path.Combine(dir, "missing")));
    }
}
