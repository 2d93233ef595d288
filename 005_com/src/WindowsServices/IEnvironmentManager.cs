/*
 * Exposes Program Files paths, process and system bitness, and the BonjourKey registry check that
 * EnvironmentManager implements.
 */
namespace WindowsServices
{
    public interface IEnvironmentManager
    {
        string ProgramFilesPath { get; }
        string ProgramFilesX86Path { get; }

        bool Is64BitProcess { get; }
        bool Is64BitOperatingSystem { get; }

        bool IsBonjourInstalled { get; }
    }
}
