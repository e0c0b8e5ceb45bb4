/*
 * Registers a mapping for each persistence memento type that the mobile view models use, and does
 * all of this in one constructor. Each of the 45 Register calls takes a memento type as its
 * generic argument and a lambda that builds the map object for that type. The calls go to the
 * inherited Register method. This class has no other member, so creating an instance is the only
 * step a caller needs.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Chat.Attachments;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels;
using Mobile.ViewModels.Apps.Menu.Items.LogLevels;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists;
using Mobile.ViewModels.Chart.Colors.Persistence;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.ViewModels.Chart.Targets.Common.Settings;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Palette;
using Mobile.ViewModels.CreateAccount;
using Mobile.ViewModels.Dialogs.ColorPicker.Mode;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services.Analytic.Monitors;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Persistence;

/// <summary>
/// Derives from MapModule and declares nothing but the constructor. All of its behavior is the
/// sequence of Register calls made while the object is being constructed.
/// </summary>
public class MobileViewModelsMapModule : MapModule
{
	/// <summary>
	/// Runs the Register calls top to bottom. Each memento type appears exactly once in the list,
	/// and each is paired with the map class that has the same name plus "Map".
	/// </summary>
	public MobileViewModelsMapModule()
	{
		// The lambda puts off creating ChartSettingsServiceMementoMap. No map object exists while
		// this constructor runs. One is created only when the registered delegate is invoked, and
		// each invocation creates a new instance.
		Register<ChartSettingsServiceMemento>(() => new ChartSettingsServiceMementoMap());
		Register<CreateLiveAccountMemento>(() => new CreateLiveAccountMementoMap());
		Register<CreateDemoAccountMemento>(() => new CreateDemoAccountMementoMap());
		// The plain LastLoggedInUserInformationMemento and
		// LastLoggedInUserInformationPerCtidMemento are registered separately. Registering one
		// does not cover the other.
		Register<LastLoggedInUserInformationMemento>(() => new LastLoggedInUserInformationMementoMap());
		Register<PositionsTabViewModelMemento>(() => new PositionsTabViewModelMementoMap());
		Register<BalanceLineStateMemento>(() => new BalanceLineStateMementoMap());
		Register<CreateOrderMarketRangeViewModelMemento>(() => new CreateOrderMarketRangeViewModelMementoMap());
		Register<QuickTradeMarketRangeMemento>(() => new QuickTradeMarketRangeMementoMap());
		Register<QuickTradeLanmeTorMemento>(() => new QuickTradeLanmeTorMementoMap());
		Register<QuickTradeStopLossMemento>(() => new QuickTradeStopLossMementoMap());
		Register<StatusPanelMemento>(() => new StatusPanelMementoMap());
		Register<AssetsSettingsMemento>(() => new AssetsSettingsMementoMap());
		Register<TradingModeMemento>(() => new TradingModeMementoMap());
		Register<QuickTradeServiceMemento>(() => new QuickTradeServiceMementoMap());
		Register<NewOrdersStakePersistenceServiceMemento>(() => new NewOrdersStakePersistenceServiceMementoMap());
		Register<ElronexQuickTradeCheckToleranceSettingsServiceMemento>(() => new ElronexQuickTradeCheckToleranceSettingsServiceMementoMap());
		Register<IntroductionBrokerRequestMemento>(() => new IntroductionBrokerRequestMementoMap());
		Register<SparkChartSettingsMemento>(() => new SparkChartSettingsMementoMap());
		Register<LogLevelMemento>(() => new LogLevelMementoMap());
		Register<CIdAuthenticationViewModelMemento>(() => new CIdAuthenticationViewModelMementoMap());
		Register<LastShownAppMemento>(() => new LastShownAppMementoMap());
		Register<CreateNewPriceAlertMemento>(() => new CreateNewPriceAlertMementoMap());
		Register<StrategyProvidersViewModeMemento>(() => new StrategyProvidersViewModeMementoMap());
		Register<TargetSettingsMemento>(() => new TargetSettingsMementoMap());
		Register<AutochartistPersistenceServiceMemento>(() => new AutochartistPersistenceServiceMementoMap());
		Register<TimeFrameMemento>(() => new TimeFrameMementoMap());
		Register<RecentlyUsedIndicatorsMemento>(() => new RecentlyUsedIndicatorsMementoMap());
		Register<RecentlyUsedIndicatorParamsMemento>(() => new RecentlyUsedIndicatorParamsMementoMap());
		Register<ColorSelectionModePersistenceServiceMemento>(() => new ColorSelectionModePersistenceServiceMementoMap());
		Register<CustomColorsPaletteServiceMemento>(() => new CustomColorsPaletteServiceMementoMap());
		Register<FirebaseUTMDataAlreadySentMemento>(() => new FirebaseUTMDataAlreadySentMementoMap());
		Register<ChatAttachmentsMemento>(() => new ChatAttachmentsMementoMap());
		Register<LastLoggedInUserInformationPerCtidMemento>(() => new LastLoggedInUserInformationPerCtidMementoMap());
		// PluginsTradingConfirmationMemento and PluginsTradingConfirmationPerTraderMemento, on the
		// next line, are two distinct type arguments. Each needs its own entry.
		Register<PluginsTradingConfirmationMemento>(() => new PluginsTradingConfirmationMementoMap());
		Register<PluginsTradingConfirmationPerTraderMemento>(() => new PluginsTradingConfirmationPerTraderMementoMap());
		Register<NewOrdersVolumePersistenceServiceMemento>(() => new NewOrdersVolumePersistenceServiceMementoMap());
		// The history filter settings and the history filter symbol settings are registered
		// separately, one entry each.
		Register<HistoryFilterSettingsMemento>(() => new HistoryFilterSettingsMementoMap());
		Register<HistoryFilterSymbolSettingsMemento>(() => new HistoryFilterSymbolSettingsMementoMap());
		Register<FollowerDetailsFilterSettingsMemento>(() => new FollowerDetailsFilterSettingsMementoMap());
		Register<StrategyDetailsFilterSettingsMemento>(() => new StrategyDetailsFilterSettingsMementoMap());
		// Three spark chart memento types follow here, for symbols, data and points. Each generic
		// call names only one type, so a type that shares a name stem with another still needs its
		// own Register line.
		Register<SparkChartsPerSymbolsMemento>(() => new SparkChartsPerSymbolsMementoMap());
		Register<SparkChartDataMemento>(() => new SparkChartDataMementoMap());
		Register<SparkChartPointMemento>(() => new SparkChartPointMementoMap());
		// ChartColorsMemento and ChartColorsPerThemeMemento are two separate entries.
		Register<ChartColorsMemento>(() => new ChartColorsMementoMap());
		// This is the last registration. A new memento type gets a mapping only when a Register
		// line like these, with a lambda building its map, is added to this constructor.
		Register<ChartColorsPerThemeMemento>(() => new ChartColorsPerThemeMementoMap());
	}
}
