/*
 * Turns one position into display strings for the details info card and keeps them current. Most
 * properties are read live from the position on every get. The two times come from user date time
 * value sources, and the margin uses the deposit asset digits. A position update rebuilds the last
 * update source and announces every property, while each source's Invalidated event announces only
 * its own property.
 */
using System.Globalization;
using Mobile.Domain.Extensions;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details;

/// <summary>
/// The position itself as display strings: symbol, side, status, quantity, open and last update
/// times (in the user's time offset), entry price, id and used margin. Refreshed on every update
/// of the position.
/// </summary>
public sealed class PositionDetailsInfoCardViewModel : ViewModel, IPositionDetailsInfoCardViewModel
{
	private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsEagerValueSource;
	private readonly IMoneyFormatter _moneyFormatter;
	/// <summary>
	/// Built once from the open time and kept for the card's whole life; only its Invalidated event
	/// refreshes OpenDateTime.
	/// </summary>
	private readonly IValueSourcePerDependency<string> _openDateTimeValueSource;
	private readonly IPosition _position;
	private readonly IPositionStatusLocalizationMapper _positionStatusLocalizationMapper;
	private readonly ISizeFormatter _sizeFormatter;
	private readonly ITradeSideLocalizationService _tradeSideLocalizationService;
	private readonly IUserDateTimeFormattedValueSourceFactory _userDateTimeFormattedValueSourceFactory;
	/// <summary>
	/// Not readonly, because every position update replaces it with a source for the new update
	/// time.
	/// </summary>
	private IValueSourcePerDependency<string> _lastUpdateDateTimeValueSource;

	public PositionDetailsInfoCardViewModel(IPosition position,
		ITradeSideLocalizationService tradeSideLocalizationService,
		IPositionStatusLocalizationMapper positionStatusLocalizationMapper,
		ISizeFormatter sizeFormatter,
		IMoneyFormatter moneyFormatter,
		IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource,
		IUserDateTimeFormattedValueSourceFactory userDateTimeFormattedValueSourceFactory,
		IBrokerSpecificStringsProvider brokerSpecificStringsProvider)
	{
		_position = position;
		_tradeSideLocalizationService = tradeSideLocalizationService;
		_positionStatusLocalizationMapper = positionStatusLocalizationMapper;
		_sizeFormatter = sizeFormatter;
		_moneyFormatter = moneyFormatter;
		_depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
		_userDateTimeFormattedValueSourceFactory = userDateTimeFormattedValueSourceFactory;
		SymbolTitle = brokerSpecificStringsProvider.Symbol;
		QuantityTitle = brokerSpecificStringsProvider.Quantity;

		_openDateTimeValueSource = userDateTimeFormattedValueSourceFactory.Create(position.OpenTime);
		_openDateTimeValueSource.Invalidated += OnOpenDateTimeChanged;
		// This must run before the Updated subscription below, because the update handler disposes
		// the current source and would find it null otherwise.
		CreateLastUpdateDateTimeValueSource();

		_position.Updated += OnPositionUpdated;
		// A digit change affects only the margin text, so its handler raises Margin alone.
		_depositAssetDigitsEagerValueSource.Invalidated += OnDepositAssetDigitsChanged;
	}

	public string SymbolTitle { get; }

	public string QuantityTitle { get; }

	public string SymbolName => _position.SymbolName;

	public string TradeSide => _tradeSideLocalizationService.ToLocalizedString(_position.TradeSide);

	public string Status => _positionStatusLocalizationMapper.ToString(_position.Status);

	public string Quantity => _sizeFormatter.Format(_position.Size, _position.Symbol);

	public string OpenDateTime => _openDateTimeValueSource.Value;

	public string LastUpdateDateTime => _lastUpdateDateTimeValueSource.Value;

	/// <summary>
	/// The raw entry price is turned into a quote of the position's symbol before it is formatted.
	/// </summary>
	public string EntryPrice => _position.EntryPrice.ToQuote(_position.Symbol).GetFormattedPrice();

	/// <summary>
	/// Uses the invariant culture so the id text does not depend on the user's culture settings.
	/// </summary>
	public string PositionIdString => _position.Id.ToString(CultureInfo.InvariantCulture);

	public string Margin => _moneyFormatter.FormatWithPrecision(_position.UsedMargin, _depositAssetDigitsEagerValueSource.Value);

	private void CreateLastUpdateDateTimeValueSource()
	{
		// Subscribed here and unsubscribed in DisposeLastUpdateDateTimeValueSource, so the two
		// methods must always run as a pair.
		_lastUpdateDateTimeValueSource = _userDateTimeFormattedValueSourceFactory.Create(_position.UtcLastUpdateTime);
		_lastUpdateDateTimeValueSource.Invalidated += OnLastUpdateDateTimeChanged;
	}

	private void DisposeLastUpdateDateTimeValueSource()
	{
		_lastUpdateDateTimeValueSource.Invalidated -= OnLastUpdateDateTimeChanged;
		_lastUpdateDateTimeValueSource.Dispose();
	}

	private void OnPositionUpdated(IPosition position)
	{
		// The update time is fixed in its value source, so a new one is made for the new time.
		DisposeLastUpdateDateTimeValueSource();
		CreateLastUpdateDateTimeValueSource();
		// Every property is announced, not only the update time, because side, status, size,
		// price, margin and the rest are all read from the updated position.
		RaiseAllPropertiesChanged();
	}

	private void OnOpenDateTimeChanged() => RaisePropertyChanged(nameof(OpenDateTime));

	private void OnLastUpdateDateTimeChanged() => RaisePropertyChanged(nameof(LastUpdateDateTime));

	private void OnDepositAssetDigitsChanged() => RaisePropertyChanged(nameof(Margin));

	/// <summary>
	/// Undoes the constructor's subscriptions and releases both value sources; without it, the
	/// position and the digits source would keep calling into this card.
	/// </summary>
	public override void Dispose()
	{
		_position.Updated -= OnPositionUpdated;
		_depositAssetDigitsEagerValueSource.Invalidated -= OnDepositAssetDigitsChanged;
		_openDateTimeValueSource.Invalidated -= OnOpenDateTimeChanged;
		_openDateTimeValueSource.Dispose();
		DisposeLastUpdateDateTimeValueSource();
		base.Dispose();
	}
}
