namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// An analytic event that can happen before login; it is sent with the anonymous id.
/// </summary>
public interface IAnalyticAnonymousEvent : IAnalyticEvent
{
}
