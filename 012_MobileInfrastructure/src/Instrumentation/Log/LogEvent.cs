/*
 * Immutable record of one log call: level, text, thread id and label, time since start, wall-clock
 * time, logger name and optional exception.
 */
using System;
using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public record LogEvent
        (LogLevel Level, string Message, int ThreadId, long MillisecondsFromStart, string LoggerName, Exception Exception,
            DateTime Timestamp, string ThreadName) : ILogEvent;
}
