/*
 * Int-valued log levels, spaced unevenly from 0 to 20.
 */
namespace PrinterPreferences
{
    public enum LogLevels
    {
        Panic = 0,
        Production = 1,
        Troubleshoot = 5,
        Debug1 = 10,
        Debug2 = 20
    }
}
