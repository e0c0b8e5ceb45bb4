/*
 * Classifies log events, reports a critical event together with a log tail, and formats log tails
 * as text.
 */
namespace Mobile.Domain.Instrumentation.Log;

public interface ICriticalEventsReporter
{
    LogEventType GetEventType(ILogEvent logEvent);

    void ReportCriticalEvent(RenderedLogEvent criticalEvent, RenderedLogEvent[] logTail, bool isCrash = false);

    string GetFormattedLogs(RenderedLogEvent[] logTail);
}
