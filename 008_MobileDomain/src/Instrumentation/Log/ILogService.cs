/*
 * Central logging service. It holds a changeable log level with a change event, accepts events,
 * and keeps targets that it can find by type. It can also flush, report the time spent processing
 * messages, and return the logs.
 */
using System;
using Core.Tools.Application.Instrumentation.Log.Sentry;

namespace Mobile.Domain.Instrumentation.Log;

public interface ILogService
{
    LogLevel LogLevel { get; set; }

    void AddEvent(ILogEvent logEvent, bool isCrash = false);

    event Action LogLevelChanged;

    TimeSpan GetTimeSpentOnProcessingLogMessages();

    void AddTarget(ILogEventsTarget logEventsTarget);

    T FindTarget<T>() where T : class, ILogEventsTarget;

    void Flush();
    
    string GetLogs();
}
