namespace WindowsSyranexInstaller.src.com.SyranexCorp.Logging
{
    using System;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Appends each message, with its time and level, to a file in the temp folder.
    /// </summary>
    public class FileLogger : ILogger
    {
        private static readonly object fileLock = new object();
        private readonly string path;

        public FileLogger(string fileName)
        {
            path = Path.Combine(Path.GetTempPath(), fileName);
        }

        public void Log(LogLevel level, string message)
        {
            var line = string.Format(CultureInfo.InvariantCulture, "[{0:yyyy-MM-dd HH:mm:ss.fff}][{1}] {2}{3}", DateTime.Now, level, message, Environment.NewLine);
            lock (fileLock)
            {
                File.AppendAllText(path, line);
            }
        }
    }
}
