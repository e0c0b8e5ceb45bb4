namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The properties of the price alert the user works with (symbol, price).
/// </summary>
public interface IAlertPricePropertyProvider : IAnalyticEventPropertiesProvider
{
}
