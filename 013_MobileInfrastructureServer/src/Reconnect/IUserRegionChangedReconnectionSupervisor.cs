namespace Mobile.Infrastructure.Server.Reconnect;

/// <summary>
/// Reconnects the trading connection when the user's cTrader ID connection moves to another
/// region; it works from its creation on.
/// </summary>
public interface IUserRegionChangedReconnectionSupervisor
{
}
