using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;

/// <summary>
/// The indicators the user added lately, kept per trading account.
/// </summary>
public interface IRecentlyUsedIndicatorsService
{
    IRepositoryItems<IndicatorMetadata> Items { get; }

    /// <summary>
    /// Records that the indicator with this name was just added to a chart.
    /// </summary>
    void MarkAsUsed(string indicatorName);
}
