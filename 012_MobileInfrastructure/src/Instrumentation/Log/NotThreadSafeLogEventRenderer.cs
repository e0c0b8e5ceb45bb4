using System.Globalization;
using System.Text;
using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    /// <summary>
    /// Renders an event as one log line, e.g.
    /// "2026-12-14 04:35:40.123 +1200ms [12:Main] Info PersistenceService: Load", followed by the
    /// exception on the next lines when there is one. One buffer is reused between calls, so an
    /// instance must render from one thread at a time.
    /// </summary>
    public class NotThreadSafeLogEventRenderer : INotThreadSafeLogEventRenderer
    {
        private readonly StringBuilder _builder = new();

        public RenderedLogEvent Render(ILogEvent logEvent)
        {
            _builder.Clear();
            _builder.Append(logEvent.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture))
                .Append(" +").Append(logEvent.MillisecondsFromStart.ToString(CultureInfo.InvariantCulture)).Append("ms")
                .Append(" [").Append(logEvent.ThreadId.ToString(CultureInfo.InvariantCulture));

            if (!string.IsNullOrEmpty(logEvent.ThreadName))
            {
                _builder.Append(':').Append(logEvent.ThreadName);
            }

            _builder.Append("] ").Append(logEvent.Level).Append(' ')
                .Append(logEvent.LoggerName).Append(": ").Append(logEvent.Message);

            if (logEvent.Exception != null)
            {
                _builder.AppendLine().Append(logEvent.Exception);
            }

            return new RenderedLogEvent(_builder.ToString(), logEvent);
        }
    }
}
