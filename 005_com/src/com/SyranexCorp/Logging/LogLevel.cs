namespace WindowsSyranexInstaller.src.com.SyranexCorp.Logging
{
    /// <summary>
    /// Severity of a logged message, from the most to the least severe.
    /// </summary>
    public enum LogLevel
    {
        Critical,
        Limit,
        FiftyFive,
        Verbose
    }
}
