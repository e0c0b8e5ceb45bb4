/*
 * Three event kinds; Unknown, Crash and CrashLikeOutOfMemory are aliases, and Unknown equals
 * Regular.
 */
namespace Mobile.Domain.Instrumentation.Log;

public enum LogEventType
{
    Regular,
    Critical,
    MemoryCritical,
    Unknown = Regular,
    Crash = Critical,
    CrashLikeOutOfMemory = MemoryCritical,
}
