/*
 * Shows the trading account's balance, equity, gross profit and net profit as money strings,
 * converted from the deposit asset into the USD asset, along with the signs of the two profits.
 * Each value is a calculated field whose lambda reads the account sources and the current
 * exchanger, and event handlers call Refresh only on the fields whose inputs changed. The
 * exchanger is rebuilt whenever either asset provider's readiness changes, and it exists only
 * while both providers are ready. Its own change notifications refresh the four money strings.
 * While their inputs are not ready, the money strings fall back to empty text and the signs to
 * Neutral.
 */
using Core.Container;
using Core.Tools;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Controls.BalanceLine
{
	[Export(InstanceKind.SingleInstancePerContainer, typeof(IBalanceInUsdPageViewModel))]
	public class BalanceInUsdPageViewModel : ViewModel, IBalanceInUsdPageViewModel, IDeferExchangerChangedListener
	{
		private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
		private readonly ICalculatedField<string> _balance;
		private readonly IDeferExchangerFactory _deferExchangerFactory;
		private readonly IDepositAssetProvider _depositAssetProvider;
		private readonly ICalculatedField<string> _equity;
		private readonly ICalculatedField<string> _grossProfit;
		private readonly ICalculatedField<ProfitSign> _grossProfitSign;
		private readonly IMoneyFormatter _moneyFormatter;
		private readonly ICalculatedField<string> _netProfit;
		private readonly ICalculatedField<ProfitSign> _netProfitSign;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
		private readonly IUsdAssetProvider _usdAssetProvider;
		/// <summary>
		/// Owned by this instance: it stays null until both asset providers are ready, and it is
		/// disposed and replaced on each RefreshExchanger call and on Dispose.
		/// </summary>
		private IDeferExchanger _deferExchanger;

		public BalanceInUsdPageViewModel(IDepositAssetProvider depositAssetProvider, IUsdAssetProvider usdAssetProvider, ITradingAccountInfoRepository tradingAccountInfoRepository,
			IMoneyFormatter moneyFormatter, IAccountCalculatedInfoProvider accountCalculatedInfoProvider, IDeferExchangerFactory deferExchangerFactory)
		{
			ThreadAssert.IsMain();

			_depositAssetProvider = depositAssetProvider;
			_usdAssetProvider = usdAssetProvider;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_moneyFormatter = moneyFormatter;
			_accountCalculatedInfoProvider = accountCalculatedInfoProvider;
			_deferExchangerFactory = deferExchangerFactory;

			// A money value stays empty until an exchanger exists and the account info, the
			// deposit asset and the exchanger are all ready; then the deposit-currency amount is
			// exchanged into USD and formatted. Equity and both profits follow the same pattern.
			_balance = CalculatedFields.CreateCalculatedField(this, nameof(Balance), () => _deferExchanger == null
				? string.Empty
				: IsReadyToCalculateDepositRelatedValue()
					? FormatAsMoneyWithPrefix(_deferExchanger.Exchange(_tradingAccountInfoRepository.TradingAccountInfo.Balance))
					: string.Empty);

			_equity = CalculatedFields.CreateCalculatedField(this, nameof(Equity), () => _deferExchanger == null
				? string.Empty
				: IsReadyToCalculateDepositRelatedValue()
					? FormatAsMoneyWithPrefix(_deferExchanger.Exchange(_accountCalculatedInfoProvider.Equity))
					: string.Empty);

			_grossProfit = CalculatedFields.CreateCalculatedField(this, nameof(GrossProfit), () => _deferExchanger == null
				? string.Empty
				: IsReadyToCalculateDepositRelatedValue()
					? FormatAsMoneyWithPrefix(_deferExchanger.Exchange(_accountCalculatedInfoProvider.GrossProfit))
					: string.Empty);

			// Signs use the unconverted deposit-currency profit and need only the account
			// repository to be ready, so a sign can show while the money strings are still empty.
			_grossProfitSign = CalculatedFields.CreateCalculatedField(this, nameof(GrossProfitSign), () => _tradingAccountInfoRepository.IsReady
				? _accountCalculatedInfoProvider.GrossProfit.ToProfitSign()
				: ProfitSign.Neutral);

			_netProfit = CalculatedFields.CreateCalculatedField(this, nameof(NetProfit), () => _deferExchanger == null
				? string.Empty
				: IsReadyToCalculateDepositRelatedValue()
					? FormatAsMoneyWithPrefix(_deferExchanger.Exchange(_accountCalculatedInfoProvider.NetProfit))
					: string.Empty);

			_netProfitSign = CalculatedFields.CreateCalculatedField(this, nameof(NetProfitSign), () => _tradingAccountInfoRepository.IsReady
				? _accountCalculatedInfoProvider.NetProfit.ToProfitSign()
				: ProfitSign.Neutral);

			// Balance is read from TradingAccountInfo, so updates there refresh only Balance,
			// while account readiness refreshes every field. Calculated-info updates skip Balance
			// because Balance does not read that provider.
			_tradingAccountInfoRepository.TradingAccountInfo.Updated += RefreshBalance;
			_tradingAccountInfoRepository.IsReadyChanged += RefreshBalanceAndCalculatedProperties;
			_accountCalculatedInfoProvider.Updated += OnAccountCalculatedInfoProviderUpdated;
			// Deposit readiness is also checked by IsReadyToCalculateDepositRelatedValue, so after
			// the exchanger is rebuilt every field is refreshed. USD readiness only rebuilds the
			// exchanger, and a newly created exchanger refreshes the money strings itself.
			_depositAssetProvider.IsReadyChanged += OnDepositAssetIsReadyChanged;
			_usdAssetProvider.IsReadyChanged += RefreshExchanger;

			// The subscriptions are set up first; then the initial exchanger is built if both
			// assets are already ready.
			RefreshExchanger();
		}

		public string Balance => _balance.Value;

		public string Equity => _equity.Value;

		public string GrossProfit => _grossProfit.Value;

		public ProfitSign GrossProfitSign => _grossProfitSign.Value;

		public string NetProfit => _netProfit.Value;

		public ProfitSign NetProfitSign => _netProfitSign.Value;

		/// <summary>
		/// Runs from the exchanger's change event and right after a new exchanger is created. Only
		/// the four converted strings are refreshed, because the signs never read the exchanger.
		/// </summary>
		public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
		{
			_balance.Refresh();
			_equity.Refresh();
			_grossProfit.Refresh();
			_netProfit.Refresh();
		}

		private void OnDepositAssetIsReadyChanged()
		{
			RefreshExchanger();
			RefreshBalanceAndCalculatedProperties();
		}

		private void RefreshExchanger()
		{
			// The old exchanger is detached before it is disposed, so it cannot call back into
			// this view model. The field is cleared so that a failed readiness check below leaves
			// no exchanger behind.
			_deferExchanger?.ChangedEvent.RemoveListener(this);
			_deferExchanger?.Dispose();
			_deferExchanger = null;

			if (_usdAssetProvider.IsReady && _depositAssetProvider.IsReady)
			{
				_deferExchanger = _deferExchangerFactory.CreateExchanger(_depositAssetProvider.DepositAsset, _usdAssetProvider.UsdAsset);
				_deferExchanger.ChangedEvent.AddListener(this, true);
				// Refreshes the strings at once instead of waiting for the exchanger's first
				// change notification.
				OnDeferExchangerChanged(_deferExchanger);
			}
		}

		/// <summary>
		/// Uses the USD asset's display name and digit count. This is reached only when an
		/// exchanger exists, and building one required the USD asset to be ready.
		/// </summary>
		private string FormatAsMoneyWithPrefix(decimal balance) =>
			_moneyFormatter.FormatWithPrecisionAndGroupSeparatorAndPrefixAsSign(balance, _usdAssetProvider.UsdAsset.DisplayName, _usdAssetProvider.UsdAsset.Info.Digits);

		/// <summary>
		/// The exchanger must also report CanExchange, so a new exchanger that cannot convert yet
		/// still gives empty strings until its change event fires.
		/// </summary>
		private bool IsReadyToCalculateDepositRelatedValue() =>
			_tradingAccountInfoRepository.IsReady &&
			_depositAssetProvider.IsReady &&
			_deferExchanger != null &&
			_deferExchanger.CanExchange;

		private void RefreshBalanceAndCalculatedProperties()
		{
			RefreshBalance();
			RefreshCalculatedProperties();
		}

		private void RefreshBalance()
		{
			_balance.Refresh();
		}

		private void OnAccountCalculatedInfoProviderUpdated()
		{
			RefreshCalculatedProperties();
		}

		private void RefreshCalculatedProperties()
		{
			_equity.Refresh();
			_grossProfit.Refresh();
			_grossProfitSign.Refresh();
			_netProfit.Refresh();
			_netProfitSign.Refresh();
		}

		public override void Dispose()
		{
			// Detaches every handler attached in the constructor, then releases the exchanger the
			// same way RefreshExchanger does, before the base disposal.
			_tradingAccountInfoRepository.TradingAccountInfo.Updated -= RefreshBalance;
			_tradingAccountInfoRepository.IsReadyChanged -= RefreshBalanceAndCalculatedProperties;
			_accountCalculatedInfoProvider.Updated -= OnAccountCalculatedInfoProviderUpdated;
			_depositAssetProvider.IsReadyChanged -= OnDepositAssetIsReadyChanged;
			_usdAssetProvider.IsReadyChanged -= RefreshExchanger;
			_deferExchanger?.ChangedEvent.RemoveListener(this);
			_deferExchanger?.Dispose();
			_deferExchanger = null;

			base.Dispose();
		}
	}
}
