/*
 * Supplies the current trading account's margin figures as display strings: stop-out level and
 * margin level as percentages, and free margin and used margin as money in the deposit asset. Each
 * value is a calculated field. Account updates, used-margin changes, calculated-info updates and
 * readiness changes each refresh only the fields that depend on them. The constructor subscribes
 * first and then refreshes every field once.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Controls.BalanceLine;

[Export(InstanceKind.NewObject, As = typeof(IFreeMarginPageViewModel))]
public class FreeMarginPageViewModel : ViewModel, IFreeMarginPageViewModel
{
    private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly ICalculatedField<string> _freeMarginField;
    private readonly ICalculatedField<string> _marginLevelField;
    private readonly ICalculatedField<string> _marginStopoutLevelField;
    private readonly ICalculatedField<string> _marginUsedField;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public FreeMarginPageViewModel(
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IDepositAssetProvider depositAssetProvider,
        IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
        IMoneyFormatter moneyFormatter)
    {
        ThreadAssert.IsMain();

        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _depositAssetProvider = depositAssetProvider;
        _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
        _moneyFormatter = moneyFormatter;

        // Uses the standard n format followed by a percent sign, so a stop-out level of 50 reads
        // 50.00% under a culture with two default decimals. The field is empty until the account
        // info is ready.
        _marginStopoutLevelField = this.CreateCalculatedField(
            nameof(MarginStopoutLevel), () => _tradingAccountInfoRepository.IsReady
                ? $"{_tradingAccountInfoRepository.TradingAccountInfo.MarginStopoutLevel:n}%" : "");
        // Free margin and used margin are formatted with the deposit asset, so both sources must
        // be ready; otherwise the fields are empty.
        _freeMarginField = this.CreateCalculatedField(
            nameof(FreeMargin), () => _tradingAccountInfoRepository.IsReady && _depositAssetProvider.IsReady
                ? FormatAsMoneyWithPrefix(_accountCalculatedInfoProvider.FreeMargin) : "");
        _marginUsedField = this.CreateCalculatedField(
            nameof(MarginUsed), () => _tradingAccountInfoRepository.IsReady && _depositAssetProvider.IsReady
                ? FormatAsMoneyWithPrefix(_tradingAccountInfoRepository.TradingAccountInfo.UsedMargin) : "");
        _marginLevelField = this
            .CreateCalculatedField(nameof(MarginLevel), CalculateMarginLevel);
        // Each event goes to its own refresh, so for example a used-margin change does not
        // recompute the stop-out level.
        _tradingAccountInfoRepository.TradingAccountInfo.Updated += RefreshMarginStopoutLevel;
        _tradingAccountInfoRepository.TradingAccountInfo.UsedMarginChanged += RefreshMarginUsed;
        // Readiness changes of either source refresh all four fields.
        _tradingAccountInfoRepository.IsReadyChanged += UpdateProperties;
        _accountCalculatedInfoProvider.Updated += UpdateCalculatedProperties;
        _depositAssetProvider.Ready += UpdateProperties;
        // Refreshes all fields once now, so the values reflect sources that became ready before
        // these subscriptions were made.
        UpdateProperties();
    }

    public string MarginStopoutLevel => _marginStopoutLevelField.Value;
    public string FreeMargin => _freeMarginField.Value;
    public string MarginUsed => _marginUsedField.Value;
    public string MarginLevel => _marginLevelField.Value;

    private string FormatAsMoneyWithPrefix(decimal margin) => _moneyFormatter.FormatWithPrecisionAndGroupSeparatorAndPrefixAsSign(
        margin, _depositAssetProvider.DepositAsset.DisplayName, _depositAssetProvider.DepositAsset.Info.Digits);

    private void UpdateProperties()
    {
        RefreshMarginStopoutLevel();
        RefreshMarginUsed();
        UpdateCalculatedProperties();
    }

    private void UpdateCalculatedProperties()
    {
        _freeMarginField.Refresh();
        _marginLevelField.Refresh();
    }

    private void RefreshMarginStopoutLevel() => _marginStopoutLevelField.Refresh();
    private void RefreshMarginUsed() => _marginUsedField.Refresh();

    /// <summary>
    /// Needs only the account info. A null margin level yields the localized NA text; otherwise the
    /// value is formatted like the stop-out level, so 250 gives 250.00%.
    /// </summary>
    private string CalculateMarginLevel()
    {
        if(!_tradingAccountInfoRepository.IsReady) return "";
            
        return _accountCalculatedInfoProvider.MarginLevel == null ? NA : $"{_accountCalculatedInfoProvider.MarginLevel:n}%";
    }

    /// <summary>
    /// Removes the five handlers added in the constructor.
    /// </summary>
    public override void Dispose()
    {
        _tradingAccountInfoRepository.TradingAccountInfo.Updated -= RefreshMarginStopoutLevel;
        _tradingAccountInfoRepository.TradingAccountInfo.UsedMarginChanged -= RefreshMarginUsed;
        _tradingAccountInfoRepository.IsReadyChanged -= UpdateProperties;
        _accountCalculatedInfoProvider.Updated -= UpdateCalculatedProperties;
        _depositAssetProvider.Ready -= UpdateProperties;
        base.Dispose();
    }
}
