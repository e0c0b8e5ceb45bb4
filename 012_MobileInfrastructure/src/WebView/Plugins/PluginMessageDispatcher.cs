/*
 * Routes JSON messages between plugin web-view bridges and the trading server. HandleMessage
 * parses the outer envelope and records which bridge sent each outer id. It then branches on
 * payload type: a register handshake gets a confirm reply, a server-data request is unwrapped,
 * checked against the whitelist and tracked by its inner id, and an internal-URL request goes to
 * the link handler. Replies travel back from inner id to outer id to bridge, and are serialized
 * and sent on the UI thread. Per-bridge and global reference counts let bridges share spot-quote
 * subscriptions, which are kept in plain dictionaries inside methods that assert the main thread.
 */
using System.Collections.Concurrent;
using Core.Container;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Plugin.Request;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;
using Core.Tools.Cancellation;
using Core.Tools.Guid;
using Core.Tools.Threading.Dispatcher;
using Mobile.LocalizedStrings;
using Mobile.Domain.Connection;
using Mobile.Domain.JsonSerialization;
using Mobile.Domain.Promises.Requests;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Infrastructure.WebView.Plugins.JsonObjects;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Infrastructure.WebView.Plugins;

[Export(typeof(IPluginMessageDispatcher))]
public partial class PluginMessageDispatcher : IPluginMessageDispatcher, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("PluginMessageDispatcher");

    private readonly IDialogService _dialogService;
    private readonly IGuidService _guidService;
    private readonly IJsonSerializationService _jsonSerializationService;
    private readonly IPluginMessageFactory _messageFactory;
    private readonly IPluginInternalLinkHandler _pluginInternalLinkHandler;
    private readonly IPluginMessageParser _pluginMessageParser;
    /// <summary>
    /// Resolved on first use in the trading-permission path, not at construction.
    /// </summary>
    private readonly Lazy<IPluginTradingConfirmationService> _pluginTradingConfirmationServiceLazy;
    private readonly IPluginRequestWhitelist _requestWhitelist;
    private readonly IServerCommunicator _serverCommunicator;

    private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    /// <summary>
    /// Bridge id to live bridge. Registering an existing id replaces the bridge.
    /// </summary>
    private readonly ConcurrentDictionary<string, IEventBasedPluginJavaScriptBridge> _bridges = new();
    /// <summary>
    /// Per-bridge count of quote requests for each symbol id. It decides which global references a
    /// bridge may release.
    /// </summary>
    private readonly Dictionary<string, Dictionary<long, int>> _bridgeSymbolCounters = new();
    /// <summary>
    /// Total references to each symbol across all bridges. The real subscription exists while this
    /// is above zero.
    /// </summary>
    private readonly Dictionary<long, int> _globalSymbolCounters = new();
    /// <summary>
    /// Inner id of a server request mapped to the outer id of the plugin envelope that carried it.
    /// The entry is removed when the response arrives.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> _innerToPublicMessageMap = new();

    /// <summary>
    /// Outer id mapped to bridge id. Every reply and error is routed through this map.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> _publicMessageToBridgeMap = new();
    /// <summary>
    /// At most one subscription per symbol, created on its first global reference.
    /// </summary>
    private readonly Dictionary<long, ISubscription?> _symbolSubscriptions = new();
    /// <summary>
    /// Set inside the scheduled callback in the constructor, so each may still be null when Dispose
    /// runs.
    /// </summary>
    private IDisposable? _executionEventSubscription;
    private IDisposable? _orderErrorEventSubscription;
    private IDisposable? _spotEventSubscription;

    public PluginMessageDispatcher(
        IPluginRequestWhitelist requestWhitelist,
        IPluginEventWhitelist eventWhitelist,
        IPluginMessageParser pluginMessageParser,
        IServerCommunicator serverCommunicator,
        IUIThreadDispatcher uiThreadDispatcher,
        IMainThreadDispatcher mainThreadDispatcher,
        IJsonSerializationService jsonSerializationService,
        IGuidService guidService,
        IPluginMessageFactory messageFactory,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        IPluginInternalLinkHandler pluginInternalLinkHandler,
        IDialogService dialogService,
        Lazy<IPluginTradingConfirmationService> pluginTradingConfirmationServiceLazy)
    {
        _requestWhitelist = requestWhitelist;
        _pluginMessageParser = pluginMessageParser;
        _serverCommunicator = serverCommunicator;
        _uiThreadDispatcher = uiThreadDispatcher;
        _jsonSerializationService = jsonSerializationService;
        _guidService = guidService;
        _messageFactory = messageFactory;
        _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
        _pluginInternalLinkHandler = pluginInternalLinkHandler;
        _dialogService = dialogService;
        _pluginTradingConfirmationServiceLazy = pluginTradingConfirmationServiceLazy;

        // Registration may be deferred until after the constructor returns. Dispose tolerates that
        // through null-conditional calls.
        mainThreadDispatcher.TryExecuteSyncOrSchedule(() =>
        {
            _executionEventSubscription = _serverCommunicator.RegisterCallback<ProtoExecutionEvent>(OnProtoExecutionEventReceived);
            _orderErrorEventSubscription = _serverCommunicator.RegisterCallback<ProtoOrderErrorEvent>(OnProtoOrderErrorEventReceived);
            _spotEventSubscription = _serverCommunicator.RegisterCallback<ProtoSpotEvent>(OnProtoSpotEventReceived);
        }, nameof(PluginMessageDispatcher), DispatcherPriority.Low);
    }

    public void RegisterBridge(string bridgeId, IEventBasedPluginJavaScriptBridge bridge)
    {
        _bridges[bridgeId] = bridge;
    }

    public void UnregisterBridge(string bridgeId)
    {
        // The bridge is removed first and its quote references and id mappings after it. A late
        // server response for this bridge then finds no inner-id entry and is dropped.
        _bridges.TryRemove(bridgeId, out _);
        UnsubscribeFromQuotesIfNeeded(bridgeId);
        ClearMapsIfNeeded(bridgeId);
    }

    public void HandleMessage(string message, string bridgeId)
    {
        // HandleMessage must be called on the main thread.
        ThreadAssert.IsMain();

        // Both the public payload type and the outer id must parse. Otherwise the message is
        // dropped with only an analytic error, because no outer id has been mapped to route a
        // reply.
        if (!_pluginMessageParser.TryParsePublicPayloadType(message, out var payloadType) ||
            !_pluginMessageParser.TryParseClientMessageId(message, out var outerId))
        {
            _logger.DevError("Failed to parse message type from: " + message);

            SendAnalyticError(bridgeId, "SdkBridgeErrorPayloadParser");

            return;
        }

        // Mapped before processing so every handler's reply or error can find the bridge. A reused
        // outer id is re-pointed to the latest sender.
        _publicMessageToBridgeMap[outerId] = bridgeId;

        ProcessMessage(message, payloadType, outerId, bridgeId);
    }

    public void InitSync(string bridgeId)
    {
        _logger.Info("Initializing sync for bridge " + bridgeId);
        // A fresh GUID serves as the outer id of the handshake, and it is mapped so later messages
        // carrying it route to this bridge.
        var message = _guidService.CreateNewGuidString();
        _publicMessageToBridgeMap[message] = bridgeId;

        var json = _messageFactory.CreateRegisterEvent(message);

        // Sent straight to the known bridge rather than through DispatchMessage.
        InternalDispatchMessage(bridgeId, json);
    }

    private void UnsubscribeFromQuotesIfNeeded(string bridgeId)
    {
        ThreadAssert.IsMain();

        // Example: counts {5: 2, 7: 1} expand to [5, 5, 7]. The three decrements then take both
        // symbols to zero for this bridge.
        if (_bridgeSymbolCounters.TryGetValue(bridgeId, out var symbolCounter) && symbolCounter.Count > 0)
        {
            // Each key is copied once per count first because unsubscribing removes entries from
            // this same dictionary.
            UnsubscribeBridgeFromQuotes(bridgeId, symbolCounter.SelectMany(pair => Enumerable.Repeat(pair.Key, pair.Value)).ToList());
        }
    }

    private void ClearMapsIfNeeded(string bridgeId)
    {
        // Keys are collected before removal. This includes any handshake GUID mapped by InitSync.
        var publicMessagesToRemove = _publicMessageToBridgeMap.Where(pair => pair.Value == bridgeId).Select(pair => pair.Key).ToList();
        foreach (var publicMessageInnerIds in publicMessagesToRemove)
        {
            _publicMessageToBridgeMap.TryRemove(publicMessageInnerIds, out _);
        }

        // Inner ids are found through the outer ids just removed. Contains scans the list once for
        // each inner entry.
        var innerMessagesToRemove = _innerToPublicMessageMap.Where(pair => publicMessagesToRemove.Contains(pair.Value)).Select(pair => pair.Key).ToList();
        foreach (var innerMessageId in innerMessagesToRemove)
        {
            _innerToPublicMessageMap.TryRemove(innerMessageId, out _);
        }

        _logger.Info($"Cleaned up {publicMessagesToRemove.Count} public map and {innerMessagesToRemove.Count} inner map for bridge {bridgeId}");
    }

    private void ProcessMessage(string message, PublicMessagePayloadType payloadType, string outerId, string bridgeId)
    {
        switch (payloadType)
        {
            case PublicMessagePayloadType.RegisterEvent:
                HandleRegisterEvent(outerId);
                break;
            case PublicMessagePayloadType.ConfirmEvent:
                HandleConfirmEvent(message);
                break;
            case PublicMessagePayloadType.SendServerDataReq:
                HandleServerDataRequest(message, outerId, bridgeId);
                break;
            case PublicMessagePayloadType.OpenInternalUrlReq:
                HandleOpenInternalUrlRequest(message, outerId, bridgeId);
                break;
            // The outer id is already mapped, so the error reply reaches the sending bridge.
            default:
                var error = $"Unsupported {nameof(PublicMessagePayloadType)}: {payloadType}";
                DispatchErrorMessage(outerId, error);

                SendAnalyticError(bridgeId, "SdkBridgeErrorInvalidPayload");

                break;
        }
    }

    private void HandleRegisterEvent(string outerId)
    {
        _logger.Info("Handling plugin RegisterEvent");

        // The confirm reply echoes the plugin's outer id.
        var protoMessage = _messageFactory.CreateConfirmEvent(outerId);
        DispatchMessage(outerId, protoMessage);
    }

    private void HandleConfirmEvent(string message)
    {
        _logger.Info("Handling plugin ConfirmEvent");
    }

    private void HandleServerDataRequest(string message, string outerId, string bridgeId)
    {
        _logger.Info("Handling plugin SendServerDataReq");

        // If no payload can be extracted, nothing is replied and no analytic error is sent.
        if (_pluginMessageParser.TryGetPayloadJsonValue(message, out var innerMessage))
        {
            ParseAndExecuteProtoRequest(innerMessage, outerId, bridgeId);
        }
    }

    private void ParseAndExecuteProtoRequest(string payloadJson, string outerId, string bridgeId)
    {
        // The inner payload has its own type and client message id, which are independent of the
        // outer envelope.
        if (!_pluginMessageParser.TryParsePayloadType(payloadJson, out var payloadType) ||
            !_pluginMessageParser.TryParseClientMessageId(payloadJson, out var innerId))
        {
            _logger.Error("Failed to parse inner payload type from: " + payloadJson);

            SendAnalyticError(bridgeId, "SdkBridgeErrorPayloadParser");

            return;
        }

        _logger.Info($"Received proto request: {payloadType} with innerId: {innerId} and outerId: {outerId}");

        // The whitelist is checked before the proto payload is extracted. A rejected request gets
        // an analytic error but no reply to the plugin.
        if (!_requestWhitelist.IsAllowed(payloadType))
        {
            _logger.Warn($"Attempted to send non-whitelisted request type {payloadType} to server");

            SendAnalyticError(bridgeId, "SdkBridgeErrorSendingOfNon");

            return;
        }

        if (!_pluginMessageParser.TryGetPayloadJsonValue(payloadJson, out var protoPayload))
        {
            _logger.Error("Failed to get inner payload from: " + payloadJson);

            SendAnalyticError(bridgeId, "SdkBridgeErrorPayloadParser");

            return;
        }

        // TryAdd refuses an inner id still in flight. A duplicate request is therefore not
        // executed, and the pending response stays routed to the first outer id.
        if (_innerToPublicMessageMap.TryAdd(innerId, outerId))
        {
            ExecuteServerRequest(payloadType, protoPayload, innerId, outerId, bridgeId);
        }
        else
        {
            _logger.DevError("Failed to add innerMessageId: " + innerId + " to map");
        }
    }

    private async void HandleOpenInternalUrlRequest(string message, string outerId, string bridgeId)
    {
        _logger.Info("Handling plugin OpenInternalUrlReq");

        if (!_pluginMessageParser.TryParseUrl(message, out var url))
        {
            _logger.Error("Failed to parse url");

            SendAnalyticError(bridgeId, "SdkBridgeErrorInvalidInternalUrl");

            return;
        }

        // The handler's boolean chooses between a success envelope and an error reply. No
        // cancellation is possible.
        var isHandled = await _pluginInternalLinkHandler.Handle(url, PublicCancellationToken.None);
        if (isHandled)
        {
            var protoMessage = _messageFactory.CreateOpenInternalUrlResponse(outerId);
            DispatchMessage(outerId, protoMessage);
        }
        else
        {
            DispatchErrorMessage(outerId, "This URL is not supported.");

            SendAnalyticError(bridgeId, "SdkBridgeErrorInvalidInternalUrl");
        }
    }

    /// <summary>
    /// Maps a numeric proto payload type to its request message type. Any type not listed yields
    /// null.
    /// </summary>
    private static Type? GetRequestTypeForPayloadType(int protoPayloadType)
    {
        return protoPayloadType switch
        {
            (int)ProtoPayloadType.PayloadTypeReadyAccountReq => typeof(ProtoReadyAccountReq),
            (int)ProtoPayloadType.PayloadTypeReadyGroupReq => typeof(ProtoReadyGroupReq),
            (int)ProtoPayloadType.PayloadTypeLightDealListReq => typeof(ProtoLightDealListReq),
            (int)ProtoPayloadType.PayloadTypeReadyTradeListReq => typeof(ProtoReadyTradesListReq),
            (int)ProtoPayloadType.PayloadTypeLightSymbolListReq => typeof(ProtoLightSymbolListReq),
            (int)ProtoPayloadType.PayloadTypeSymbolByIdReq => typeof(ProtoSymbolByIdReq),
            (int)ProtoPayloadType.PayloadTypeGetDynamicLeverageByIdReq => typeof(ProtoGetDynamicLeverageByIDReq),
            (int)ProtoPayloadType.PayloadTypeSubscribeSpotQuotesReq => typeof(ProtoSubscribeSpotQuotesReq),
            (int)ProtoPayloadType.PayloadTypeUnsubscribeSpotQuotesReq => typeof(ProtoUnsubscribeSpotQuotesReq),
            (int)ProtoPayloadType.PayloadTypeNewOrderReq => typeof(ProtoNewOrderReq),
            (int)ProtoPayloadType.PayloadTypeCancelOrderReq => typeof(ProtoCancelOrderReq),
            (int)ProtoPayloadType.PayloadTypeAmendOrderReq => typeof(ProtoAmendOrderReq),
            (int)ProtoPayloadType.PayloadTypeClosePositionReq => typeof(ProtoClosePositionReq),
            (int)ProtoPayloadType.PayloadTypeAmendPositionStopLossLanmeTorReq => typeof(ProtoAmendPositionStopLossLanmeTorReq),
            _ => null
        };
    }

    /// <summary>
    /// True for exactly the five order and position request types.
    /// </summary>
    private bool IsTradingAction(int protoPayloadType)
    {
        return protoPayloadType switch
        {
            (int)ProtoPayloadType.PayloadTypeNewOrderReq => true,
            (int)ProtoPayloadType.PayloadTypeCancelOrderReq => true,
            (int)ProtoPayloadType.PayloadTypeAmendOrderReq => true,
            (int)ProtoPayloadType.PayloadTypeClosePositionReq => true,
            (int)ProtoPayloadType.PayloadTypeAmendPositionStopLossLanmeTorReq => true,
            _ => false
        };
    }

    /// <summary>
    /// A stored decision for the plugin is used first. Only when none exists is a modal dialog
    /// shown, its answer stored, and the request then sent or refused with an error reply.
    /// </summary>
    private async void ProcessTradingActionAsync(object request, string innerId, string bridgeId, string outerId)
    {
        var pluginId = GetPluginIdFromBridgeId(bridgeId);

        // An unregistered bridge yields no plugin id, so the request is refused before any dialog.
        if (!pluginId.HasValue)
        {
            var errorText = "Unable to determine plugin ID";

            _logger.Error(errorText);
            DispatchErrorMessage(outerId, errorText);

            return;
        }

        // Once a decision is stored, the dialog is not shown again. A stored denial refuses every
        // later trading request from that plugin.
        if (_pluginTradingConfirmationServiceLazy.Value.TryGetTradingConfirmationForPlugin(pluginId.Value, out var isApproved))
        {
            if (isApproved) SendServerRequest(request, innerId, bridgeId);
            else
            {
                var deniedText = "Trading permission was previously denied by user";

                _logger.Info(deniedText);
                DispatchErrorMessage(outerId, deniedText);
            }

            return;
        }

        // This may be null if the bridge has gone, and string.Format renders null as empty text.
        var pluginName = GetPluginNameFromBridgeId(bridgeId);

        var permissionRequestTitle = MobileStrings.PermissionRequestTitle;
        var permissionText = string.Format(MobileStrings.PluginRequiresPermissionForTradingText, pluginName);
        var allowText = MobileStrings.SpecificAccessRightsWindow_Allow;
        var denyText = MobileStrings.SpecificAccessRightsWindow_Deny;
        var result = await _dialogService.ShowModalConfirmationAsync(permissionRequestTitle, permissionText, allowText, denyText);

        // The answer is stored before acting on it, so the next trading request from this plugin
        // skips the dialog.
        _pluginTradingConfirmationServiceLazy.Value.SetUserConfirmedTradingForPlugin(pluginId.Value, result.Value);
        if (result.Value)
        {
            SendServerRequest(request, innerId, bridgeId);
        }
        else
        {
            var deniedText = "Trading permission was denied by user";

            _logger.Info(deniedText);
            DispatchErrorMessage(outerId, deniedText);
        }
    }

    /// <summary>
    /// Null when the bridge id is not registered.
    /// </summary>
    private string? GetPluginNameFromBridgeId(string bridgeId)
    {
        return _bridges.GetValueOrDefault(bridgeId)?.PluginTitle;
    }

    /// <summary>
    /// Null when the bridge id is not registered.
    /// </summary>
    private long? GetPluginIdFromBridgeId(string bridgeId)
    {
        return _bridges.GetValueOrDefault(bridgeId)?.PluginId;
    }

    /// <summary>
    /// Example: bridge A adds symbol 5, and the global count goes 0 to 1, which creates the
    /// subscription. Bridge B then adds 5, the global count becomes 2, and nothing new is
    /// subscribed. Repeated ids in symbolIds each add a reference.
    /// </summary>
    private void SubscribeBridgeToQuotes(string bridgeId, IEnumerable<long> symbolIds)
    {
        ThreadAssert.IsMain();

        if (!_bridgeSymbolCounters.TryGetValue(bridgeId, out var bridgeCounter))
        {
            bridgeCounter = new Dictionary<long, int>();
            _bridgeSymbolCounters[bridgeId] = bridgeCounter;
        }

        foreach (var symbol in symbolIds)
        {
            // Seeding zero lets the increment below work for a new key.
            bridgeCounter.TryAdd(symbol, 0);
            bridgeCounter[symbol]++;

            _globalSymbolCounters.TryAdd(symbol, 0);
            _globalSymbolCounters[symbol]++;

            if (_globalSymbolCounters[symbol] == 1)
            {
                var subscription = _spotQuoteSubscriptionManager.SubscribeToSymbols([symbol]);
                _symbolSubscriptions[symbol] = subscription;
            }
        }
    }

    /// <summary>
    /// Symbols this bridge never counted are skipped, so one bridge cannot release another bridge's
    /// references.
    /// </summary>
    private void UnsubscribeBridgeFromQuotes(string bridgeId, IEnumerable<long> symbolIds)
    {
        ThreadAssert.IsMain();

        if (!_bridgeSymbolCounters.TryGetValue(bridgeId, out var bridgeCounter) || bridgeCounter == null)
            return;

        foreach (var symbol in symbolIds)
        {
            if (bridgeCounter.ContainsKey(symbol))
            {
                bridgeCounter[symbol]--;

                // Keys are removed at zero, so a later decrement for the same symbol is skipped
                // rather than going negative.
                if (bridgeCounter[symbol] <= 0)
                    bridgeCounter.Remove(symbol);

                if (_globalSymbolCounters.ContainsKey(symbol))
                {
                    _globalSymbolCounters[symbol]--;

                    // Only the last global reference releases the shared subscription.
                    if (_globalSymbolCounters[symbol] <= 0)
                    {
                        _globalSymbolCounters.Remove(symbol);

                        if (_symbolSubscriptions.TryGetValue(symbol, out var subscription) && subscription != null)
                        {
                            subscription.Unsubscribe();
                            _symbolSubscriptions.Remove(symbol);
                        }
                    }
                }
            }
        }
    }

    private void SendServerRequest(object request, string innerId, string bridgeId)
    {
        // Completion may arrive after the bridge is unregistered. In that case the inner id is
        // gone and the response is dropped.
        _serverCommunicator.SendExternalRequest(request, innerId).OnComplete(result =>
        {
            // TryRemove both looks up the outer id and ensures one reply per inner id.
            if (!_innerToPublicMessageMap.TryRemove(innerId, out var outerId)) return;

            // Responses without a payload type are dropped without any reply.
            if (result.Response is not IHasPayloadType hasPayloadType) return;

            // The response is wrapped twice: first with its proto type and the inner id, then in
            // an envelope carrying the outer id.
            var payload = _messageFactory.CreateProtoPayload(hasPayloadType.PayloadType, result.Response, innerId);
            var jsonMessage = _messageFactory.CreateResponse(outerId, payload);

            DispatchMessage(outerId, jsonMessage);

            // A failed result still receives its reply above; the analytic error is added on top.
            if (!result.Succeed)
                SendAnalyticError(bridgeId, "SdkBridgeErrorRequest");
        });
    }

    private void DispatchErrorMessage(string outerId, string error)
    {
        // Every error reply is also logged at error level.
        _logger.Error(error);

        var jsonMessage = _messageFactory.CreateError(outerId, error);
        DispatchMessage(outerId, jsonMessage);
    }

    private void DispatchMessage(string outerId, PublicMessageJson message)
    {
        // An outer id that is no longer mapped, for example after the bridge was unregistered, is
        // dropped silently.
        if (!_publicMessageToBridgeMap.TryGetValue(outerId, out var bridgeId)) return;
        InternalDispatchMessage(bridgeId, message);
    }

    private void InternalDispatchMessage(string bridgeId, PublicMessageJson response)
    {
        if (_bridges.TryGetValue(bridgeId, out var bridge))
        {
            // Serialization happens on the calling thread. Only the send is marshalled to the UI
            // thread.
            var json = _jsonSerializationService.Serialize(response);
            _uiThreadDispatcher.TryExecuteSyncOrSchedule(() => bridge.SendMessage(json), nameof(PluginMessageDispatcher), DispatcherPriority.Low);
        }
        else
        {
            _logger.Warn("No bridge found for id " + bridgeId);
        }
    }

    private void SendAnalyticError(string bridgeId, string reason)
    {
        // Analytic errors go straight to the bridge, with no serialization or thread switch.
        if (_bridges.TryGetValue(bridgeId, out var bridge))
        {
            bridge.SendAnalyticError(reason);
        }
        else
        {
            _logger.Warn("No bridge found for id " + bridgeId);
        }
    }


    public void Dispose()
    {
        // Server callbacks are released first, then every quote subscription. The per-bridge and
        // global counters are left holding their values.
        _executionEventSubscription?.Dispose();
        _orderErrorEventSubscription?.Dispose();
        _spotEventSubscription?.Dispose();

        foreach (var subscription in _symbolSubscriptions.Values)
            subscription?.Unsubscribe();

        _symbolSubscriptions.Clear();
    }
}
