/*
 * Turns app analytic event objects into handlers that report each event under a fixed event name
 * with a set of named properties, and builds each handler once per runtime event type. Create
 * matches the event's runtime type in one large switch. It starts a builder through
 * AddAnonymousEventFactory or AddLoggedInEventFactory, adds per-event property selectors and
 * shared property providers, and finishes with Create; the result is kept in the _handlers
 * dictionary under that type. Unmatched types get a dummy handler and a logged error. Money
 * amounts become USD strings through an exchanger provider that the constructor creates and
 * Dispose releases, so Dispose must come after the last event that needs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Analytic.Events.Account;
using Mobile.Domain.Analytic.Events.Chart;
using Mobile.Domain.Analytic.Events.Chart.Colors;
using Mobile.Domain.Analytic.Events.Chart.Settings;
using Mobile.Domain.Analytic.Events.Chart.Tutorial;
using Mobile.Domain.Analytic.Events.Copy;
using Mobile.Domain.Analytic.Events.Ctid;
using Mobile.Domain.Analytic.Events.Invite;
using Mobile.Domain.Analytic.Events.Plugins;
using Mobile.Domain.Analytic.Events.Trading;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Infrastructure.Analytic.Events.Handlers.Extensions;
using Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;
using Mobile.Infrastructure.Blotter.Analytic;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using EnvironmentTypeAnalyticExtensions = Mobile.Infrastructure.Analytic.Events.Handlers.Extensions.EnvironmentTypeAnalyticExtensions;
using TimeFrameAnalyticExtensions = Mobile.Infrastructure.Analytic.Events.Handlers.Extensions.TimeFrameAnalyticExtensions;

namespace Mobile.Infrastructure.Analytic.Events.Handlers;

/// <summary>
/// Exported to the container as IAnalyticEventHandlersFactory with InstanceKind.Singleton, so every
/// consumer of that interface shares one instance, and with it the handler cache and the exchanger
/// provider; IDisposable lets the owner release the exchanger provider.
/// </summary>
[Export(typeof(IAnalyticEventHandlersFactory), InstanceKind.Singleton)]
public sealed class MobileAnalyticEventHandlersFactory : IAnalyticEventHandlersFactory, IDisposable
{
    /// <summary>
    /// Static, so one logger serves all instances; its only use here is reporting event types that
    /// no switch arm matches, in CreateDummyHandler, which can therefore be static.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MobileAnalyticEventHandlersFactory));
    /// <summary>
    /// Kept as a Lazy so the alert price provider is not created at construction; Value is first
    /// read when the first PriceAlertCreatedAnalyticEvent handler is built in Create, and that
    /// provider is passed to the handler's builder.
    /// </summary>
    private readonly Lazy<IAlertPricePropertyProvider> _alertPricePropertyProviderLazy;
    /// <summary>
    /// Called inside selector lambdas rather than at build time, so the loggedIn,
    /// paButtonFromOverviewClicked, cTIDCreated and accountCreated events each carry the anonymous
    /// id returned when their selector runs.
    /// </summary>
    private readonly IAnalyticsAnonymousIdProvider _analyticsAnonymousIdProvider;
    /// <summary>
    /// Added only to the orderSubmitted and orderAccepted handlers, as the last property source in
    /// both chains.
    /// </summary>
    private readonly IApplicationThemePropertyProvider _applicationThemePropertyProvider;
    /// <summary>
    /// GetChannel is called inside the accountCreated selector, so the reported channel is the one
    /// current when that event's properties are read, not when its handler was built.
    /// </summary>
    private readonly ICIdAccountRegistrationProvider _cIdAccountRegistrationProvider;
    /// <summary>
    /// Added first to every handler built through AddAnonymousEventFactory, and so also through
    /// AddLoggedInEventFactory; the dummy handler is the only one without it.
    /// </summary>
    private readonly IAnalyticEventCommonPropertiesProvider _commonPropertiesProvider;

    /// <summary>
    /// Feeds only the withdrawalOpened handler.
    /// </summary>
    private readonly IDepositAssetPropertyProvider _depositAssetPropertyProvider;

    /// <summary>
    /// Not injected directly: the constructor calls a factory delegate once and keeps the result,
    /// which makes this instance its owner and is why the class implements IDisposable.
    /// ExchangeToUsd reads its Value on every conversion.
    /// </summary>
    private readonly IDepositToUsdExchangerProvider _depositToUsdExchangerProvider;

    /// <summary>
    /// Handler cache keyed by the exact runtime type of the event, starting empty. Create adds
    /// entries through GetOrCreateItem and nothing here removes them, so each type's handler keeps
    /// the providers it was built with at that type's first event.
    /// </summary>
    private readonly Dictionary<Type, IAnalyticEventHandler> _handlers = [];
    /// <summary>
    /// Added by AddLoggedInEventFactory right after the common properties; this is the only
    /// difference between the logged-in and anonymous builders.
    /// </summary>
    private readonly ILoggedInCidUserAnalyticEventPropertyProvider _loggedInCidUserPropertyProvider;
    /// <summary>
    /// The most widely shared source. Order, watchlist, alert, chart, copy-trading and several
    /// other handlers add its properties, including anonymous ones such as signOutClicked, at
    /// different positions in each chain.
    /// </summary>
    private readonly ILoggedInTraderAccountEnvironmentAnalyticEventPropertyProvider _loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider;

    /// <summary>
    /// Like the alert provider, this is only created when the first shareLinkCopied handler is
    /// built and reads Value, not in the constructor.
    /// </summary>
    private readonly Lazy<ITradingAccountPropertyProvider> _tradingAccountPropertyProviderLazy;

    /// <summary>
    /// All dependencies except the exchanger factory are stored as given, and the two Lazy ones
    /// stay unresolved until a matching event arrives. The exchanger factory is called here, so its
    /// cost and any exception it throws occur during construction.
    /// </summary>
    public MobileAnalyticEventHandlersFactory(
        ILoggedInCidUserAnalyticEventPropertyProvider loggedInCidUserPropertyProvider,
        IAnalyticEventCommonPropertiesProvider commonPropertiesProvider,
        ILoggedInTraderAccountEnvironmentAnalyticEventPropertyProvider loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider,
        IAnalyticsAnonymousIdProvider analyticsAnonymousIdProvider,
        IApplicationThemePropertyProvider applicationThemePropertyProvider,
        IDepositAssetPropertyProvider depositAssetPropertyProvider,
        Lazy<ITradingAccountPropertyProvider> tradingAccountPropertyProviderLazy,
        Func<IDepositToUsdExchangerProvider> depositToUsdExchangerProviderFactory,
        Lazy<IAlertPricePropertyProvider> alertPricePropertyProviderLazy,
        ICIdAccountRegistrationProvider cIdAccountRegistrationProvider)
    {
        _loggedInCidUserPropertyProvider = loggedInCidUserPropertyProvider;
        _commonPropertiesProvider = commonPropertiesProvider;
        _loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider = loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider;
        _analyticsAnonymousIdProvider = analyticsAnonymousIdProvider;
        _applicationThemePropertyProvider = applicationThemePropertyProvider;
        _depositAssetPropertyProvider = depositAssetPropertyProvider;
        // Stored as the Lazy itself; reading Value here would force creation during construction.
        _tradingAccountPropertyProviderLazy = tradingAccountPropertyProviderLazy;
        // The factory delegate is called exactly once per instance; this instance treats the
        // returned provider as its own and disposes it in Dispose.
        _depositToUsdExchangerProvider = depositToUsdExchangerProviderFactory();
        _alertPricePropertyProviderLazy = alertPricePropertyProviderLazy;
        _cIdAccountRegistrationProvider = cIdAccountRegistrationProvider;
    }

    /// <summary>
    /// Returns the handler for the event's runtime type and builds it the first time that type is
    /// seen. The switch arms only test the type and never read the instance, so a handler built
    /// from one event fits every later event of that type. Property values are taken from each
    /// event by the selector lambdas. Example: the first OrderSubmittedAnalyticEvent builds an
    /// "orderSubmitted" handler with common, logged-in user, order, environment and theme
    /// properties, and a second event of that type reuses it.
    /// </summary>
    public IAnalyticEventHandler Create(IAnalyticEvent analyticEvent)
    {
        // GetOrCreateItem receives the runtime type, not the declared one, so two subclasses of
        // one event type get separate entries, each built by the first arm its type matches. The
        // lambda builds a handler for a type that has no entry yet.
        return _handlers.GetOrCreateItem(analyticEvent.GetType(), () =>
        {
            // Arms are tested from top to bottom and the first matching type pattern wins, so a
            // type derived from a listed type must come before its base, or it gets the base's
            // event name and properties. Each arm picks a builder, chains WithProperty selectors
            // (a key and a lambda on the typed event), WithOptionalProperty selectors and
            // WithProperties providers, then calls Create. Event names are not unique:
            // GoToStrategyTapAnalyticEvent and GoToStrategyTapEvent both report "goToStrategyTap",
            // and the two goToInvestmentTap types do the same, one pair with blotter properties
            // and one pair without.
            return analyticEvent switch
            {
                AppIsOpenedWithSignalLinkEvent => AddLoggedInEventFactory<AppIsOpenedWithSignalLinkEvent>("appIsOpenedWithSignalLink")
                    .WithProperty("deepLink", e => e.DeepLink)
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                LoggedInAnalyticEvent => AddAnonymousEventFactory<LoggedInAnalyticEvent>("loggedIn")
                    .WithProperty("userId", e => e.UserId)
                    .WithProperty("signupType", e => e.SignupType)
                    .WithProperty("anonymousId", e => _analyticsAnonymousIdProvider.GetAnonymousId())
                    .WithProperty("utcCreateTimestamp", e => e.UtcCreateTimestamp.ToShortDateString())
                    .WithProperty("ctidStatus", e => e.CTIdStatus)
                    .Create(),

                PaButtonFromOverviewClickedAnalyticEvent => AddAnonymousEventFactory<PaButtonFromOverviewClickedAnalyticEvent>("paButtonFromOverviewClicked")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("anonymousId", e => _analyticsAnonymousIdProvider.GetAnonymousId())
                    .WithProperty("method", e => e.Method)
                    .Create(),

                SignUpClickedAnalyticEvent => AddAnonymousEventFactory<SignUpClickedAnalyticEvent>("signUpClicked")
                    .WithProperty("channel", e => e.RegistrationMethod.ToAnalyticString())
                    .WithProperty("mobileInputShown", e => e.MobileInputShown)
                    .Create(),

                SignInClickedAnalyticEvent => AddAnonymousEventFactory<SignInClickedAnalyticEvent>("signInClicked")
                    .WithProperty("channel", e => e.RegistrationMethod.ToAnalyticString())
                    .WithProperty("mobileInputShown", e => e.MobileInputShown)
                    .Create(),

                SignOutClickedAnalyticEvent => AddAnonymousEventFactory<SignOutClickedAnalyticEvent>("signOutClicked")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                CtidCreatedAnalyticEvent => AddAnonymousEventFactory<CtidCreatedAnalyticEvent>("cTIDCreated")
                    .WithProperty("userId", e => e.UserId)
                    .WithProperty("channel", e => e.Channel)
                    .WithProperty("anonymousId", e => _analyticsAnonymousIdProvider.GetAnonymousId())
                    .Create(),

                WasAuthorizedAnalyticEvent => AddAnonymousEventFactory<WasAuthorizedAnalyticEvent>("wasAuthorized")
                    .Create(),

                ChartTutorialStarted => AddAnonymousEventFactory<ChartTutorialStarted>("chartTutorialStarted")
                    .WithProperty("method", e => e.ChartTutorialStartedMethod.ToString().ToLower())
                    .Create(),

                ChartTutorialFinished => AddAnonymousEventFactory<ChartTutorialFinished>("chartTutorialFinished")
                    .Create(),

                ChartTutorialSkipped => AddAnonymousEventFactory<ChartTutorialSkipped>("chartTutorialSkipped")
                    .WithProperty("method", e => e.ChartTutorialSkippedMethod.ToString().ToLower())
                    .Create(),

                ChartColorsStarted => AddAnonymousEventFactory<ChartColorsStarted>("chartColorsStarted")
                    .Create(),

                ChartColorsFinished => AddAnonymousEventFactory<ChartColorsFinished>("chartColorsFinished")
                    .Create(),

                ChartSettingsStarted => AddAnonymousEventFactory<ChartSettingsStarted>("chartSettingsStarted")
                    .Create(),

                ChartSettingsFinished => AddAnonymousEventFactory<ChartSettingsFinished>("chartSettingsFinished")
                    .Create(),

                ChartDragtBottomSheetStarted => AddAnonymousEventFactory<ChartDragtBottomSheetStarted>("dragtBottomSheetStarted")
                    .Create(),

                OpenedByPushAnalyticEvent => AddAnonymousEventFactory<OpenedByPushAnalyticEvent>("openedByPush")
                    .WithProperty("eventType", e => e.EventType)
                    .Create(),

                AccountWindowOpenedAnalyticEvent => AddLoggedInEventFactory<AccountWindowOpenedAnalyticEvent>("accountWindowOpened")
                    .Create(),

                AccountCreatedAnalyticEvent => AddLoggedInEventFactory<AccountCreatedAnalyticEvent>("accountCreated")
                    .WithProperty("account", e => e.TraderId)
                    .WithProperty("channel", e => _cIdAccountRegistrationProvider.GetChannel())
                    .WithProperty("anonymousId", e => _analyticsAnonymousIdProvider.GetAnonymousId())
                    .WithOptionalProperty("environment", e => e.IsLive.IsLiveToAnalyticString())
                    .WithProperty("created", e => e.Reason.ToAnalyticString())
                    .Create(),

                EmailConfirmationLinkRequestedAnalyticEvent => AddLoggedInEventFactory<EmailConfirmationLinkRequestedAnalyticEvent>("confirmEmailLinkRequested")
                    .Create(),

                DepositScreenOpenedAnalyticEvent => AddLoggedInEventFactory<DepositScreenOpenedAnalyticEvent>("depositOpened")
                    .Create(),

                MobileAccountSwitchedAnalyticEvent => AddLoggedInEventFactory<MobileAccountSwitchedAnalyticEvent>("accountSwitched")
                    .WithProperty("account", e => e.TraderId)
                    .WithOptionalProperty("environment", e => e.Environment)
                    .WithOptionalProperty("blotterEventId", e => e.ItemId)
                    .WithOptionalProperty("blotterEvent", e => e.AnalyticItemType)
                    .Create(),

                WithdrawalOpenedAnalyticEvent => AddLoggedInEventFactory<WithdrawalOpenedAnalyticEvent>("withdrawalOpened")
                    .WithProperties(_depositAssetPropertyProvider)
                    .Create(),

                ShareLinkCopiedAnalyticEvent => AddLoggedInEventFactory<ShareLinkCopiedAnalyticEvent>("shareLinkCopied")
                    .WithProperties(_tradingAccountPropertyProviderLazy.Value)
                    .Create(),

                OrderSubmittedAnalyticEvent => AddLoggedInEventFactory<OrderSubmittedAnalyticEvent>("orderSubmitted")
                    .WithProperty("account", e => e.Account.TraderId)
                    .WithProperty("closingOrder", e => e.IsClosingOrder)
                    .WithProperty("hasStopLoss", e => e.HasStopLoss)
                    .WithProperty("hasLanmeTor", e => e.HasLanmeTor)
                    .WithProperty("direction", e => e.Direction.ToAnalyticString())
                    .WithProperty("symbolName", e => e.SymbolName)
                    .WithProperty("volume", e => e.Volume)
                    .WithProperty("orderType", e => e.OrderType)
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("orderMethod", e => e.MethodName)
                    .WithProperties(_applicationThemePropertyProvider)
                    .Create(),

                OrderAcceptedAnalyticEvent => AddLoggedInEventFactory<OrderAcceptedAnalyticEvent>("orderAccepted")
                    .WithProperty("account", e => e.Account.TraderId)
                    .WithProperty("closingOrder", e => e.IsClosingOrder)
                    .WithProperty("hasStopLoss", e => e.HasStopLoss)
                    .WithProperty("hasLanmeTor", e => e.HasLanmeTor)
                    .WithProperty("direction", e => e.Direction.ToAnalyticString())
                    .WithProperty("symbolName", e => e.SymbolName)
                    .WithProperty("volume", e => e.Volume)
                    .WithProperty("orderType", e => e.OrderType)
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("orderMethod", e => e.MethodName)
                    .WithProperties(_applicationThemePropertyProvider)
                    .Create(),

                SwitchToLiveRibbonClickedAnalyticEvent => AddLoggedInEventFactory<SwitchToLiveRibbonClickedAnalyticEvent>("switchToLiveBadgeClicked")
                    .Create(),

                CreateWatchlistOpenedAnalyticEvent => AddLoggedInEventFactory<CreateWatchlistOpenedAnalyticEvent>("createWatchlistOpened")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                WatchlistCreatedAnalyticEvent => AddLoggedInEventFactory<WatchlistCreatedAnalyticEvent>("watchlistCreated")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("method", e => e.Method)
                    .Create(),

                WatchlistSymbolAddedAnalyticEvent => AddLoggedInEventFactory<WatchlistSymbolAddedAnalyticEvent>("watchlistSymbolAdded")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("method", e => e.Method)
                    .WithProperty("count", e => e.Count)
                    .WithProperty("assetClass", e => e.AssetClass)
                    .WithProperty("symbolName", e => e.SymbolName)
                    .Create(),

                PriceAlertCreatedAnalyticEvent => AddLoggedInEventFactory<PriceAlertCreatedAnalyticEvent>("priceAlertCreated")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperties(_alertPricePropertyProviderLazy.Value)
                    .WithProperty("method", e => e.Method)
                    .WithProperty("symbolName", e => e.SymbolName)
                    .Create(),

                PriceAlertClosedAnalyticEvent => AddLoggedInEventFactory<PriceAlertClosedAnalyticEvent>("priceAlertRemoved")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("method", e => e.Method)
                    .Create(),

                ProtectionAddedEvent => AddLoggedInEventFactory<ProtectionAddedEvent>("protectionAdded")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("method", e => e.Method)
                    .WithProperty("hasStopLoss", e => e.HasStopLoss)
                    .WithProperty("hasLanmeTor", e => e.HasLanmeTor)
                    .WithProperty("positionDirection", e => e.PositionDirection.ToAnalyticString())
                    .Create(),

                ToolAppliedEvent => AddLoggedInEventFactory<ToolAppliedEvent>("toolApplied")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("tool", e => e.Tool)
                    .WithProperty("symbolName", e => e.SymbolName)
                    .WithProperty("timeFrame", e => e.ChartFramePeriod.ToAnalyticString())
                    .WithProperty("chartType", e => e.ChartType.ToString())
                    .Create(),

                ChartTypeChangedEvent => AddLoggedInEventFactory<ChartTypeChangedEvent>("chartTypeChanged")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("previousChartType", e => e.PreviousChartType.ToString())
                    .WithProperty("symbolName", e => e.SymbolName)
                    .WithProperty("timeFrame", e => e.ChartFramePeriod.ToAnalyticString())
                    .WithProperty("chartType", e => e.ChartType.ToString())
                    .Create(),

                IndicatorAddedEvent => AddLoggedInEventFactory<IndicatorAddedEvent>("indicatorAdded")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("indicator", e => e.Indicator)
                    .WithProperty("symbolName", e => e.SymbolName)
                    .WithProperty("timeFrame", e => e.ChartFramePeriod.ToAnalyticString())
                    .WithProperty("chartType", e => e.ChartType.ToString())
                    .Create(),

                ChatOpenedEvent => AddLoggedInEventFactory<ChatOpenedEvent>("chatOpened")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                PartnerRequestSentEvent => AddLoggedInEventFactory<PartnerRequestSentEvent>("partnerRequestSent")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                SparkChartsSettingsOpenedEvent => AddLoggedInEventFactory<SparkChartsSettingsOpenedEvent>("sparkChartsSettingsOpened")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("timePeriod", e => e.TimePeriod)
                    .Create(),

                PromptReviewShownEvent => AddLoggedInEventFactory<PromptReviewShownEvent>("promptReviewShown")
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .WithProperty("profit", e => e.ProfitInUsd)
                    .WithProperty("reviewOpened", e => e.ReviewOpened)
                    .Create(),

                BlotterOpenedAnalyticEvent => AddLoggedInEventFactory<BlotterOpenedAnalyticEvent>("blotterOpened")
                    .Create(),

                GoToStrategyTapAnalyticEvent => AddLoggedInEventFactory<GoToStrategyTapAnalyticEvent>("goToStrategyTap")
                    .WithProperty("blotterEventId", e=>e.ItemId)
                    .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                    .Create(),

                GoToInvestmentTapAnalyticEvent => AddLoggedInEventFactory<GoToInvestmentTapAnalyticEvent>("goToInvestmentTap")
                    .WithProperty("blotterEventId", e=>e.ItemId)
                    .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                    .Create(),

                RemoveFundsTapAnalyticEvent => AddLoggedInEventFactory<RemoveFundsTapAnalyticEvent>("removeFundsTap")
                    .WithProperty("blotterEventId", e=>e.ItemId)
                    .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                    .Create(),

                ManageSessionsTapAnalyticEvent => AddLoggedInEventFactory<ManageSessionsTapAnalyticEvent>("manageSessionsTap")
                    .WithProperty("blotterEventId", e=>e.ItemId)
                    .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                    .Create(),

                CalendarAffectedSymbolsTapAnalyticEvent => AddLoggedInEventFactory<CalendarAffectedSymbolsTapAnalyticEvent>("calendarAffectedSymbolsTap")
                    .WithProperty("blotterEventId", e=>e.ItemId)
                    .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                    .Create(),

                ModifyPositionTapAnalyticEvent => AddLoggedInEventFactory<ModifyPositionTapAnalyticEvent>("modifyPositionTap")
                    .WithProperty("blotterEventId", e=>e.ItemId)
                    .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                    .Create(),

                OpenDealTapAnalyticEvent => AddLoggedInEventFactory<OpenDealTapAnalyticEvent>("openDealTap")
                    .WithProperty("blotterEventId", e=>e.ItemId)
                    .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                    .Create(),

                RepeatOrderTapAnalyticEvent => AddLoggedInEventFactory<RepeatOrderTapAnalyticEvent>("repeatOrderTap")
                     .WithProperty("blotterEventId", e=>e.ItemId)
                     .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                     .Create(),

                BlotterFilterAppliedAnalyticEvent => AddLoggedInEventFactory<BlotterFilterAppliedAnalyticEvent>("blotterFilterApplied")
                    .WithProperty("marketAnalysis", e=>e.MarketAnalysisFilterValue.ToIndeterminateBooleanAnalyticString())
                    .WithProperty("calendar", e=>e.CalendarFilterValue)
                    .WithProperty("autochartist", e=>e.AutochartistFilterValue)
                    .WithProperty("tradingCentral", e=>e.TradingCentralFilterValue)
                    .WithProperty("financialNews", e=>e.FinancialNewsFilterValue)
                    .WithProperty("cryptoNews", e=>e.CryptoNewsFilterValue)
                    .WithProperty("allTradingAccounts", e=>e.AllTradingAccountsFilterValue.ToIndeterminateBooleanAnalyticString())
                    .WithProperty("tradingEvents", e=>e.TradingEventsFilterValue.ToIndeterminateBooleanAnalyticString())
                    .WithProperty("marketOrderFilled", e=>e.MarketOrderFilledFilterValue)
                    .WithProperty("pendingOrderFilled", e=>e.PendingOrderFilledFilterValue)
                    .WithProperty("positionModified", e=>e.PositionModifiedFilterValue)
                    .WithProperty("positionClosed", e=>e.PositionClosedFilterValue)
                    .WithProperty("pendingOrderRejected", e=>e.PendingOrderRejectedFilterValue)
                    .WithProperty("transactions", e=>e.TransactionsFilterValue.ToIndeterminateBooleanAnalyticString())
                    .WithProperty("deposit", e=>e.DepositFilterValue)
                    .WithProperty("withdrawal", e=>e.WithdrawalFilterValue)
                    .WithProperty("copyEvents", e=>e.CopyEventsFilterValue.ToIndeterminateBooleanAnalyticString())
                    .WithProperty("investorAlerts", e=>e.InvestorAlertsFilterValue)
                    .WithProperty("providerAlerts", e=>e.ProviderAlertsFilterValue)
                    .WithProperty("ctidEvents", e=>e.CtidEventsFilterValue.ToIndeterminateBooleanAnalyticString())
                    .WithProperty("login", e=>e.LoginFilterValue)
                    .WithProperty("accountCreated", e=>e.AccountCreatedFilterValue)
                    .Create(),

                BlotterEventShownAnalyticEvent => AddLoggedInEventFactory<BlotterEventShownAnalyticEvent>("blotterEventShown")
                    .WithProperty("blotterEventId", e=>e.ItemId)
                    .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                    .Create(),

                BrokerNewsAffectedSymbolsTapAnalyticEvent => AddLoggedInEventFactory<BrokerNewsAffectedSymbolsTapAnalyticEvent>("brokerMessageAffectedSymbolsTap")
                    .WithProperty("blotterEventId", e=>e.ItemId)
                    .WithProperty("blotterEvent", e=>e.AnalyticItemType)
                    .Create(),

                BecomeStrategyProviderOpenedEvent => AddLoggedInEventFactory<BecomeStrategyProviderOpenedEvent>("becomeStrategyProviderOpened")
                    .Create(),

                GoToStrategyTapEvent => AddLoggedInEventFactory<GoToStrategyTapEvent>("goToStrategyTap")
                    .Create(),

                GoToInvestmentTapEvent => AddLoggedInEventFactory<GoToInvestmentTapEvent>("goToInvestmentTap")
                    .Create(),

                StrategyPageOpenedEvent => AddLoggedInEventFactory<StrategyPageOpenedEvent>("strategyPageOpened")
                    .WithProperty("providerId", e => e.StrategyProviderId)
                    .WithProperty("ROI", e => e.Roi)
                    .WithProperty("since", e => e.CreationUtcTime)
                    .WithProperty("leverage", e => e.Leverage)
                    .WithProperty("currency", e => e.DepositCurrency)
                    .WithProperty("strategyEnvironment", e => FormatIsLiveToAnalyticFormat(e.IsLive))
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                StartCopyingOpenedEvent => AddLoggedInEventFactory<StartCopyingOpenedEvent>("startCopyingOpened")
                    .WithProperty("providerId", e => e.StrategyProviderId)
                    .WithProperty("ROI", e => e.Roi)
                    .WithProperty("since", e => e.CreationUtcTime)
                    .WithProperty("leverage", e => e.Leverage)
                    .WithProperty("currency", e => e.DepositCurrency)
                    .WithProperty("strategyEnvironment", e => FormatIsLiveToAnalyticFormat(e.IsLive))
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                CopyingStartedEvent => AddLoggedInEventFactory<CopyingStartedEvent>("copyingStarted")
                    .WithProperty("providerId", e => e.StrategyProviderId)
                    .WithProperty("ROI", e => e.Roi)
                    .WithProperty("since", e => e.CreationUtcTime)
                    .WithProperty("leverage", e => e.Leverage)
                    .WithProperty("currency", e => e.DepositCurrency)
                    .WithProperty("strategyEnvironment", e => FormatIsLiveToAnalyticFormat(e.IsLive))
                    .WithProperty("amount", e=> ExchangeToUsd(e.AmountInFollowerCurrency))
                    .WithProperty("followerId", e => e.FollowerId)
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                CopyingStoppedEvent => AddLoggedInEventFactory<CopyingStoppedEvent>("copyingStopped")
                    .WithProperty("providerId", e => e.StrategyProviderId)
                    .WithProperty("ROI", e => e.Roi)
                    .WithProperty("since", e => e.CreationUtcTime)
                    .WithProperty("leverage", e => e.Leverage)
                    .WithProperty("currency", e => e.DepositCurrency)
                    .WithProperty("strategyEnvironment", e => FormatIsLiveToAnalyticFormat(e.IsLive))
                    .WithProperty("equity", e=> ExchangeToUsd(e.EquityInFollowerCurrency))
                    .WithProperty("followerId", e => e.FollowerId)
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                CopyingRestartedEvent => AddLoggedInEventFactory<CopyingRestartedEvent>("copyingRestarted")
                    .WithProperty("providerId", e => e.StrategyProviderId)
                    .WithProperty("ROI", e => e.Roi)
                    .WithProperty("since", e => e.CreationUtcTime)
                    .WithProperty("leverage", e => e.Leverage)
                    .WithProperty("currency", e => e.DepositCurrency)
                    .WithProperty("strategyEnvironment", e => FormatIsLiveToAnalyticFormat(e.IsLive))
                    .WithProperty("equity", e=> ExchangeToUsd(e.EquityInFollowerCurrency))
                    .WithProperty("followerId", e => e.FollowerId)
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                StrategiesFilterAppliedEvent => AddLoggedInEventFactory<StrategiesFilterAppliedEvent>("strategiesFilterApplied")
                    .WithProperty("strategiesFilterAccountType", e=>e.GetFormattedAccountType())
                    .WithProperty("strategiesFilterAge", e=>e.GetFormattedAge())
                    .WithProperty("strategiesFilterTime", e=>e.GetFormattedRoiPeriod())
                    .WithProperty("strategiesFilterROI", e=>e.GetFormattedRoi())
                    .WithProperty("strategiesFilterCopiers", e=>e.GetFormattedFollowersAmount())
                    .WithProperty("strategiesFilterCopyingCapital", e=>e.GetFormattedFundsInManagement())
                    .WithProperty("strategiesFilterVolumeFee", e=>$"{e.CommissionRate}")
                    .WithProperty("strategiesFilterManagementFee", e=>$"{e.ManagementFee}")
                    .WithProperty("strategiesFilterPerformanceFee", e=>$"{e.PerformanceFee}")
                    .Create(),

                InvestmentStrategyOpenedEvent => AddLoggedInEventFactory<InvestmentStrategyOpenedEvent>("investmentStrategyOpened")
                    .WithProperty("providerId", e=>e.StrategyProviderId)
                    .WithProperty("strategyDeleted", e=>e.StrategyDeleted)
                    .WithOptionalProperty("ROI", e=>e.Roi)
                    .WithOptionalProperty("since", e=>e.CreationUtcTime)
                    .WithOptionalProperty("leverage", e=>e.Leverage)
                    .WithOptionalProperty("currency", e=>e.DepositCurrency)
                    .WithOptionalProperty("strategyEnvironment", e=>FormatIsLiveToAnalyticFormat(e.IsLive))
                    .WithOptionalProperty("equity", e=> e.EquityInFollowerCurrency is null ? null : ExchangeToUsd(e.EquityInFollowerCurrency.Value))
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                StrategyAddFundsEvent => AddLoggedInEventFactory<StrategyAddFundsEvent>("strategyAddFunds")
                    .WithProperty("providerId", e => e.StrategyProviderId)
                    .WithProperty("ROI", e => e.Roi)
                    .WithProperty("since", e => e.CreationUtcTime)
                    .WithProperty("leverage", e => e.Leverage)
                    .WithProperty("currency", e => e.DepositCurrency)
                    .WithProperty("strategyEnvironment", e => FormatIsLiveToAnalyticFormat(e.IsLive))
                    .WithProperty("method", e => e.Method)
                    .WithProperty("equity", e=> ExchangeToUsd(e.EquityInFollowerCurrency))
                    .WithProperty("addedAmount", e=> ExchangeToUsd(e.AmountInFollowerCurrency))
                    .WithProperty("strategyName", e=>e.StrategyName)
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                StrategyEquityStopLossSetEvent => AddLoggedInEventFactory<StrategyEquityStopLossSetEvent>("strategyEquityStopLossSet")
                    .WithProperty("providerId", e => e.StrategyProviderId)
                    .WithProperty("ROI", e => e.Roi)
                    .WithProperty("since", e => e.CreationUtcTime)
                    .WithProperty("leverage", e => e.Leverage)
                    .WithProperty("currency", e => e.DepositCurrency)
                    .WithProperty("strategyEnvironment", e => FormatIsLiveToAnalyticFormat(e.IsLive))
                    .WithProperty("method", e=>e.Method)
                    .WithProperty("equity", e=> ExchangeToUsd(e.EquityInFollowerCurrency))
                    .WithProperty("equityStopLossValue", e => ExchangeToUsd(e.EquityStopLossValueInFollowerCurrency))
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                StrategyEquityStopLossRemovedEvent => AddLoggedInEventFactory<StrategyEquityStopLossRemovedEvent>("strategyEquityStopLossRemoved")
                    .WithProperty("providerId", e => e.StrategyProviderId)
                    .WithProperty("ROI", e => e.Roi)
                    .WithProperty("since", e => e.CreationUtcTime)
                    .WithProperty("leverage", e => e.Leverage)
                    .WithProperty("currency", e => e.DepositCurrency)
                    .WithProperty("strategyEnvironment", e => FormatIsLiveToAnalyticFormat(e.IsLive))
                    .WithProperty("method", e=>e.Method)
                    .WithProperty("equity", e=> ExchangeToUsd(e.EquityInFollowerCurrency))
                    .WithProperty("equityStopLossValue", e => ExchangeToUsd(e.LastEquityStopLossValueInFollowerCurrency))
                    .WithProperties(_loggedInTraderAccountEnvironmentAnalyticEventPropertyProvider)
                    .Create(),

                InviteLink1IsSharedEvent => AddLoggedInEventFactory<InviteLink1IsSharedEvent>("inviteLink1IsShared")
                    .WithProperty("nickname", e=>e.Nickname)
                    .Create(),

                Qr1IsOpenedEvent => AddLoggedInEventFactory<Qr1IsOpenedEvent>("qr1IsOpened")
                    .WithProperty("nickname", e=>e.Nickname)
                    .Create(),

                WebviewPluginsPanelOpenEvent => AddAnonymousEventFactory<WebviewPluginsPanelOpenEvent>("WebviewpluginsPanelOpen")
                    .WithProperty("screen_name", e => e.ScreenName)
                    .Create(),

                WebviewPluginsOpenTapEvent => AddAnonymousEventFactory<WebviewPluginsOpenTapEvent>("WebviewpluginsOpenTap")
                    .WithProperty("screen_name", e => e.ScreenName)
                    .Create(),

                WebviewPluginsLongTapEvent => AddAnonymousEventFactory<WebviewPluginsLongTapEvent>("WebviewpluginsLongTap")
                    .WithProperty("screen_name", e => e.ScreenName)
                    .Create(),

                WebviewPluginsSettingsBsOpenEvent => AddAnonymousEventFactory<WebviewPluginsSettingsBsOpenEvent>("WebviewpluginsSettingsBsOpen")
                    .WithProperty("screen_name", e => e.ScreenName)
                    .Create(),

                WebviewPluginsBsOpenEvent => AddAnonymousEventFactory<WebviewPluginsBsOpenEvent>("WebviewpluginsBsOpen")
                    .WithProperty("screen_name", e => e.ScreenName)
                    .Create(),

                WebviewPluginsAddFromStoreEvent => AddAnonymousEventFactory<WebviewPluginsAddFromStoreEvent>("WebviewpluginsAddFromStore")
                    .WithProperty("screen_name", e => e.ScreenName)
                    .Create(),

                WebviewPluginsDeleteEvent => AddAnonymousEventFactory<WebviewPluginsDeleteEvent>("WebviewpluginsDelete")
                    .WithProperty("screen_name", e => e.ScreenName)
                    .Create(),

                WebviewPluginsReportEvent => AddAnonymousEventFactory<WebviewPluginsReportEvent>("WebviewpluginsReport")
                    .WithProperty("screen_name", e => e.ScreenName)
                    .WithProperty("reason", e => e.Reason)
                    .Create(),

                WebviewPluginsErrorEvent => AddAnonymousEventFactory<WebviewPluginsErrorEvent>("WebviewpluginsError")
                    .WithProperty("screen_name", e => e.ScreenName)
                    .WithProperty("reason", e => e.Reason)
                    .Create(),

                BurgerMenuIconEvent => AddAnonymousEventFactory<BurgerMenuIconEvent>("BurgerMenuIcon")
                    .Create(),

                DepositTabBarEvent => AddAnonymousEventFactory<DepositTabBarEvent>("DepositTabBar")
                    .WithProperty("margin", e => e.Margin)
                    .Create(),

                _ => CreateDummyHandler(analyticEvent.GetType())()
            };
        });
    }

    /// <summary>
    /// Converts an amount in the follower's currency into a USD string for copy-trading properties
    /// such as amount, equity, addedAmount and equityStopLossValue. The provider's Value is read on
    /// every call, so a change of exchanger is picked up. When Value is null or its CanExchange is
    /// false, the result is "unknown" instead of a number. Example: with an exchanger that turns
    /// 100 into 108.5, the property becomes "108.5"; with CanExchange false it becomes "unknown".
    /// </summary>
    private string ExchangeToUsd(decimal amount)
    {
        // The pattern "is not { CanExchange: true }" matches both a null Value and CanExchange
        // false, so Exchange is only called on a non-null exchanger that reports it can exchange.
        // The cast to decimal? gives both branches of the conditional the same nullable type,
        // which the null branch needs.
        var usdAmount = _depositToUsdExchangerProvider.Value is not { CanExchange: true } ? null : (decimal?)_depositToUsdExchangerProvider.Value.Exchange(amount);
        // The decimal is formatted with its default ToString, which follows the current culture,
        // so under a comma-decimal culture 108.5 is reported as "108,5"; a null amount becomes the
        // literal "unknown".
        return usdAmount?.ToString() ?? "unknown";
    }

    /// <summary>
    /// Called from the discard arm inside the handler-building lambda, so the error is logged when
    /// the unknown type's handler is built, not on each event of that type. It returns a delegate
    /// that Create calls at once; the resulting DummyAnalyticEventHandler then goes into the cache
    /// like any other handler.
    /// </summary>
    private static Func<IAnalyticEventHandler> CreateDummyHandler(Type type)
    {
        // Only the type's short Name is logged, without its namespace, so two unmatched types with
        // the same name in different namespaces produce the same message.
        _logger.DevError("Could not find handler for analytic event: " + type.Name);
        // The returned lambda makes a new dummy each time it is called; Create calls it once for
        // each type it has no entry for.
        return () => new DummyAnalyticEventHandler();
    }

    /// <summary>
    /// Starts from the anonymous builder and then adds the logged-in user properties. A logged-in
    /// handler therefore carries the common properties first, the user properties second and the
    /// event's own properties after them, and swapping the two calls would change that order. It is
    /// used, among others, for accountCreated and for all blotter and copy-trading events.
    /// </summary>
    private ISingleAnalyticEventHandlerConfigurableFactory<TEvent> AddLoggedInEventFactory<TEvent>(string eventName)
        where TEvent : IAnalyticEvent
    {
        // The event name passes through unchanged; this method adds nothing except the one
        // provider.
        return AddAnonymousEventFactory<TEvent>(eventName)
            .WithProperties(_loggedInCidUserPropertyProvider);
    }

    /// <summary>
    /// Every handler except the dummy starts here: a new builder with the fixed event name,
    /// followed by the common properties. Each call makes a new builder, so no configuration
    /// carries over from one event type's handler to another's.
    /// </summary>
    private ISingleAnalyticEventHandlerConfigurableFactory<TEvent> AddAnonymousEventFactory<TEvent>(string eventName)
        where TEvent : IAnalyticEvent
    {
        // WithProperties returns the configurable-factory interface, which lets the arms in Create
        // keep chaining and end with Create.
        return new SingleAnalyticEventHandlerConfigurableFactory<TEvent>(eventName)
            .WithProperties(_commonPropertiesProvider);
    }
    
    /// <summary>
    /// Releases the exchanger provider this instance got from the factory; the other dependencies
    /// were handed in and are left alone. Cached handlers whose selectors call ExchangeToUsd still
    /// reach this provider, so Dispose belongs after the last copy-trading event has been handled.
    /// </summary>
    public void Dispose()
    {
        _depositToUsdExchangerProvider.Dispose();
    }

    /// <summary>
    /// Maps a nullable live flag to the strategyEnvironment value: null gives null, false gives
    /// "demo" and true gives "live". The null case matters for InvestmentStrategyOpenedEvent, which
    /// adds the property through WithOptionalProperty, while the other strategy events add it with
    /// WithProperty. Being internal, it can also be used elsewhere in the assembly.
    /// </summary>
    internal static string? FormatIsLiveToAnalyticFormat(bool? isLive) =>
        isLive is null ? null :
        isLive.Value is false ? "demo" : 
        "live";
}
