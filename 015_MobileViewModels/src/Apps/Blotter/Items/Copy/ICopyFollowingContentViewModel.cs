using System.Collections.Generic;
using System.ComponentModel;
using Mobile.Domain.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy;

/// <summary>
/// Body of a copy-following card: the strategy, its all-time return and ROI history, the copying
/// account and the amount invested (shown only where it applies).
/// </summary>
public interface ICopyFollowingContentViewModel : INotifyPropertyChanged
{
    EnvironmentType EnvironmentType { get; }

    decimal AllTimeTwroiRate { get; }

    IReadOnlyList<Roi> Rois { get; }

    bool IsRoiChartVisible { get; }

    string StrategyProviderName { get; }

    string CopyTradingAccount { get; }

    string CurrentInvestment { get; }

    bool IsCurrentInvestmentVisible { get; }
}
