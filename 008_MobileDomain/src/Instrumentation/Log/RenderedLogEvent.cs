/*
 * Pairs a log event with its formatted text; Description is empty when the event's message is
 * null.
 */
namespace Mobile.Domain.Instrumentation.Log;

public record RenderedLogEvent(string FormattedMessage, ILogEvent LogEvent)
{
    public string Description => LogEvent.Message ?? string.Empty;
}
