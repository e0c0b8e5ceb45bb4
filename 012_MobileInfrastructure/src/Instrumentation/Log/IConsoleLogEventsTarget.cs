using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    /// <summary>
    /// The log target that writes to the platform's console (logcat on Android).
    /// </summary>
    public interface IConsoleLogEventsTarget : ILogEventsTarget
    {
    }
}
