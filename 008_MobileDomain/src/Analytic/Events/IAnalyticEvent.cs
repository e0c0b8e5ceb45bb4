namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// An event sent to analytics. The handler for its runtime type names it and picks its properties.
/// </summary>
public interface IAnalyticEvent
{
}
