/*
 * The values combine bitwise; for example, LogEntry | LogExceptions is 9, and Off is 0.
 */
using System;
namespace AttsInjectorHelper.Enums
{
    [Flags]
    public enum LoggerVerbosityEnum
    {
        Off = 0x00000000,
        LogEntry = 0x00000001,
        LogExit = 0x00000002,
        LogSuccess = 0x00000004,
        LogExceptions = 0x00000008
    }
}
