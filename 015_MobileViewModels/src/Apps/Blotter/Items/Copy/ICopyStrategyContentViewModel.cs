/*
 * Holds the strategy details shown inside a copy strategy card, raising property-change
 * notifications so bound views can refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Mobile.Domain.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy;

public interface ICopyStrategyContentViewModel : INotifyPropertyChanged
{
    EnvironmentType EnvironmentType { get; }

    string Account { get; }

    /// <summary>
    /// The rate and fee percentages are raw decimals, while the minimum investment and volume fee
    /// are preformatted strings.
    /// </summary>
    decimal AllTimeTwroiRate { get; }

    string MinInvestment { get; }

    /// <summary>
    /// A null percentage means no such fee is given.
    /// </summary>
    decimal? ManagementFeeInPercent { get; }

    decimal? PerformanceFeeInPercent { get; }

    string? VolumeFee { get; }

    IReadOnlyList<Roi> Rois { get; }
}
