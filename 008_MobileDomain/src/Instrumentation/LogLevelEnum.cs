/*
 * Log levels from Trace at 0 up to Error at 4.
 */
namespace Mobile.Domain.Instrumentation;

public enum LogLevelEnum
{
    Trace = 0,
    Debug = 1,
    Info = 2,
    Warn = 3,
    Error = 4
}
