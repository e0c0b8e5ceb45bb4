namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The properties of the deposit asset of the logged-in account.
/// </summary>
public interface IDepositAssetPropertyProvider : IAnalyticEventPropertiesProvider
{
}
