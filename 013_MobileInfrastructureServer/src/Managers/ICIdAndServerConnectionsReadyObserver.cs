namespace Mobile.Infrastructure.Server.Managers;

/// <summary>
/// Watches the cTrader ID and trading connections and logs each time both have become ready, with
/// how long it took; it works from its creation on.
/// </summary>
public interface ICIdAndServerConnectionsReadyObserver
{
}
