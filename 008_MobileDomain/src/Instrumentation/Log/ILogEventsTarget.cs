/*
 * Sink that receives rendered log events through OnLogEvent.
 */
namespace Mobile.Domain.Instrumentation.Log;

public interface ILogEventsTarget
{
    void OnLogEvent(RenderedLogEvent newLogEvent);
}
