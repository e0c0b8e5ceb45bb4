namespace Mobile.Infrastructure.Server.Connections;

/// <summary>
/// Hands every response or event read from a connection to the callbacks registered for its type.
/// The string passed along is the message's client id, empty for events.
/// </summary>
public interface IResponsePublisher
{
    void RegisterCallback<TResponse>(Action<TResponse, string> callback);

    void UnregisterCallback<TResponse>(Action<TResponse, string> callback);

    void PublishResponse(object responseOrEvent, string cmdId);
}
