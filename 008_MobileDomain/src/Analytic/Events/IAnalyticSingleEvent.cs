namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// An analytic event that is sent only to the single main analytics destination.
/// </summary>
public interface IAnalyticSingleEvent : IAnalyticEvent
{
}
