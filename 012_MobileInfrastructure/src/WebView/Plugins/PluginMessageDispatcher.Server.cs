using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading.Asserts;

namespace Mobile.Infrastructure.WebView.Plugins;

/// <summary>
/// The server side of the plugin bridge: plugin requests go to the server (or, for quote
/// subscriptions, to the shared quote subscriptions), and server events go back to the plugins.
/// </summary>
public partial class PluginMessageDispatcher
{
    private void ExecuteServerRequest(int payloadType, string protoPayload, string innerId, string outerId, string bridgeId)
    {
        var requestType = GetRequestTypeForPayloadType(payloadType);
        if (requestType is null)
        {
            _innerToPublicMessageMap.TryRemove(innerId, out _);
            DispatchErrorMessage(outerId, $"Unsupported request type: {payloadType}");
            SendAnalyticError(bridgeId, "SdkBridgeErrorInvalidPayload");

            return;
        }

        object? request;
        try
        {
            request = _jsonSerializationService.Deserialize(protoPayload, requestType);
        }
        catch (Exception exception)
        {
            _logger.Warn(exception, $"Failed to read request {requestType.Name} from the plugin");
            request = null;
        }

        if (request is null)
        {
            _innerToPublicMessageMap.TryRemove(innerId, out _);
            DispatchErrorMessage(outerId, $"Invalid payload for request type: {payloadType}");
            SendAnalyticError(bridgeId, "SdkBridgeErrorPayloadParser");

            return;
        }

        switch (request)
        {
            // Quotes are shared with the app: the plugin's subscription only moves the counters, and
            // the server is asked only when the first subscriber of a symbol comes or the last goes.
            case ProtoSubscribeSpotQuotesReq subscribe:
                SubscribeBridgeToQuotes(bridgeId, subscribe.SymbolId ?? []);
                AnswerLocally(innerId, (uint)ProtoCSPayloadType.PROTO_SUBSCRIBE_SPOT_QUOTES_RES);
                break;
            case ProtoUnsubscribeSpotQuotesReq unsubscribe:
                UnsubscribeBridgeFromQuotes(bridgeId, unsubscribe.SymbolId ?? []);
                AnswerLocally(innerId, (uint)ProtoCSPayloadType.PROTO_UNSUBSCRIBE_SPOT_QUOTES_RES);
                break;
            default:
                if (IsTradingAction(payloadType))
                {
                    ProcessTradingActionAsync(request, innerId, bridgeId, outerId);
                }
                else
                {
                    SendServerRequest(request, innerId, bridgeId);
                }

                break;
        }
    }

    /// <summary>
    /// Answers a request that is served without the server, with an empty response of the given
    /// type under the plugin's ids.
    /// </summary>
    private void AnswerLocally(string innerId, uint responsePayloadType)
    {
        if (!_innerToPublicMessageMap.TryRemove(innerId, out var outerId))
        {
            return;
        }

        var payload = _messageFactory.CreateProtoPayload(responsePayloadType, new object(), innerId);
        DispatchMessage(outerId, _messageFactory.CreateResponse(outerId, payload));
    }

    private void OnProtoExecutionEventReceived(ProtoExecutionEvent executionEvent, string clientMessageId)
    {
        BroadcastServerEvent(executionEvent, clientMessageId, _bridges.Keys);
    }

    private void OnProtoOrderErrorEventReceived(ProtoOrderErrorEvent orderErrorEvent, string clientMessageId)
    {
        BroadcastServerEvent(orderErrorEvent, clientMessageId, _bridges.Keys);
    }

    /// <summary>
    /// A quote goes only to the plugins that subscribed to its symbol.
    /// </summary>
    private void OnProtoSpotEventReceived(ProtoSpotEvent spotEvent, string clientMessageId)
    {
        ThreadAssert.IsMain();

        var subscribedBridges = _bridgeSymbolCounters
            .Where(pair => pair.Value.ContainsKey(spotEvent.SymbolId))
            .Select(pair => pair.Key)
            .ToList();

        BroadcastServerEvent(spotEvent, clientMessageId, subscribedBridges);
    }

    private void BroadcastServerEvent(IHasPayloadType serverEvent, string clientMessageId, IEnumerable<string> bridgeIds)
    {
        foreach (var bridgeId in bridgeIds)
        {
            // Every event gets its own outer id, so each plugin can tell events apart.
            var outerId = _guidService.CreateNewGuidString();
            var payload = _messageFactory.CreateProtoPayload(serverEvent.PayloadType, serverEvent, clientMessageId ?? outerId);

            InternalDispatchMessage(bridgeId, _messageFactory.CreateServerEvent(outerId, payload));
        }
    }
}
