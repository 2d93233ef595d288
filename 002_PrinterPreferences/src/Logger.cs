/*
 * Extends StreamWriter so that every line written is flushed at once, and adds LogMsg, which
 * writes a timestamped, level-tagged line only when its level passes a threshold. InitLogLevel
 * sets that threshold from a registry value; until it runs, LogLevel holds the enum's zero
 * default.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Text;

namespace PrinterPreferences
{
    public class Logger : StreamWriter
    {
        //Constructors
        public Logger(Stream stream) : base(stream) { }
        public Logger(string path) : base(path) { }
        public Logger(Stream stream, Encoding encoding) : base(stream, encoding) { }
        public Logger(string path, bool append) : base(path, append) { }
        public Logger(Stream stream, Encoding encoding, int bufferSize) : base(stream, encoding, bufferSize) { }
        public Logger(string path, bool append, Encoding encoding) : base(path, append, encoding) { }
        public Logger(string path, bool append, Encoding encoding, int bufferSize) : base(path, append, encoding, bufferSize) { }

        public LogLevels LogLevel { get; private set; }

        //Methods
        ///<Summary>
        /// Overridden methods of the StreamWriter class
        ///</Summary>
        public override void WriteLine(string message)
        {
            // Flushing after each line puts it in the stream immediately rather than leaving it in
            // the buffer.
            base.WriteLine(message);
            base.Flush();
        }
        public override void WriteLine(string format, params object[] arg)
        {
            base.WriteLine(format, arg);
            base.Flush();
        }  

        public void LogMsg(LogLevels logLevel, string format, params object[] arg)
        {
            // A message is written when its numeric level is at or below the threshold, so raising
            // the threshold lets more levels through.
            if (logLevel <= LogLevel)
            {
                // Time of day only, with no date, and the level as two digits: level 2 at
                // 14:05:09.123 gives "[14:05:09.123][02] [PrnPref] " before the message.
                string dateTime = DateTime.Now.ToString("HH:mm:ss.fff");
                int logLevelIndex = (int)logLevel;
                Write(String.Format("[{0}][{1:D2}] [PrnPref] ", dateTime, logLevelIndex));
                // The prefix from Write and this line reach the stream together at the Flush that
                // follows.
                base.WriteLine(format, arg);
                base.Flush();
            }
        }

        public void InitLogLevel()
        {
            // Registry.GetValue returns the Production default when the value is absent but null
            // when the key is absent; unboxing null or a non-integer value to int throws, and the
            // catch below turns that into Production.
            object registryValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Syranex Corp\NextGen Driver\Logging", "LogLevel", LogLevels.Production);
            try
            {
                switch ((int)registryValue)
                {
                    case (int)LogLevels.Panic:
                        LogLevel = LogLevels.Panic;
                        break;
                    case (int)LogLevels.Troubleshoot:
                        LogLevel = LogLevels.Troubleshoot;
                        break;
                    case (int)LogLevels.Debug1:
                        LogLevel = LogLevels.Debug1;
                        break;
                    case (int)LogLevels.Debug2:
                        LogLevel = LogLevels.Debug2;
                        break;
                    // Any number not matching one of the four listed levels, including
                    // Production's own value, lands on Production.
                    default:
                        LogLevel = LogLevels.Production;
                        break;
                }
            }
            catch(Exception)
            {
                LogLevel = LogLevels.Production;
            }
        }
    }
}
