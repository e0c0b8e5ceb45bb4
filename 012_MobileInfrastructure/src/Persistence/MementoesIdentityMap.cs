/*
 * Keeps a two-way, one-to-one registry between each root memento type and the string identity it
 * is known by, filled once in the constructor. Two dictionaries are always written together by
 * Add, so a type found in one has its identity in the other. MementoesLoadingQueue resolves its
 * priority types to identities through GetMementoIdentity, and maps identities back to types with
 * GetMementoType when removing entries. Callers that persist by identity, such as
 * MementoFileStorage, use the string as both the file name and the stored key. For that reason the
 * strings, not the type names, are what must stay stable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Mobile.Domain.Algo;
using Mobile.Domain.Chat.Attachments;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.FibonacciArc.Levels;
using Mobile.Domain.Drawings.FibonacciExpansion.Levels;
using Mobile.Domain.Drawings.FibonacciFan.Levels;
using Mobile.Domain.Drawings.FibonacciRetracement.Levels;
using Mobile.Domain.Drawings.FibonacciTimezones.Levels;
using Mobile.Domain.Drawings.Fillable;
using Mobile.Domain.Drawings.Pitchfork.Levels;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Invite;
using Mobile.Domain.Persistence;
using Mobile.Domain.Plugin;
using Mobile.Domain.Watchlist;
using Mobile.Infrastructure.Analytic.Amplitude;
using Mobile.Infrastructure.Application.ApplicationVersion;
using Mobile.Infrastructure.Chart;
using Mobile.Infrastructure.Connection.CId;
using Mobile.Infrastructure.Connection.Server;
using Mobile.Infrastructure.Copy.Followers.Filter;
using Mobile.Infrastructure.Instrumentation;
using Mobile.Infrastructure.Invite.SponsorProducts;
using Mobile.Infrastructure.Partner;
using Mobile.Infrastructure.Persistence.Mementoes;
using Mobile.Infrastructure.PromptReview;
using Mobile.Infrastructure.Pushes.Token.Holder;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.Connection.CId.Alerts;
using Mobile.Infrastructure.Server.Connection.CId.Authentication;
using Mobile.Infrastructure.Server.Connection.CId.Geo;
using Mobile.Infrastructure.Server.Connection.CId.Watchlist;
using Mobile.Infrastructure.Server.PersistingMechanism.Users;
using Mobile.Infrastructure.Services.DeprecatedOsWarning;
using Mobile.Infrastructure.Services.Time;
using Mobile.Infrastructure.Services.UsaResidency;
using Mobile.Infrastructure.Services.WhatsNew;
using Mobile.Infrastructure.Symbols.RecentSymbols;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels;
using Mobile.ViewModels.Apps.Menu.Items.LogLevels;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists;
using Mobile.ViewModels.Chart.Colors.Persistence;
using Mobile.ViewModels.Chart.Targets.Common.Settings;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Palette;
using Mobile.ViewModels.CreateAccount;
using Mobile.ViewModels.Dialogs.ColorPicker.Mode;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services.Advertising;
using Mobile.ViewModels.Services.Analytic.Events;
using Mobile.ViewModels.Services.Analytic.Monitors;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Settings.Alerts;

namespace Mobile.Infrastructure.Persistence
{
    /// <summary>
    /// Registered under IMementoesIdentityMap as SingleInstancePerApp, so the registry is built by
    /// one constructor run. Lookups afterwards only read it.
    /// </summary>
    [Export(InstanceKind.SingleInstancePerApp, typeof(IMementoesIdentityMap))]
    public class MementoesIdentityMap : IMementoesIdentityMap
    {
        /// <summary>
        /// Reverse index of _typesByIdDictionary, used for type-to-identity lookups. Keys are exact
        /// Type objects, so a subclass or an interface of a registered type is not found.
        /// </summary>
        private readonly Dictionary<Type, string> _identitiesByTypeDictionary = new Dictionary<Type, string>();
        /// <summary>
        /// Primary index from identity string to memento type, also exposed as AllRootMementoes. It
        /// uses the default string comparer, so lookups are ordinal and case-sensitive.
        /// </summary>
        private readonly Dictionary<string, Type> _typesByIdDictionary = new Dictionary<string, Type>();

        /// <summary>
        /// Every Add uses Dictionary.Add on both maps. A repeated identity or a repeated type
        /// throws ArgumentException here, and the registry then fails to construct at all. Each new
        /// line therefore needs both a type and a string not used above.
        /// </summary>
        public MementoesIdentityMap()
        {
            // The order of these calls is not the loading order. MementoesLoadingQueue takes its
            // order from IMementoesLoadingPriority and only looks identities up here. Every type
            // listed there must also appear in this list, or the queue's constructor throws.
            Add<VersionMemento>("Version");
            Add<CIdProxyListMemento>("CIdProxyListMemento");
            Add<ServerProxyListMemento>("ServerProxyListMemento");
            // The identity need not equal the type name. Here LastLoggedUserMemento is stored as
            // "FrontendLastLoggedUserMemento", and TryGetMementoType("LastLoggedUserMemento")
            // returns false. Renaming a type is harmless while its string stays the same.
            Add<LastLoggedUserMemento>("FrontendLastLoggedUserMemento");
            Add<CreateDemoAccountMemento>("CreateDemoAccountMemento");
            Add<CreateLiveAccountMemento>("CreateLiveAccountMemento");
            // Another case where the string differs from the type name. Changing such a string
            // would make lookups by the old identity fail, and GetMementoType would throw for it.
            Add<ChartSourceFileCachePathProviderMemento>("CacheFileNameParametersProviderMemento");
            Add<PositionsTabViewModelMemento>("PositionsTabViewModelMemento");
            Add<SparkChartSettingsMemento>("SparkChartSettingsMemento");
            Add<UserTimeOffsetMemento>("UserTimeOffsetMemento");
            Add<BalanceLineStateMemento>("BalanceLineStateMemento");
            Add<LastSelectedWatchlistPerBrokerMemento>("LastSelectedWatchlistPerBrokerMemento");
            Add<LastSelectedWatchlistMemento>("LastSelectedWatchlistMemento");
            Add<WatchlistNamePerKeyMemento>("WatchlistNamePerKeyMemento");
            Add<CreateOrderMarketRangeViewModelMemento>("MarketRangeViewModelMemento");
            Add<QuickTradeMarketRangeMemento>("QuickTradeMarketRangeMemento");
            Add<ChartSettingsServicePerCtidMemento>("ChartSettingsServicePerCtidMemento");
            Add<QuickTradeLanmeTorMemento>("QuickTradeModeSettingsLanmeTorViewModelMemento");
            Add<QuickTradeStopLossMemento>("QuickTradeModeSettingsStopLossViewModelMemento");
            Add<StatusPanelMemento>("StatusPanelMemento");
            Add<AssetsSettingsMemento>("AssetsSettingsMemento");
            Add<NewOrdersStakePersistenceServiceMemento>("NewOrdersStakePersistenceServiceMemento");
            Add<CreateNewPriceAlertMemento>("CreateNewPriceAlertMemento");
            Add<StrategyProvidersViewModeMemento>("StrategyProvidersViewModeMemento");
            Add<NewOrdersVolumePersistenceServiceMemento>("NewOrdersVolumePersistenceServiceMemento");
            Add<CIdAuthenticationViewModelMemento>("CIdLoginViewModelMemento");
            Add<LastShownAppMemento>("LastShownAppMemento");
            Add<QuickTradeServiceMemento>("QuickTradeServiceMemento");
            Add<ElronexQuickTradeCheckToleranceSettingsServiceMemento>("ElronexQuickTradeCheckToleranceSettingsServiceMemento");
            Add<PushTokenHolderMemento>("CloudMessagingTokenHolderMemento");
            Add<DeviceCloudNotificationsSettingsMemento>("DeviceCloudNotificationsSettingsMemento");
            Add<CIdMarginCallValuesMemento>("CIdMarginCallValuesMemento");
            Add<ReferralParametersMemento>("ReferralParametersMemento");
            Add<CTraderIBParametersMemento>("CTraderIBParametersMemento");
            Add<ChartTutorialMemento>("ChartTutorialMemento");
            Add<IntroductionBrokerRequestMemento>("IntroductionBrokerRequestMemento");
            Add<FibonacciLevelCollectionMemento>("FibonacciLevelCollectionMemento");
            Add<FibonacciExpansionLevelCollectionMemento>("FibonacciExpansionLevelCollectionMemento");
            Add<LogLevelMemento>("LogLevelMemento");
            Add<WatchlistCollectionStateRootMemento>("WatchlistCollectionStateRootMemento");
            Add<CleanupFileCachesMemento>("CleanupFileCachesMemento");
            Add<AutochartistPersistenceServiceMemento>("AutochartistPersistenceServiceMemento");
            Add<RegistrationScreenOpenedEventHandlerMemento>("RegistrationScreenOpenedEventHandlerMemento");
            Add<CIdLoginMemento>("CIdLoginMemento");
            Add<TargetSettingsMemento>("TargetSettingsMemento");
            Add<RecentlyUsedIndicatorsPerCtidMemento>("RecentlyUsedIndicatorsPerCtidMemento");
            Add<ColorSelectionModePersistenceServiceMemento>("ColorSelectionModePersistenceServiceMemento");
            Add<CustomColorsPaletteServiceMemento>("CustomColorsPaletteServiceMemento");
            Add<PromptReviewMemento>("PromptReviewMemento");
            Add<FirebaseUTMDataAlreadySentMemento>("FirebaseUTMDataAlreadySentMemento");
            Add<FollowersFilterMemento>("FollowersFilterMemento");
            Add<FavoriteChartFramePeriodsPerCtidMemento>("FavoriteChartFramePeriodsPerCtidMemento");
            Add<ChatAttachmentsMemento>("ChatAttachmentsMemento");
            Add<LastLoggedInUserInformationPerCtidMemento>("LastLoggedInUserInformationPerCtidMemento");
            Add<HistoryFilterSettingsMemento>("HistoryFilterSettingsMemento");
            Add<StrategyDetailsFilterSettingsMemento>("StrategyDetailsFilterSettingMemento");
            Add<FollowerDetailsFilterSettingsMemento>("FollowerDetailsFilterSettingMemento");
            Add<CopyHistoryFilterSettingsMemento>("CopyHistoryFilterSettingsMemento");
            Add<HistoryFilterSymbolSettingsMemento>("HistoryFilterSymbolSettingsMemento");
            Add<ChartDrawingsSetUpSwitcherMemento>("ChartDrawingsSetUpSwitcherMemento");
            Add<PitchforkSchiffLevelCollectionMemento>("PitchforkSchiffLevelCollectionMemento");
            Add<PitchforkAndrewsLevelCollectionMemento>("PitchforkAndrewsLevelCollectionMemento");
            Add<PitchforkModifiedSchiffLevelCollectionMemento>("PitchforkModifiedSchiffLevelCollectionMemento");
            Add<FibonacciTimezonesLevelCollectionMemento>("FibonacciTimezonesLevelCollectionMemento");
            // Each closed generic type is a distinct Type key. The two
            // DrawingParametersCollectionMemento instantiations can therefore be registered side
            // by side, as long as their strings also differ. The strings carry the type argument
            // to keep them unique.
            Add<DrawingParametersCollectionMemento<DrawingParametersMemento>>("DrawingParametersCollectionMemento<DrawingParametersMemento>");
            Add<DrawingParametersCollectionMemento<FillableDrawingParametersMemento>>("DrawingParametersCollectionMemento<FillableDrawingParametersMemento>");
            Add<TextDrawingDefaultsMemento>("TextDrawingDefaultsMemento");
            Add<RiskRewardDrawingDefaultsMemento>("RiskRewardDrawingDefaultsMemento");
            Add<RiskRewardDrawingCalculationModeDefaultsMemento>("RiskRewardDrawingCalculationModeDefaultsMemento");
            Add<FibonacciArcLevelCollectionMemento>("FibonacciArcLevelCollectionMemento");
            Add<FibonacciFanLevelCollectionMemento>("FibonacciFanLevelCollectionMemento");
            Add<UtmParametersMemento>("UtmParametersMemento");
            Add<UsaResidencyMemento>("UsaResidencyMemento");
            Add<InviteAppNameMemento>("InviteAppNameMemento");
            Add<SponsorProductPerCtidMemento>("SponsorProductPerCtidMemento");
            Add<InvitedTradersCountPerCtIdMemento>("InvitedTradersCountPerCtIdMemento");
            Add<RecentSymbolsPerCtidMemento>("RecentSymbolsPerCtidMemento");
            Add<WhatsNewMemento>("WhatsNewMemento");
            // The string drops the "Cid" prefix of the type name. Looking up
            // "CidTraderAccountsMemento" finds nothing.
            Add<CidTraderAccountsMemento>("TraderAccountsMemento");
            Add<LastLoggedInAccountMemento>("LastLoggedInAccountMemento");
            // The string is "WatchListSymbolsRootMemento" with a capital L, while the type name
            // has a lower-case l. Because lookups are case-sensitive,
            // "WatchlistSymbolsRootMemento" is not a registered identity.
            Add<WatchlistSymbolsRootMemento>("WatchListSymbolsRootMemento");
            Add<GeoIpCountryMemento>("GeoIpCountryMemento");
            Add<WatchlistSymbolsTradingIntervalsMemento>("WatchlistSymbolsTradingIntervalsMemento");
            Add<SparkChartsPerSymbolsMemento>("SparkChartsPerSymbolsMemento");
            Add<LastAvailableApplicationVersionMemento>("LastAvailableApplicationVersionMemento");
            Add<ChartColorsPerThemeMemento>("ChartColorsPerThemeMemento");
            Add<AlgoAppEnabilityMemento>("AlgoAppEnabilityMemento");
            Add<LastTimeDeprecatedWarningWasShownMemento>("LastTimeDeprecatedWarningWasShownMemento");
            Add<AmplitudeFlagsMemento>("AmplitudeFlagsMemento");
            Add<UserTimeOffsetMismatchMemento>("UserTimeOffsetMismatchMemento");
		    Add<PluginsMemento>("PluginsMemento");
		    Add<CheckedUsaResidencyTodayMemento>("CheckedUsaResidencyTodayMemento");
            Add<PluginsTradingConfirmationPerTraderMemento>("PluginsTradingConfirmationPerTraderMemento");
        }

        /// <summary>
        /// Exposes the identity-to-type dictionary itself as a read-only sequence of pairs, with
        /// the identity as Key and the type as Value. It yields exactly one pair per Add call
        /// above.
        /// </summary>
        public IEnumerable<KeyValuePair<string, Type>> AllRootMementoes => _typesByIdDictionary;

        /// <summary>
        /// The IRootMemento constraint limits registration to root memento types at compile time.
        /// The method is private, so the set is fixed once the constructor finishes.
        /// </summary>
        private void Add<TMemento>(string id) where TMemento : IRootMemento
        {
            var type = typeof(TMemento);

            // If the id is already present, this throws before the second map is touched, so
            // neither map gains a partial entry.
            _typesByIdDictionary.Add(id, type);
            // If the id was new but the type was already registered, this throws after the first
            // map has already taken the new id. The exception still escapes the constructor, so
            // the half-filled instance is never used.
            _identitiesByTypeDictionary.Add(type, id);
        } 

        /// <summary>
        /// Identity-to-type lookup. Returns false with type null for an unknown string, and
        /// TryGetValue throws ArgumentNullException for a null identity.
        /// </summary>
        public bool TryGetMementoType(string identity, [NotNullWhen(true)] out Type? type) => 
            _typesByIdDictionary.TryGetValue(identity, out type);

        /// <summary>
        /// Type-to-identity lookup, matching only the exact registered Type. A null type makes
        /// TryGetValue throw ArgumentNullException.
        /// </summary>
        public bool TryGetMementoIdentity(Type type, [NotNullWhen(true)] out string? identity) => 
            _identitiesByTypeDictionary.TryGetValue(type, out identity);

        /// <summary>
        /// Throwing form of TryGetMementoIdentity. MementoesLoadingQueue calls it for each priority
        /// type, so an unregistered priority type stops the queue from being built.
        /// </summary>
        public string GetMementoIdentity(Type type)
        {
            if (TryGetMementoIdentity(type, out var identity))
                return identity;

            throw new InvalidOperationException($"Identity for the type {type} is not registered");
        }

        /// <summary>
        /// Throwing form of TryGetMementoType. MementoesLoadingQueue.Remove calls it, so removing
        /// an unregistered identity throws even when nothing is queued.
        /// </summary>
        public Type GetMementoType(string identity)
        {
            if (TryGetMementoType(identity, out var type))
                return type;

            throw new InvalidOperationException($"Memento for identity {identity} is not registered");
        }
    }
}
