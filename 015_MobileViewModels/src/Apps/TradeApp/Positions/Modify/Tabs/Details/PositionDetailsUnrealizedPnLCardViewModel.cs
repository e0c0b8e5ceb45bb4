/*
 * Shows the money figures for one position: swap, gross and net profit, each commission kind,
 * total commission and the P&L conversion fee. Every figure is formatted with the deposit asset's
 * digit count. A dash appears while the position is New or a value is missing. Position updates,
 * recalculations and profit changes recompute everything on the main thread. A digit change redoes
 * the commissions and the fee, deposit-asset readiness redoes the fee, and an account update
 * refreshes swap visibility. Dispose removes every subscription made in the constructor.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Trade;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trade.Calculations;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details;

public sealed class PositionDetailsUnrealizedPnLCardViewModel : ViewModel, IPositionDetailsUnrealizedPnLCardViewModel
{
	private const string Dash = "—";

	private readonly IThreadSafeField<string> _brokerCommissionField;

	/// <summary>
	/// Applied to each commission before it is formatted. A broker commission of 1.5 with
	/// multiplier 2 is formatted as 3 at the deposit precision.
	/// </summary>
	private readonly int _commissionMultiplier;

	private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsEagerValueSource;

	private readonly IDepositAssetProvider _depositAssetProvider;

	private readonly IThreadSafeField<string> _followerCommissionField;

	private readonly ICalculatedField<string> _grossProfitField;

	private readonly ICalculatedField<bool> _isSwapVisibleField;

	private readonly IMoneyFormatter _moneyFormatter;

	private readonly ICalculatedField<string> _netProfitField;

	private readonly IThreadSafeField<string> _partnerCommissionField;

	private readonly IThreadSafeField<string> _pnlConversionFeeField;

	private readonly IPosition _position;

	private readonly IProfitCalculationService _profitCalculationService;

	private readonly ICalculatedField<string> _swapField;

	private readonly IThreadSafeField<string> _totalCommissionsField;

	private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

	public string TotalCommission
	{
		get
		{
			return _totalCommissionsField.Get();
		}
		private set
		{
			_totalCommissionsField.Set(value, "TotalCommission");
		}
	}

	/// <summary>
	/// Read on every format call, so new digits take effect at the next refresh of each field.
	/// </summary>
	private int Digits => _depositAssetDigitsEagerValueSource.Value;

	public string UnrealizedSwapsTitle { get; }

	/// <summary>
	/// Fixed at construction from the build configuration. It never changes afterward.
	/// </summary>
	public bool IsCommissionsVisible { get; }

	public bool IsSwapVisible => _isSwapVisibleField.Value;

	public string Swap => _swapField.Value;

	public string NetProfit => _netProfitField.Value;

	public string GrossProfit => _grossProfitField.Value;

	public string PnlConversionFee
	{
		get
		{
			return _pnlConversionFeeField.Get();
		}
		private set
		{
			_pnlConversionFeeField.Set(value, "PnlConversionFee");
		}
	}

	public string BrokerCommission
	{
		get
		{
			return _brokerCommissionField.Get();
		}
		private set
		{
			_brokerCommissionField.Set(value, "BrokerCommission");
		}
	}

	public string PartnerCommission
	{
		get
		{
			return _partnerCommissionField.Get();
		}
		private set
		{
			_partnerCommissionField.Set(value, "PartnerCommission");
		}
	}

	public string FollowerCommission
	{
		get
		{
			return _followerCommissionField.Get();
		}
		private set
		{
			_followerCommissionField.Set(value, "FollowerCommission");
		}
	}

	public PositionDetailsUnrealizedPnLCardViewModel(IPosition position, int commissionMultiplier, IMoneyFormatter moneyFormatter, IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource, IDepositAssetProvider depositAssetProvider, IBuildConfiguration buildConfiguration, ITradingAccountInfoRepository tradingAccountInfoRepository, IBrokerSpecificStringsProvider brokerSpecificStringsProvider, IProfitCalculationService profitCalculationService)
	{
		_moneyFormatter = moneyFormatter;
		_depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
		_depositAssetProvider = depositAssetProvider;
		_position = position;
		_commissionMultiplier = commissionMultiplier;
		_tradingAccountInfoRepository = tradingAccountInfoRepository;
		_profitCalculationService = profitCalculationService;
		// Every text field starts as a dash. UpdateProperties at the end of the constructor fills
		// in the real values.
		_brokerCommissionField = ThreadSafeFields.CreateMutable<string>(this, "—");
		_partnerCommissionField = ThreadSafeFields.CreateMutable<string>(this, "—");
		_followerCommissionField = ThreadSafeFields.CreateMutable<string>(this, "—");
		_totalCommissionsField = ThreadSafeFields.CreateMutable<string>(this, "—");
		_pnlConversionFeeField = ThreadSafeFields.CreateMutable<string>(this, "—");
		_swapField = CalculatedFields.CreateCalculatedField<string>(this, "Swap", () => FormatMoney(_position.Swap), "—");
		_grossProfitField = CalculatedFields.CreateCalculatedField<string>(this, "GrossProfit", () => FormatMoney(_position.Profits.GrossProfit), "—");
		_netProfitField = CalculatedFields.CreateCalculatedField<string>(this, "NetProfit", () => FormatMoney(_position.Profits.NetProfit), "—");
		IsCommissionsVisible = !buildConfiguration.IsElronexBroker;
		// Swap is shown only while the account is not swap-free. It is refreshed only when the
		// account info raises Updated.
		_isSwapVisibleField = CalculatedFields.CreateCalculatedField<bool>(this, "IsSwapVisible", () => !_tradingAccountInfoRepository.TradingAccountInfo.IsSwapFree);
		UnrealizedSwapsTitle = brokerSpecificStringsProvider.UnrealizedSwaps;
		// Subscriptions are made before UpdateProperties, so the first real values are computed
		// after all handlers are in place.
		_depositAssetDigitsEagerValueSource.Invalidated += OnDepositAssetDigitsChanged;
		_depositAssetProvider.IsReadyChanged += OnDepositAssetProviderIsReadyChanged;
		_position.Updated += OnPositionUpdated;
		_position.Recalculated += OnPositionRecalculated;
		_position.ProfitChanged += OnPositionProfitsChanged;
		_tradingAccountInfoRepository.TradingAccountInfo.Updated += OnTradingAccountUpdated;
		UpdateProperties();
	}

	/// <summary>
	/// Asserts the main thread. All three position event handlers route here, so those events are
	/// expected on the main thread.
	/// </summary>
	private void UpdateProperties()
	{
		ThreadAssert.IsMain();
		_swapField.Refresh();
		_grossProfitField.Refresh();
		_netProfitField.Refresh();
		UpdateCommissions(_position.Commissions);
	}

	private void OnPositionProfitsChanged()
	{
		UpdateProperties();
	}

	private void OnPositionRecalculated(IPosition obj)
	{
		UpdateProperties();
	}

	private void OnPositionUpdated(IPosition obj)
	{
		UpdateProperties();
	}

	/// <summary>
	/// Status New gives a dash even when a value exists. A null value also gives a dash. Otherwise
	/// the value is formatted with the current deposit digits.
	/// </summary>
	private string FormatMoney(decimal? number)
	{
		if (_position.Status != PositionStatus.New && number.HasValue)
		{
			return _moneyFormatter.FormatWithPrecision(number.Value, Digits);
		}
		return "—";
	}

	private void OnTradingAccountUpdated()
	{
		_isSwapVisibleField.Refresh();
	}

	/// <summary>
	/// Each commission is scaled by the multiplier and formatted. The fee is then recomputed, so
	/// the fee always follows any commission refresh.
	/// </summary>
	private void UpdateCommissions(Commissions commissions)
	{
		BrokerCommission = FormatMoney(_commissionMultiplier * commissions.BrokerCommission);
		PartnerCommission = FormatMoney(_commissionMultiplier * commissions.PartnerCommission);
		FollowerCommission = FormatMoney(_commissionMultiplier * commissions.CopyTradingCommission);
		TotalCommission = FormatMoney(_commissionMultiplier * commissions.TotalCommission);
		UpdatePnlConversionFee();
	}

	/// <summary>
	/// The fee needs the deposit asset, so it shows a dash until the provider is ready. It is
	/// computed from the quote asset, the deposit asset, the gross profit and the position's fee
	/// rate.
	/// </summary>
	private void UpdatePnlConversionFee()
	{
		if (_depositAssetProvider.IsReady)
		{
			PnlConversionFee = FormatMoney(_profitCalculationService.CalculatePnlConversionFee(_position.Symbol.QuoteAsset, _depositAssetProvider.DepositAsset, _position.Profits.GrossProfit, _position.PnlConversionFeeRate));
		}
		else
		{
			PnlConversionFee = "—";
		}
	}

	private void OnDepositAssetProviderIsReadyChanged()
	{
		UpdatePnlConversionFee();
	}

	/// <summary>
	/// A digit change reformats the commissions and the fee only. Swap and the profit fields pick
	/// up the new digits on the next position event.
	/// </summary>
	private void OnDepositAssetDigitsChanged()
	{
		UpdateCommissions(_position.Commissions);
	}

	/// <summary>
	/// Unsubscribes every handler attached in the constructor, including the account-info handler,
	/// before disposing the mutable fields.
	/// </summary>
	public override void Dispose()
	{
		_position.Updated -= OnPositionUpdated;
		_position.Recalculated -= OnPositionRecalculated;
		_position.ProfitChanged -= OnPositionProfitsChanged;
		_depositAssetProvider.IsReadyChanged -= OnDepositAssetProviderIsReadyChanged;
		_depositAssetDigitsEagerValueSource.Invalidated -= OnDepositAssetDigitsChanged;
		_tradingAccountInfoRepository.TradingAccountInfo.Updated -= OnTradingAccountUpdated;
		_brokerCommissionField.Dispose();
		_partnerCommissionField.Dispose();
		_followerCommissionField.Dispose();
		_totalCommissionsField.Dispose();
		_pnlConversionFeeField.Dispose();
		base.Dispose();
	}
}
