using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Connection.Pipelines.Logger;

/// <summary>
///     Logs what passes through pipelines and starts loggers for HTTP requests
/// </summary>
public interface INetworkActivityLogger {
    void LogPipelineInboundMessage(IInboundPipelineMessage message, string connectionName);

    void LogPipelineOutboundMessage(IOutboundPipelineMessage message, string connectionName);

    IRequestLogger StartHttpRequestLogging(string url, string operationName);
}
