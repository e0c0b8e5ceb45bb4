/*
 * Shows the profit one position has already realised. InitializeAsync fetches the position's
 * details once, sums its closing deals into a private RealizedValues record, and then, on the main
 * thread, stores the record and raises change for every property. Each money property formats its
 * sum with the deposit asset's digits, and shows a dash while nothing is stored. It subscribes to
 * the digits source and to the account info in the constructor, and Dispose removes both handlers,
 * so Dispose must be called.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Deals;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details;

/// <summary>
/// Profit the position has already realised: the sums over its closing deals (partial closes),
/// loaded once from the server. Every value is a dash until the load succeeds.
/// </summary>
public sealed class PositionDetailsProfitCardViewModel : ViewModel, IPositionDetailsProfitCardViewModel
{
	/// <summary>
	/// Shown for every money value while _realized is null: before the load ends, and for good if
	/// the load was cancelled or did not return Ok.
	/// </summary>
	private const string Dash = "—";

	private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsEagerValueSource;
	private readonly IMainThreadDispatcher _mainThreadDispatcher;
	private readonly IMoneyFormatter _moneyFormatter;
	private readonly IPosition _position;
	private readonly IPositionDetailsService _positionDetailsService;
	private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
	/// <summary>
	/// Null until a successful load. It is written only inside the main-thread callback of
	/// InitializeAsync, and the getters read it to choose between a sum and the dash.
	/// </summary>
	private RealizedValues? _realized;

	public PositionDetailsProfitCardViewModel(IPosition position,
		IPositionDetailsService positionDetailsService,
		IMoneyFormatter moneyFormatter,
		IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource,
		IBuildConfiguration buildConfiguration,
		ITradingAccountInfoRepository tradingAccountInfoRepository,
		IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
		IMainThreadDispatcher mainThreadDispatcher)
	{
		_position = position;
		_positionDetailsService = positionDetailsService;
		_moneyFormatter = moneyFormatter;
		_depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
		_tradingAccountInfoRepository = tradingAccountInfoRepository;
		_mainThreadDispatcher = mainThreadDispatcher;
		// Read once here, so commission visibility is fixed for the life of this instance. It is
		// false when the build configuration's broker flag is set.
		IsCommissionsVisible = !buildConfiguration.IsElronexBroker;
		RealizedSwapsTitle = brokerSpecificStringsProvider.RealizedSwaps;
		RealizedPLCaption = MobileStrings.RealisedNetPnLShort;

		// A new digit count changes the formatting of every money value, so all properties are
		// raised, not just one.
		_depositAssetDigitsEagerValueSource.Invalidated += RaiseAllPropertiesChanged;
		// Only swap visibility depends on the account info, so its handler raises just
		// IsSwapVisible.
		_tradingAccountInfoRepository.TradingAccountInfo.Updated += OnTradingAccountUpdated;
	}

	public string GrossProfit => Format(_realized?.GrossProfit);

	public string Swap => Format(_realized?.Swap);

	public string BrokerCommission => Format(_realized?.BrokerCommission);

	public string PartnerCommission => Format(_realized?.PartnerCommission);

	public string FollowerCommission => Format(_realized?.FollowerCommission);

	public string TotalCommission => Format(_realized?.TotalCommission);

	public string NetProfit => Format(_realized?.NetProfit);

	public bool IsCommissionsVisible { get; }

	/// <summary>
	/// Read live from the repository on every get, so OnTradingAccountUpdated only has to raise the
	/// change.
	/// </summary>
	public bool IsSwapVisible => !_tradingAccountInfoRepository.TradingAccountInfo.IsSwapFree;

	public string RealizedSwapsTitle { get; }

	public string RealizedPLCaption { get; }

	public async Task InitializeAsync(IPublicCancellationToken publicCancellationToken)
	{
		var result = await _positionDetailsService.GetPositionDetailsAsync(_position.Id, publicCancellationToken);
		// Cancellation is checked after the await because the owning tab can cancel while the
		// request runs. In that case, or on any result other than Ok, _realized stays null and
		// every value keeps showing the dash.
		if (publicCancellationToken.IsCanceled || result is not Ok<IPositionDetails> ok)
			return;

		// The sums are computed before dispatching, so only the assignment and the notification
		// run on the main thread.
		var realized = RealizedValues.From(ok.Value);
		await _mainThreadDispatcher.RunAsyncOnMainThread(() =>
		{
			_realized = realized;
			RaiseAllPropertiesChanged();
		});
	}

	/// <summary>
	/// A null value gives the dash. Otherwise the formatter gets the value and the current digit
	/// count, for example 12.5 with 2 digits, and the count is read on every call.
	/// </summary>
	private string Format(decimal? value) =>
		value == null ? Dash : _moneyFormatter.FormatWithPrecision(value.Value, _depositAssetDigitsEagerValueSource.Value);

	private void OnTradingAccountUpdated() => RaisePropertyChanged(nameof(IsSwapVisible));

	/// <summary>
	/// Removes exactly the two handlers the constructor added, before the base dispose.
	/// </summary>
	public override void Dispose()
	{
		_depositAssetDigitsEagerValueSource.Invalidated -= RaiseAllPropertiesChanged;
		_tradingAccountInfoRepository.TradingAccountInfo.Updated -= OnTradingAccountUpdated;
		base.Dispose();
	}

	/// <summary>
	/// Immutable sums over the closing deals. TotalCommission is derived, not stored.
	/// </summary>
	private sealed record RealizedValues(decimal GrossProfit, decimal Swap, decimal BrokerCommission, decimal PartnerCommission,
		decimal FollowerCommission, decimal NetProfit)
	{
		/// <summary>
		/// For example, broker 1.5 plus partner 0.5 plus follower 0 gives 2.0.
		/// </summary>
		public decimal TotalCommission => BrokerCommission + PartnerCommission + FollowerCommission;

		public static RealizedValues From(IPositionDetails details)
		{
			// Only deals with ClosePositionDetails count, and other deals are skipped. The list is
			// materialised so the filter runs once for the six sums. When no deal qualifies, every
			// sum is 0, so a position never partly closed shows zeros, not dashes.
			var closingDeals = details.Deals.Where(deal => deal.ClosePositionDetails != null).ToList();
			// The broker commission comes from ClosePositionDetails.Commission, while the net
			// profit is summed from each deal's own NetProfit. For example, two closing deals with
			// gross 10 and -4 give a GrossProfit of 6.
			return new RealizedValues(closingDeals.Sum(deal => deal.ClosePositionDetails.GrossProfit),
				closingDeals.Sum(deal => deal.ClosePositionDetails.Swap),
				closingDeals.Sum(deal => deal.ClosePositionDetails.Commission),
				closingDeals.Sum(deal => deal.ClosePositionDetails.PartnerCommission),
				closingDeals.Sum(deal => deal.ClosePositionDetails.FollowerCommission),
				closingDeals.Sum(deal => deal.NetProfit));
		}
	}
}
