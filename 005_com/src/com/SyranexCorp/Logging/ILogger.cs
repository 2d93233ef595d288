/*
 * Contract for writing one message at a given severity level.
 */
namespace WindowsSyranexInstaller.src.com.SyranexCorp.Logging
{
    public interface ILogger
    {
        void Log(LogLevel level, string message);
    }
}
