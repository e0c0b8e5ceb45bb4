/*
 * Analytics event implementing IAnalyticAnonymousEvent that holds a single push event type string.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record OpenedByPushAnalyticEvent : IAnalyticAnonymousEvent
{
	public OpenedByPushAnalyticEvent(string eventType)
	{
		EventType = eventType;
	}

	public string EventType { get; }
}
