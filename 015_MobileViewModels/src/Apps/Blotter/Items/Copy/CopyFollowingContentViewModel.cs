using System.Collections.Generic;
using Mobile.Domain.Account;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy;

/// <summary>
/// Body of a copy-following card, read once from the event info: the strategy, its return and ROI points, the copying
/// sub-account and the amount invested, shown when there is one.
/// </summary>
[Core.Container.Export(Core.Container.InstanceKind.Transient, typeof(ICopyFollowingContentViewModel))]
public sealed class CopyFollowingContentViewModel : ViewModel, ICopyFollowingContentViewModel
{
    public CopyFollowingContentViewModel(ICopyInvestmentEventInfo info, IMoneyFormatter moneyFormatter)
    {
        EnvironmentType = info.SubTraderAccount.GetEnvironmentTypeOrDefault(EnvironmentType.Real);
        AllTimeTwroiRate = info.AllTimeTwroiRate;
        Rois = info.Rois;
        StrategyProviderName = info.StrategyProviderName;
        CopyTradingAccount = info.SubTraderAccount.GetEnvironmentAndLoginFormatted();
        CurrentInvestment = moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(info.Amount, info.DepositCurrency, info.DepositCurrencyDigits);
        IsCurrentInvestmentVisible = info.Amount > 0;
    }

    public EnvironmentType EnvironmentType { get; }
    public decimal AllTimeTwroiRate { get; }
    public IReadOnlyList<Roi> Rois { get; }
    public bool IsRoiChartVisible => Rois.Count > 0;
    public string StrategyProviderName { get; }
    public string CopyTradingAccount { get; }
    public string CurrentInvestment { get; }
    public bool IsCurrentInvestmentVisible { get; }
}
