namespace Mobile.Connection.Connection.Pipelines.Logger;

/// <summary>
///     Logs the end of one HTTP request started by <see cref="INetworkActivityLogger.StartHttpRequestLogging" />
/// </summary>
public interface IRequestLogger {
    void ResponseReceived(object result, object error = null);
}
