using System.Threading;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    /// <summary>
    /// Signalled each time an error report has been handled (sent, suppressed or failed), so that a
    /// crashing app can wait for its report before the process ends.
    /// </summary>
    public static class ObdaViaSendCompleteProvider
    {
        public static AutoResetEvent SendCompletedEvent { get; } = new(false);
    }
}
