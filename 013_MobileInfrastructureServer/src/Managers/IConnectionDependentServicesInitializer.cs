namespace Mobile.Infrastructure.Server.Managers;

/// <summary>
/// Initializes or resets DI services that should be recreated for each new connection to the server(broker)
/// </summary>
public interface IConnectionDependentServicesInitializer
{
    void OnConnectedToServer();
    void OnConnectedToCid();
    /// <summary>
    /// Runs before a connection starts, ahead of both connected callbacks.
    /// </summary>
    void OnBeforeConnectionStarted();
}
