/*
 * Checks how Logger maps the LogLevel registry value to a level and which messages that level lets
 * through, using Mono's file-backed registry in a temp folder. Tests run one at a time because
 * that registry path is process-wide and every test writes the same value. Dispose removes the
 * value again, and Log runs InitLogLevel before writing, so each logger picks up the value its
 * test has just set.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using PrinterPreferences;
using Xunit;

// Mono's registry path is a process-wide environment variable.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinterPreferences.Tests;

public class LoggerTests : IDisposable
{
    /// <summary>
    /// The full key path including the hive, as Registry.SetValue expects.
    /// </summary>
    private const string LoggingKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Syranex Corp\NextGen Driver\Logging";

    static LoggerTests()
    {
        // Mono reads MONO_REGISTRY_PATH once per process; another test assembly of the run may
        // have set it already, and then its folder is used.
        if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
        {
            // A GUID keeps this run's registry folder apart from other runs.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "PrinterPreferences.Tests-" + Guid.NewGuid().ToString("N")));
        }
    }

    public void Dispose()
    {
        // The key is opened writable; DeleteValue with false does not throw when the value is
        // already gone.
        using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Syranex Corp\NextGen Driver\Logging", true))
        {
            key?.DeleteValue("LogLevel", false);
        }
    }

    /// <summary>
    /// Logs into a memory stream and decodes the result with the logger's own encoding, so the text
    /// matches what the logger wrote.
    /// </summary>
    private static string Log(Action<Logger> write)
    {
        var stream = new MemoryStream();
        var log = new Logger(stream);
        log.InitLogLevel();
        write(log);
        return log.Encoding.GetString(stream.ToArray());
    }

    [Fact]
    public void LogMsg_WritesLevelsUpToTheRegistryLevel_WithTimeAndLevelPrefix()
    {
        // Level 5 is Troubleshoot, so Production (01) and Troubleshoot (05) are written and Debug1
        // is not.
        Registry.SetValue(LoggingKey, "LogLevel", 5);

        string text = Log(log =>
        {
            log.LogMsg(LogLevels.Production, "Printer Name: {0}", "P1");
            log.LogMsg(LogLevels.Debug1, "not written");
            log.LogMsg(LogLevels.Troubleshoot, "kept");
        });

        // A byte order mark at the start is dropped, and the text is split on the platform's
        // newline.
        string[] lines = text.TrimStart('\uFEFF').Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, lines.Length);
        // Each line starts with the time to milliseconds, then the level as two digits, then the
        // [PrnPref] tag, and the format arguments are applied.
        Assert.Matches(new Regex(@"^\[\d\d:\d\d:\d\d\.\d{3}\]\[01\] \[PrnPref\] Printer Name: P1$"), lines[0]);
        Assert.EndsWith("][05] [PrnPref] kept", lines[1]);
    }

    [Theory]
    [InlineData(0, LogLevels.Panic)]
    [InlineData(5, LogLevels.Troubleshoot)]
    [InlineData(10, LogLevels.Debug1)]
    [InlineData(20, LogLevels.Debug2)]
    [InlineData(7, LogLevels.Production)]       // a number between the levels
    [InlineData("10", LogLevels.Production)]    // not a DWORD: the cast fails
    public void InitLogLevel_MapsTheRegistryValue(object value, LogLevels expected)
    {
        // Registry.SetValue stores an int as a DWORD and a string as a string, which is what
        // splits the "10" case from the 10 case.
        Registry.SetValue(LoggingKey, "LogLevel", value);
        var log = new Logger(new MemoryStream());

        log.InitLogLevel();

        Assert.Equal(expected, log.LogLevel);
    }
}
