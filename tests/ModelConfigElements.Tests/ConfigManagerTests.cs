/*
 * Checks ConfigManager's feature queries on models that ModelFactory looks up by name, together
 * with the static firmware version comparison. The comments beside the asserts give each key's
 * stored value for the model, which is how each expected answer is chosen.
 */
using System.Reflection;
using ModelConfigElements;
using Xunit;
using static ModelConfigElements.ModelConfig;

namespace ModelConfigElements.Tests;

public class ConfigManagerTests
{
    [Fact]
    public void DoesSupport_TrueOnlyForTrueBoolOrPositiveEnumOrInt()
    {
        // ConfigManager wraps one model, and every query reads that model's property values.
        var c130 = new ConfigManager(ModelFactory.GetModel("C1-30"));

        Assert.True(c130.DoesSupport(KeyUseWinusb));            // bool true
        Assert.False(c130.DoesSupport(KeyCanDuplex));           // bool false
        Assert.True(c130.DoesSupport(KeyJobStreamingSupport));  // FullSupport = 1
        Assert.False(c130.DoesSupport(KeyStoreToFileSupport));  // NoSupport = 0
        Assert.True(c130.DoesSupport(KeyUSB_PID));              // 24
        Assert.False(c130.DoesSupport(KeyPadLeading));          // 0
        Assert.False(c130.DoesSupport(KeyModelName));           // strings never count
        Assert.False(c130.DoesSupport("INSTALLER_HAS_USB"));    // installer-only, not a property here
        Assert.False(c130.DoesSupport("NO_SUCH_KEY"));
    }

    [Fact]
    public void KeyConstants_AllNameAProperty()
    {
        var properties = ModelFactory.GetModel("Default").GetProperties();

        // Every public constant whose name starts with Key must hold the name of a property of the
        // Default model, so a mistyped key constant fails here.
        foreach (var field in typeof(ModelConfig).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (field.IsLiteral && field.Name.StartsWith("Key"))
            {
                // The field name is the failure message, so a failing run names the bad constant.
                Assert.True(properties.ContainsKey((string)field.GetValue(null)!), field.Name);
            }
        }
    }

    [Fact]
    public void FirmwareSupported_FollowsTheModelsSupportAndMinimumVersion()
    {
        // The model tests the version only for CheckVersion support and holds its minimum under
        // the feature-level key.
        var i7500 = new ConfigManager(ModelFactory.GetModel("i7500"));   // CheckVersion, minimum 2.1.0
        var c130 = new ConfigManager(ModelFactory.GetModel("C1-30"));

        // The first key chooses the kind of support, and the third names the minimum version that
        // applies when that kind is CheckVersion.
        Assert.True(i7500.FirmwareSupported(KeyFeatureEsmSupport, "2.1.0", KeyFeatureLevelEsmSupport));
        Assert.False(i7500.FirmwareSupported(KeyFeatureEsmSupport, "2.0.9", KeyFeatureLevelEsmSupport));
        Assert.True(c130.FirmwareSupported(KeyFeatureEsmSupport, "0.1", KeyFeatureLevelEsmSupport));          // FullSupport
        Assert.False(c130.FirmwareSupported(KeyStoreToFileSupport, "99", KeyFeatureLevelStoreToFile));        // NoSupport
        // A bool property gives false even when the version is high, because only a support enum
        // is considered.
        Assert.False(c130.FirmwareSupported(KeyUseWinusb, "99", KeyFeatureLevelEsmSupport));                  // not a support enum
        Assert.False(c130.FirmwareSupported(KeyFeatureEsmSupport, "99", "NO_SUCH_KEY"));
    }

    [Fact]
    public void DoesFirmwareSupportFeature_ComparesNumericSegmentsLeftToRight()
    {
        // Fixes the support kind to CheckVersion, so each case below tests only the version
        // comparison.
        bool Check(string current, string minimum) =>
            ConfigManager.DoesFirmwareSupportFeature(ENUM_FIRMWARE_FEATURE_SUPPORT.CheckVersion, current, minimum);

        // Segments compare as numbers, not text: 10 is above 9, so "1.10" passes and "1.2" fails
        // against "1.10".
        Assert.True(Check("1.10", "1.9"));
        Assert.False(Check("1.2", "1.10"));
        // A missing trailing segment does not count as lower: "2.1" meets "2.1.0", but "2.0.9"
        // falls short of "2.1" at the second segment.
        Assert.True(Check("2.1", "2.1.0"));
        Assert.False(Check("2.0.9", "2.1"));
        // A non-numeric segment such as "x" still meets a 0 in the minimum.
        Assert.True(Check("2.x", "2.0"));
        // Two empty versions count as a match, while an empty current version fails against any
        // real minimum.
        Assert.True(Check("", ""));
        Assert.False(Check("", "1.0"));
        // An enum value outside the defined members gives false even though the version would
        // pass.
        Assert.False(ConfigManager.DoesFirmwareSupportFeature((ENUM_FIRMWARE_FEATURE_SUPPORT)7, "9", "1"));
    }
}
