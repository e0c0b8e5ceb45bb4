/*
 * Exposes the account's balance, equity, gross profit and net profit as money strings in the
 * deposit asset, plus the sign of each profit, for a balance page. Each value is a calculated
 * field that is recomputed when Refresh is called, and the constructor wires account,
 * calculated-info and deposit-asset events to the matching refreshes. Until the needed sources
 * report ready, strings are empty and signs are Zero. The page creates a credit element view
 * model, owns it, and disposes it together with its own subscriptions.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.CreateAccount;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Instrumentation.Formatting;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Controls.BalanceLine;

/// <summary>
/// With a NewObject export, each resolution gets a fresh instance with its own event subscriptions,
/// which Dispose must remove.
/// </summary>
[Export(InstanceKind.NewObject, As = typeof(IBalancePageViewModel))]
public class BalancePageViewModel : ViewModel, IBalancePageViewModel
{
    private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
    private readonly ICalculatedField<string> _balance;
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly ICalculatedField<string> _equity;
    private readonly ICalculatedField<string> _grossProfit;
    private readonly ICalculatedField<ProfitSign> _grossProfitSign;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly ICalculatedField<string> _netProfit;
    private readonly ICalculatedField<ProfitSign> _netProfitSign;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public BalancePageViewModel(
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IDepositAssetProvider depositAssetProvider,
        IMoneyFormatter moneyFormatter,
        IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
        Func<ICreditPageElementViewModel> creditPageElementViewModelFactory)
    {
        ThreadAssert.IsMain();

        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _depositAssetProvider = depositAssetProvider;
        _moneyFormatter = moneyFormatter;
        _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
        // Money strings need both the account info and the deposit asset to be ready, because
        // formatting reads the deposit asset's display name and digits. Until then the field holds
        // an empty string.
        _balance = this.CreateCalculatedField(
            nameof(Balance), () => IsReadyForCalculateDepositRelatedValue()
                ? FormatAsMoneyWithPrefix(_tradingAccountInfoRepository.TradingAccountInfo.Balance)
                : "");

        _equity = this.CreateCalculatedField(
            nameof(Equity), () => IsReadyForCalculateDepositRelatedValue()
                ? FormatAsMoneyWithPrefix(_accountCalculatedInfoProvider.Equity)
                : "");
        _grossProfit = this.CreateCalculatedField(
            nameof(GrossProfit), () => IsReadyForCalculateDepositRelatedValue()
                ? FormatAsMoneyWithPrefix(_accountCalculatedInfoProvider.GrossProfit)
                : "");
        // Signs need only the account info to be ready, since no formatting is involved; before
        // that the sign is Zero.
        _grossProfitSign = this.CreateCalculatedField(
            nameof(GrossProfitSign), () => _tradingAccountInfoRepository.IsReady
                ? _accountCalculatedInfoProvider.GrossProfit.ToProfitSign()
                : ProfitSign.Zero);
        _netProfit = this.CreateCalculatedField(
            nameof(NetProfit), () => IsReadyForCalculateDepositRelatedValue()
                ? FormatAsMoneyWithPrefix(_accountCalculatedInfoProvider.NetProfit)
                : "");
        _netProfitSign = this.CreateCalculatedField(
            nameof(NetProfitSign), () => _tradingAccountInfoRepository.IsReady
                ? _accountCalculatedInfoProvider.NetProfit.ToProfitSign()
                : ProfitSign.Zero);
        // Account info updates refresh only the balance; equity and profits follow the
        // calculated-info provider instead.
        _tradingAccountInfoRepository.TradingAccountInfo.Updated += RefreshBalance;
        // A readiness change of either the account info or the deposit asset can flip every field
        // between empty and formatted, so all six fields are refreshed.
        _tradingAccountInfoRepository.IsReadyChanged += RefreshBalanceAndCalculatedProperties;
        _accountCalculatedInfoProvider.Updated += OnAccountCalculatedInfoProviderUpdated;
        _depositAssetProvider.Ready += RefreshBalanceAndCalculatedProperties;

        // Created through the factory and owned by this page, which disposes it in Dispose.
        CreditPageElementViewModelForAndroid = creditPageElementViewModelFactory();
    }

    public string Balance => _balance.Value;
    public string Equity => _equity.Value;
    public string GrossProfit => _grossProfit.Value;
    public ProfitSign GrossProfitSign => _grossProfitSign.Value;
    public string NetProfit => _netProfit.Value;
    public ProfitSign NetProfitSign => _netProfitSign.Value;
    public ICreditPageElementViewModel CreditPageElementViewModelForAndroid { get; }

    /// <summary>
    /// Example: 1234.5 in a deposit asset with 2 digits is formatted with that precision, a group
    /// separator and the asset name as a prefix. The exact text depends on the formatter.
    /// </summary>
    private string FormatAsMoneyWithPrefix(decimal balance) => _moneyFormatter.FormatWithPrecisionAndGroupSeparatorAndPrefixAsSign(
        balance, _depositAssetProvider.DepositAsset.DisplayName, _depositAssetProvider.DepositAsset.Info.Digits);

    private bool IsReadyForCalculateDepositRelatedValue()
    {
        return _tradingAccountInfoRepository.IsReady && _depositAssetProvider.IsReady;
    }

    private void RefreshBalanceAndCalculatedProperties()
    {
        _balance.Refresh();
        RefreshCalculatedProperties();
    }

    private void RefreshBalance() => _balance.Refresh();
    private void OnAccountCalculatedInfoProviderUpdated() => RefreshCalculatedProperties();

    /// <summary>
    /// Refreshes the five values derived from the calculated-info provider and leaves the balance
    /// alone.
    /// </summary>
    private void RefreshCalculatedProperties()
    {
        _equity.Refresh();
        _grossProfit.Refresh();
        _grossProfitSign.Refresh();
        _netProfit.Refresh();
        _netProfitSign.Refresh();
    }

    /// <summary>
    /// Detaches all four handlers and disposes the owned credit element before the base disposal
    /// runs.
    /// </summary>
    public override void Dispose()
    {
        _tradingAccountInfoRepository.TradingAccountInfo.Updated -= RefreshBalance;
        _tradingAccountInfoRepository.IsReadyChanged -= RefreshBalanceAndCalculatedProperties;
        _accountCalculatedInfoProvider.Updated -= OnAccountCalculatedInfoProviderUpdated;
        _depositAssetProvider.Ready -= RefreshBalanceAndCalculatedProperties;
        CreditPageElementViewModelForAndroid.Dispose();
        base.Dispose();
    }
}
