/*
 * Provides the credit amount, taken from the account's non-withdrawable bonus, as a money string
 * in the deposit asset, together with a flag saying whether it should be shown. Both values are
 * calculated fields, refreshed together whenever the account info or the deposit asset changes
 * readiness, or the account info is updated.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Controls.BalanceLine;

[Export(InstanceKind.NewObject, As = typeof(ICreditPageElementViewModel))]
public class CreditPageElementViewModel : ViewModel, ICreditPageElementViewModel
{
    private readonly ICalculatedField<string> _credit;
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly ICalculatedField<bool> _isCreditVisible;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    
    public CreditPageElementViewModel(
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IDepositAssetProvider depositAssetProvider,
        IMoneyFormatter moneyFormatter)
    {
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _depositAssetProvider = depositAssetProvider;
        _moneyFormatter = moneyFormatter;
        _credit = this.CreateCalculatedField(
            nameof(Credit), () =>
            {
                if (!CanGetCreditData())
                {
                    return string.Empty;
                }
                    
                // The null-forgiving Value is covered by the check above, which has already ruled
                // out a null bonus.
                return FormatAsMoneyWithPrefix(_tradingAccountInfoRepository.TradingAccountInfo.NonWithdrawableBonus!.Value);
            });
        // Visibility uses the same test as the text, so the element is shown whenever the credit
        // text is formatted rather than left empty.
        _isCreditVisible = this.CreateCalculatedField(nameof(IsCreditVisible), CanGetCreditData);
        _tradingAccountInfoRepository.IsReadyChanged += UpdateState;
        _depositAssetProvider.IsReadyChanged += UpdateState;
        _tradingAccountInfoRepository.TradingAccountInfo.Updated += UpdateState;
    }

    public string Credit => _credit.Value;
    public bool IsCreditVisible => _isCreditVisible.Value;

    private bool CanGetCreditData()
    {
        // True only when the account info is ready, the bonus is neither null nor zero, and the
        // deposit asset is ready. For example, a bonus of 0 hides the element and gives an empty
        // string, while any nonzero value, including a negative one, shows it.
        return _tradingAccountInfoRepository is
               {
                   IsReady: true,
                   TradingAccountInfo.NonWithdrawableBonus: not null and not 0,
                   
               } && _depositAssetProvider.IsReady;
    }

    private void UpdateState()
    {
        _credit.Refresh();
        _isCreditVisible.Refresh();
    }
    
    private string FormatAsMoneyWithPrefix(decimal balance) => _moneyFormatter.FormatWithPrecisionAndGroupSeparatorAndPrefixAsSign(
        balance, _depositAssetProvider.DepositAsset.DisplayName, _depositAssetProvider.DepositAsset.Info.Digits);

    /// <summary>
    /// Removes the three handlers added in the constructor.
    /// </summary>
    public override void Dispose()
    {
        _tradingAccountInfoRepository.IsReadyChanged -= UpdateState;
        _depositAssetProvider.IsReadyChanged -= UpdateState;
        _tradingAccountInfoRepository.TradingAccountInfo.Updated -= UpdateState;
        base.Dispose();
    }
}
