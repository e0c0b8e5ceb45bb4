namespace Mobile.Infrastructure.Server.Reconnect;

/// <summary>
/// Reconnects when the server reports critical changes of symbol properties (such as a renamed
/// symbol); it works from its creation on.
/// </summary>
public interface IReconnectWhenCriticalSymbolPropertiesChangesService
{
}
