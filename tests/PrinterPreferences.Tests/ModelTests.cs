using System.Reflection;
using System.Runtime.Serialization;
using PrinterPreferences;
using Xunit;

namespace PrinterPreferences.Tests;

/// <summary>
/// The view model's constructor opens the printer through winspool and the driver, so its pure
/// rules are reached on an instance that skips the constructor.
/// </summary>
public class ModelTests
{
    private static readonly PrinterInfoViewModel ViewModel = (PrinterInfoViewModel)FormatterServices.GetUninitializedObject(typeof(PrinterInfoViewModel));

    private static object Call(string method, params object[] args)
    {
        var info = typeof(PrinterInfoViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        return info.Invoke(info.IsStatic ? null : ViewModel, args);
    }

    [Fact]
    public void Snapshot_CopiesSettingsButKeepsItsOwnFixedLists()
    {
        var model = new PrinterInfoModel { PrinterName = "P1", DefaultLength = 120, DoCollate = true };
        var snapshot = new PrinterInfoModel();

        model.CopyAllTo(snapshot);

        Assert.Equal("P1", snapshot.PrinterName);
        Assert.Equal(120, snapshot.DefaultLength);
        Assert.True(snapshot.DoCollate);
        Assert.NotSame(model.PerfCutterOptionsList, snapshot.PerfCutterOptionsList);   // getter-only
        // The lists are built from the embedded resources.
        Assert.Equal("Backfeed & end of job behavior", snapshot.PerfCutterOptionsList[0].Title);
    }

    [Theory]
    [InlineData("C1-30", "C1-30B")]       // hyphen looked up as underscore
    [InlineData("Z9", "<Default>")]       // no key of its own
    public void PrinterFriendlyName_LooksUpTheModelsResource(string model, string expected)
    {
        Assert.Equal(expected, Call("GetPrinterFriendlyString", model));
    }

    [Theory]
    [InlineData(@"C:\a b\""x", @"""C:\a b\\\""x""")]
    [InlineData(null, @"""""")]
    public void DiagnosticArgument_IsQuotedToParseBackUnchanged(string value, string expected)
    {
        Assert.Equal(expected, Call("QuoteArgument", value));
    }
}
