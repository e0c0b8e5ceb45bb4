/*
 * Builds the view models for the cards of the position details tab, one new card per call and per
 * position. The factory is a singleton that holds the shared formatting, localization, account and
 * calculation services, and each method hands a card only the services that card takes. The
 * protections and additional info cards get the position alone. The caller owns each returned card
 * and its subscriptions.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Deals;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details;

/// <summary>
/// Builds the cards of the position details tab.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IPositionDetailsCardsViewModelFactory))]
public sealed class PositionDetailsCardsViewModelFactory : IPositionDetailsCardsViewModelFactory
{
	// The commission is charged when the position opens and again when it closes, as the net
	// profit of an open position counts it.
	private const int UnrealizedCommissionMultiplier = 2;

	/// <summary>
	/// These are shared services injected once; the factory keeps no per-position state, so one
	/// instance can build cards for any number of positions.
	/// </summary>
	private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsEagerValueSource;
	private readonly IDepositAssetProvider _depositAssetProvider;
	private readonly IMainThreadDispatcher _mainThreadDispatcher;
	private readonly IMoneyFormatter _moneyFormatter;
	private readonly IPositionDetailsService _positionDetailsService;
	private readonly IPositionStatusLocalizationMapper _positionStatusLocalizationMapper;
	private readonly IProfitCalculationService _profitCalculationService;
	private readonly ISizeFormatter _sizeFormatter;
	private readonly ITradeSideLocalizationService _tradeSideLocalizationService;
	private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
	private readonly IUserDateTimeFormattedValueSourceFactory _userDateTimeFormattedValueSourceFactory;

	/// <summary>
	/// Every dependency is stored as given; nothing is read or subscribed to during construction.
	/// </summary>
	public PositionDetailsCardsViewModelFactory(IMoneyFormatter moneyFormatter,
		IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource,
		IDepositAssetProvider depositAssetProvider,
		IBuildConfiguration buildConfiguration,
		ITradingAccountInfoRepository tradingAccountInfoRepository,
		IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
		IProfitCalculationService profitCalculationService,
		ITradeSideLocalizationService tradeSideLocalizationService,
		IPositionStatusLocalizationMapper positionStatusLocalizationMapper,
		ISizeFormatter sizeFormatter,
		IUserDateTimeFormattedValueSourceFactory userDateTimeFormattedValueSourceFactory,
		IPositionDetailsService positionDetailsService,
		IMainThreadDispatcher mainThreadDispatcher)
	{
		_moneyFormatter = moneyFormatter;
		_depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
		_depositAssetProvider = depositAssetProvider;
		_buildConfiguration = buildConfiguration;
		_tradingAccountInfoRepository = tradingAccountInfoRepository;
		_brokerSpecificStringsProvider = brokerSpecificStringsProvider;
		_profitCalculationService = profitCalculationService;
		_tradeSideLocalizationService = tradeSideLocalizationService;
		_positionStatusLocalizationMapper = positionStatusLocalizationMapper;
		_sizeFormatter = sizeFormatter;
		_userDateTimeFormattedValueSourceFactory = userDateTimeFormattedValueSourceFactory;
		_positionDetailsService = positionDetailsService;
		_mainThreadDispatcher = mainThreadDispatcher;
	}

	/// <summary>
	/// Builds an unrealized P&amp;L card and passes it the multiplier of 2 with the money
	/// formatting, deposit asset, build configuration, account and profit calculation services.
	/// </summary>
	public IPositionDetailsUnrealizedPnLCardViewModel CreateUnrealizedCommissionsCard(IPosition position) =>
		new PositionDetailsUnrealizedPnLCardViewModel(position, UnrealizedCommissionMultiplier, _moneyFormatter, _depositAssetDigitsEagerValueSource,
			_depositAssetProvider, _buildConfiguration, _tradingAccountInfoRepository, _brokerSpecificStringsProvider, _profitCalculationService);

	/// <summary>
	/// Built from the position alone, with no service.
	/// </summary>
	public IPositionDetailsProtectionsCardViewModel CreateProtectionsCard(IPosition position) =>
		new PositionDetailsProtectionsCardViewModel(position);

	/// <summary>
	/// The info card subscribes to position and value source events in its constructor, so it must
	/// be disposed to release them.
	/// </summary>
	public IPositionDetailsInfoCardViewModel CreateInfoCard(IPosition position) =>
		new PositionDetailsInfoCardViewModel(position, _tradeSideLocalizationService, _positionStatusLocalizationMapper, _sizeFormatter,
			_moneyFormatter, _depositAssetDigitsEagerValueSource, _userDateTimeFormattedValueSourceFactory, _brokerSpecificStringsProvider);

	public IPositionDetailsAdditionalInfoCardViewModel CreateAdditionalInfoCard(IPosition position) =>
		new PositionDetailsAdditionalInfoCardViewModel(position);

	/// <summary>
	/// Of the cards built here, only the profit card gets the main thread dispatcher and the
	/// position details service.
	/// </summary>
	public IPositionDetailsProfitCardViewModel CreateProfitCard(IPosition position) =>
		new PositionDetailsProfitCardViewModel(position, _positionDetailsService, _moneyFormatter, _depositAssetDigitsEagerValueSource,
			_buildConfiguration, _tradingAccountInfoRepository, _brokerSpecificStringsProvider, _mainThreadDispatcher);
}
