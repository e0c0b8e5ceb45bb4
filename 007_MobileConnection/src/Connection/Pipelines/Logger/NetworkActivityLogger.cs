/*
 * Writes a log line for each pipeline message sent or received, but only when the build
 * configuration enables test tools; otherwise both message methods return at once. Alongside the
 * messages it times two spans: from an outbound ConnectToEndPointMessage to the next inbound
 * ConnectedMessage, and from a SendRequestMessage with a command id to the response carrying the
 * same id. Responses and events go to a private overload that adds the request timing or handles
 * heartbeats. Message types the switches do not list raise an ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Protobuf.Common;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Handlers.Outbound;
using Mobile.Domain.Application.Configuration;
using Core.Container;

namespace Mobile.Connection.Connection.Pipelines.Logger;

/// <summary>
///     Overall Pipeline activity logger
/// </summary>
[Export(typeof(INetworkActivityLogger))]
public class NetworkActivityLogger : INetworkActivityLogger {
    /// <summary>
    /// Static, so every instance writes to the same logger, named after the interface.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(INetworkActivityLogger));

    private readonly IBuildConfiguration _buildConfiguration;

    private readonly Func<RequestLoggerParameters, IRequestLogger> _requestLoggerFactory;

    /// <summary>
    /// Send times keyed by command id, filled when a request is sent and read when a response with
    /// the same id arrives.
    /// </summary>
    private readonly Dictionary<string, DateTime> _responses = new();

    /// <summary>
    /// Set when a connect request is sent and cleared after a ConnectedMessage logs its duration,
    /// so a later ConnectedMessage without a new request logs no duration.
    /// </summary>
    private DateTime? _lastConnectToEndPointMessageTime;

    public NetworkActivityLogger(
        IBuildConfiguration buildConfiguration,
        Func<RequestLoggerParameters, IRequestLogger> requestLoggerFactory) {
        _buildConfiguration = buildConfiguration;
        _requestLoggerFactory = requestLoggerFactory;
    }

    public void LogPipelineInboundMessage(IInboundPipelineMessage message, string connectionName) {
        // The cast assumes the build configuration also implements IShowDevelopmentFeatures; with
        // test tools off no message is inspected, so unlisted types do not throw either.
        if (!((IShowDevelopmentFeatures)_buildConfiguration).ShowTestTools) {
            return;
        }

        switch (message) {
            case AdvancedLatencyResponseMessage advancedLatencyResponseMessage:
                _logger.Info(
                    $"'{connectionName}' receives {nameof(AdvancedLatencyResponseMessage)}. Body: {advancedLatencyResponseMessage.ResponseBody}");
                break;

            case AuthenticatedMessage _:
                _logger.Info($"'{connectionName}' receives AuthenticatedMessage");
                break;

            case ConnectedMessage connectedMessage:
                if (_lastConnectToEndPointMessageTime.HasValue == false) {
                    _logger.Info(
                        $"'{connectionName}' receives {nameof(ConnectedMessage)}. Host: {connectedMessage.RemoteEndPoint.Host}:{connectedMessage.RemoteEndPoint.Port} IP: {connectedMessage.RemoteEndPoint.IPAddressToConnect}");
                    break;
                }

                // Example: a connect request logged at T and a ConnectedMessage at T + 350 ms give
                // a logged connection time of 350 ms.
                var time = DateTime.Now - _lastConnectToEndPointMessageTime.Value;
                _logger.Info($"'{connectionName}' receives {nameof(ConnectedMessage)}. Host: {connectedMessage.RemoteEndPoint.Host}:{connectedMessage.RemoteEndPoint.Port} IP: {connectedMessage.RemoteEndPoint.IPAddressToConnect} " +
                             $"Connected In: {time.ToLogsDisplayString()}");
                _lastConnectToEndPointMessageTime = null;
                break;

            case DisconnectedMessage _:
                _logger.Info($"'{connectionName}' receives DisconnectedMessage");
                break;

            case NonFatalReadExceptionMessage nonFatalReadExceptionMessage:
                _logger.Info(
                    $"'{connectionName}' receives {nameof(NonFatalReadExceptionMessage)}. Exception: {nonFatalReadExceptionMessage.Exception}");
                break;

            case PipelineFailureMessage pipelineFailureMessage:
                _logger.Info(
                    $"'{connectionName}' receives {nameof(PipelineFailureMessage)}. Reason: {pipelineFailureMessage.Exception}");
                break;

            case ReceivedBytesMessage receivedBytesMessage:
                _logger.Info(
                    $"'{connectionName}' receives {nameof(ReceivedBytesMessage)}. Bytes: {receivedBytesMessage.Buffer.Length} bytes");
                break;

            case ReceivedResponseOrEventPipelineMessage responseOrEventPipelineMessage:
                // The variable's static type is ReceivedResponseOrEventPipelineMessage, so
                // overload resolution picks the private overload below instead of recursing into
                // this method.
                LogPipelineInboundMessage(responseOrEventPipelineMessage, connectionName);
                break;

            case StoppedReceivingBytesMessage _:
                _logger.Info($"'{connectionName}' receives StoppedReceivingBytesMessage");
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(message));
        }
    }

    /// <summary>
    /// Ignores the test-tools setting; it packs the url, operation name and the shared static
    /// logger into parameters and leaves the rest to the injected factory.
    /// </summary>
    public IRequestLogger StartHttpRequestLogging(string url, string operationName) {
        var logHttpRequestParameters = new RequestLoggerParameters(url, operationName, _logger);
        return _requestLoggerFactory(logHttpRequestParameters);
    }

    public void LogPipelineOutboundMessage(IOutboundPipelineMessage message, string connectionName) {
        if (!((IShowDevelopmentFeatures)_buildConfiguration).ShowTestTools) {
            return;
        }

        switch (message) {
            case AdvancedLatencyRequestMessage advancedLatencyRequestMessage:
                _logger.Info(
                    $"'{connectionName}' sends {nameof(AdvancedLatencyRequestMessage)}. Host: {advancedLatencyRequestMessage.Host} Port: {advancedLatencyRequestMessage.Port}");
                break;

            case ConnectToEndPointMessage _:
                _logger.Info($"'{connectionName}' sends ConnectToEndPointMessage");
                // The inbound ConnectedMessage case reads this stamp to compute the connection
                // time.
                _lastConnectToEndPointMessageTime = DateTime.Now;
                break;

            case DisconnectMessage _:
                _logger.Info($"'{connectionName}' sends DisconnectMessage");
                break;

            case ReceivedBytesHandledMessage _:
                _logger.Info($"'{connectionName}' sends ReceivedBytesHandledMessage");
                break;

            case SendBytesMessage sendBytesMessage:
                _logger.Info(sendBytesMessage.IsHandshake
                    ? $"'{connectionName}' sends {nameof(SendBytesMessage)}. It's a Handshake"
                    : $"'{connectionName}' sends {nameof(SendBytesMessage)}. Buffer: {sendBytesMessage.Buffer.Length} bytes");
                break;

            case SendProtoMessagePipelineMessage sendProtoMessagePipelineMessage:
                _logger.Info(
                    $"'{connectionName}' sends {nameof(SendProtoMessagePipelineMessage)}. PayloadType: {sendProtoMessagePipelineMessage.ProtoMessage.PayloadType}");
                break;

            case SendRequestMessage requestMessage:
                if (requestMessage.CmdId is not null) {
                    // Dictionary.Add throws if this CmdId is already a key; requests without an
                    // id, such as pings, are logged but not timed.
                    _responses.Add(requestMessage.CmdId, DateTime.Now);
                }

                _logger.Info(
                    $"'{connectionName}' sends {nameof(SendRequestMessage)}. CmdId: {requestMessage.CmdId} ProtoRequest: {requestMessage.ProtoRequest}");
                break;

            case StartReadMessage _:
                // Listed so it is accepted without a log line instead of reaching the default
                // throw.
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(message));
        }
    }

    private void LogPipelineInboundMessage(
        ReceivedResponseOrEventPipelineMessage responseOrEventPipelineMessage,
        string connectionName) {
        if (!((IShowDevelopmentFeatures)_buildConfiguration).ShowTestTools) {
            return;
        }

        // A matched id logs the round trip: a response arriving 120 ms after its request logs a
        // spent time of 120 ms.
        if (responseOrEventPipelineMessage.CmdId is not null &&
            _responses.TryGetValue(responseOrEventPipelineMessage.CmdId, out var sendTime)) {
            var time = DateTime.Now - sendTime;
            _logger.Info(
                $"'{connectionName}' receives {responseOrEventPipelineMessage.CmdId}: {responseOrEventPipelineMessage.ResponseOrEvent.GetType().Name}. Spent time: {time.ToLogsDisplayString()}");
            return;
        }

        var responseOrEvent = responseOrEventPipelineMessage.ResponseOrEvent;
        // Reads a PayloadType property by reflection; a type without one yields null and falls
        // through to the generic log line.
        var payloadTypeValue = responseOrEvent.GetType().GetProperty("PayloadType")?.GetValue(responseOrEvent);

        // Only a value whose runtime type is int and that names a defined ProtoPayloadType enters
        // the switch, where heartbeats get a short line and every other defined payload type
        // returns without logging.
        if (payloadTypeValue is int payloadType && Enum.IsDefined(typeof(ProtoPayloadType), payloadType)) {
            ProtoPayloadType payload = (ProtoPayloadType)payloadType;
            switch (payload) {
                case ProtoPayloadType.EvtHeartbeat:
                    _logger.Info($"'{connectionName}' Heartbeat event received");
                    return;

                default:
                    return;
            }
        }

        // Reached when there is no readable int PayloadType or its value is not defined in
        // ProtoPayloadType; a null CmdId prints as empty here.
        _logger.Info(
            $"'{connectionName}' receives {responseOrEventPipelineMessage.CmdId}: {responseOrEventPipelineMessage.ResponseOrEvent.GetType().Name}");
    }
}
