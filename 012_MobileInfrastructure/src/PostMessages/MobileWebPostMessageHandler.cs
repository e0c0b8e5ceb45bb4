/*
 * Two-way bridge between the mobile web view and native chart settings and navigation. For inbound
 * messages, ParseAndExecuteAction parses the type and dispatches it to a handler or service. For
 * outbound messages, replies and pushed settings all go through PostMessage, which raises
 * PostMessageRequested by way of the UI-thread dispatcher. The constructor registers
 * PostChartSettings with the chart settings mediator, so native changes are pushed to the web
 * view. Dispose removes that registration again.
 */
using System;
using System.Text.Json;
using System.Threading;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Chart.Settings.Json;
using Mobile.Infrastructure.WebView;
using Mobile.ViewModels.Apps.CommonPages.EmbeddedWebView;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.PostMessages;

[Export(typeof(IMobileWebPostMessageHandler))]
public class MobileWebPostMessageHandler:IMobileWebPostMessageHandler
{
    private readonly IChartSettingsMediator _chartSettingsMediator;
    private readonly IChartSettingsPostMessageCreator _chartSettingsPostMessageCreator;
    private readonly INavigationService _navigationService;
    private readonly IPostMessageParser _postMessageParser;
    /// <summary>
    /// The lazy wrapper delays resolving the set-settings handler until the first SetChartColor
    /// message arrives.
    /// </summary>
    private readonly Lazy<ISetChartSettingsPostMessageHandler> _setChartSettingsPostMessageHandlerLazy;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    private readonly IWebViewBackRequestedHandler _webViewBackRequestedHandler;
    private readonly IWebViewOpenNewTeldalioTradingAccountRequestedHandler _webViewOpenNewTeldalioTradingAccountRequestedHandler;
    private readonly IWebViewOpenNewTradingAccountRequestedHandler _webViewOpenNewTradingAccountRequestedHandler;
    private readonly IWebViewProtoRequestsService _webViewProtoRequestsService;

    private readonly ILogger _logger = LoggerFactory.GetClassLogger("MobileWebPostMessageHandler");

    public MobileWebPostMessageHandler(IPostMessageParser postMessageParser,
        IChartSettingsMediator chartSettingsMediator,
        IChartSettingsPostMessageCreator chartSettingsPostMessageCreator,
        IWebViewBackRequestedHandler webViewBackRequestedHandler,
        IWebViewOpenNewTeldalioTradingAccountRequestedHandler webViewOpenNewTeldalioTradingAccountRequestedHandler,
        IWebViewOpenNewTradingAccountRequestedHandler webViewOpenNewTradingAccountRequestedHandler,
        IUIThreadDispatcher uiThreadDispatcher,
        INavigationService navigationService,
        IWebViewProtoRequestsService webViewProtoRequestsService,
        Lazy<ISetChartSettingsPostMessageHandler> setChartSettingsPostMessageHandlerLazy)
    {
        _postMessageParser = postMessageParser;
        _chartSettingsMediator = chartSettingsMediator;
        _chartSettingsPostMessageCreator = chartSettingsPostMessageCreator;
        _webViewBackRequestedHandler = webViewBackRequestedHandler;
        _webViewOpenNewTeldalioTradingAccountRequestedHandler = webViewOpenNewTeldalioTradingAccountRequestedHandler;
        _webViewOpenNewTradingAccountRequestedHandler = webViewOpenNewTradingAccountRequestedHandler;
        _uiThreadDispatcher = uiThreadDispatcher;
        _navigationService = navigationService;
        _webViewProtoRequestsService = webViewProtoRequestsService;
        _setChartSettingsPostMessageHandlerLazy = setChartSettingsPostMessageHandlerLazy;

        // From this point the mediator can call PostChartSettings. If nothing has subscribed to
        // PostMessageRequested yet, the null-conditional invoke drops those messages.
        _chartSettingsMediator.RegisterPostChartSettingsHandler(PostChartSettings);
    }

    public void ParseAndExecuteAction(string message)
    {
        if (!_postMessageParser.TryParseMessageType(message, out var messageType))
        {
            _logger.Warn("Failed to parse message type from: " + message);
            return;
        }

        switch (messageType)
        {
            case PostMessageType.SetChartColor:
                HandleSetChartColor(message);
                break;
            case PostMessageType.SetChartSettings:
                HandleSetChartSettings(message);
                break;
            case PostMessageType.OpenChartSettingsColor:
                HandleOpenChartSettingsColor();
                break;
            case PostMessageType.GetChartSettings:
                HandleGetChartSettings(message);
                break;
            case PostMessageType.BackRequested:
            // A log-out request is handled exactly like a back request.
            case PostMessageType.LogOutRequested:
                _webViewBackRequestedHandler.Handle();
                break;
            case PostMessageType.OpenBrokerSelection:
                // The broker selection page is pushed with no navigation parameter.
                _navigationService.Push(typeof(IBrokerSelectionWebViewPageViewModel), null);
                break;
            case PostMessageType.OpenNewTradingAccount:
                // The broker name is optional. If parsing fails, an empty string is passed on
                // instead of dropping the request.
                var brokerSimplifiedName = _postMessageParser.TryParseBrokerImmutableSimplifiedName(message, out var name) ? name : string.Empty;
                _webViewOpenNewTradingAccountRequestedHandler.Handle(brokerSimplifiedName);
                break;
            case PostMessageType.OpenNewTeldalioTradingAccount:
                _webViewOpenNewTeldalioTradingAccountRequestedHandler.Handle();
                break;
            case PostMessageType.ProtoRequest:
                HandleProtoRequest(message);
                break;
            default:
                _logger.DevError($"Unsupported message type: {messageType}");
                break;
        }
    }

    /// <summary>
    /// Carries outbound JSON strings. It is raised only from PostMessage, inside the dispatcher
    /// callback.
    /// </summary>
    public event Action<string>? PostMessageRequested;

    private void HandleSetChartColor(string message)
    {
        var chartColor = _postMessageParser.ParseChartColor(message);
        // ParseChartColor signals failure with null. That case returns without logging and without
        // a reply.
        if (chartColor is null)
        {
            return;
        }

        _setChartSettingsPostMessageHandlerLazy.Value.HandleSetChartColor(chartColor);

        _logger.Info("Set chart color");
    }

    private void HandleSetChartSettings(string message)
    {
        var chartSettings = _postMessageParser.ParseChartSettings(message);
        // The id is parsed before validation, but the settings check runs first, so an empty
        // payload is reported even when the id is also missing. A settings array of length zero
        // counts as invalid.
        var isMessageIdParsed = _postMessageParser.TryParseClientMsgId(message, out var messageId);
        if ((chartSettings is null) || (chartSettings.Settings.Length == 0))
        {
            _logger.Info("No valid chart settings found in payload " + message);
            _logger.DevError("No valid chart settings found in payload on handling of set chart settings");
            return;
        }

        if (!isMessageIdParsed)
        {
            _logger.DevError("Couldn't parse message id of set chart settings");
            return;
        }

        // The mediator applies the settings before the acknowledgement is sent. The reply carries
        // only the echoed id and an empty payload.
        _chartSettingsMediator.HandleSetChartSettings(chartSettings);

        var response = _chartSettingsPostMessageCreator.CreateSetChartSettingsResponseJsonMessage(messageId);
        PostMessage(response);
    }

    private void HandleOpenChartSettingsColor()
    {
        _chartSettingsMediator.HandleGoToChartColor();

        _logger.Info("Open chart settings color");
    }

    private void HandleGetChartSettings(string message)
    {
        _logger.Info("Get chart settings");

        if (!_postMessageParser.TryParseClientMsgId(message, out var messageId))
        {
            _logger.Warn("No valid message id found in payload");
            return;
        }

        var chartSettings = _chartSettingsMediator.HandleGetChartSettings();
        // If the mediator returns null, no reply is posted, so the web side gets no answer for
        // that id.
        if (chartSettings is not null)
        {
            var jsonMessage = _chartSettingsPostMessageCreator.CreateGetChartSettingsJsonMessage(messageId, chartSettings);
            PostMessage(jsonMessage);
        }
        else
        {
            _logger.Warn("Couldn't process handling of get chart settings");
        }
    }

    /// <summary>
    /// Because this is async void, an exception would not reach the caller. The catch covers
    /// failures in both the awaited service call and the posting, and logs them. The service's
    /// response string is posted unchanged.
    /// </summary>
    private async void HandleProtoRequest(string message)
    {
        try
        {
            _logger.Info("Handling Proto Request");
            string protoResponse = await _webViewProtoRequestsService.HandleProtoRequestAsync(message);
            PostMessage(protoResponse);
        }
        catch (Exception exception)
        {
            _logger.Info(exception, "Failed to handle proto request");
            _logger.DevError("Failed to handle proto request");
        }
    }

    /// <summary>
    /// This is the callback registered with the mediator in the constructor. It is used for
    /// settings changed on the native side.
    /// </summary>
    private void PostChartSettings(ChartSettingsRootDto settings)
    {
        var jsonMessage = _chartSettingsPostMessageCreator.CreateChartSettingsJsonMessage(settings);

        PostMessage(jsonMessage);
    }

    private void PostMessage(string message)
    {
        // The event is raised inside the dispatcher callback, so subscribers read at invoke time
        // receive the message through the UI-thread dispatcher with normal priority and no
        // cancellation.
        _uiThreadDispatcher.TryExecuteSyncOrSchedule(() => PostMessageRequested?.Invoke(message), nameof(MobileWebPostMessageHandler), DispatcherPriority.Normal, CancellationToken.None);
    }

    public void Dispose()
    {
        // This must be called before the instance is dropped. Otherwise the mediator keeps the
        // registered callback to this object.
        _chartSettingsMediator.UnregisterPostChartSettingsHandler();
    }
}
