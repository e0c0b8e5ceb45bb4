using Core.Tools.Application.Instrumentation.Log;

namespace Core.Tools.Time;

/// <summary>
/// Reports (as a DevError) a DateTime whose Kind is not the one the calculation expects.
/// </summary>
public static class DateTimeAssert
{
    private static readonly ILogger Logger = LoggerFactory.GetClassLogger("DateTimeAssert");

    public static void AssertUtc(ref readonly DateTime dateTime, string context)
    {
        if (dateTime.Kind != DateTimeKind.Utc)
        {
            Logger.DevError($"{context}: expected a UTC DateTime, got {dateTime.Kind}");
        }
    }

    public static void AssertLocal(ref readonly DateTime dateTime, string context)
    {
        if (dateTime.Kind != DateTimeKind.Local)
        {
            Logger.DevError($"{context}: expected a local DateTime, got {dateTime.Kind}");
        }
    }
}
