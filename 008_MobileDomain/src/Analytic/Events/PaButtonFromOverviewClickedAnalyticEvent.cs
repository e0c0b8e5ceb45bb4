/*
 * Analytics event implementing IAnalyticAnonymousEvent that stores the given method string
 * unchanged.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record PaButtonFromOverviewClickedAnalyticEvent : IAnalyticAnonymousEvent
{
	public PaButtonFromOverviewClickedAnalyticEvent(string method)
	{
		Method = method;
	}

	public string Method { get; }
}
