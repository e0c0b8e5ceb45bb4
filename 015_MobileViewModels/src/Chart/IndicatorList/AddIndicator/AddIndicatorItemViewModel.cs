/*
 * An indicator list item that, once its base class reports the indicator as added, closes the
 * current screen through the close-screen service it was given. Every other constructor argument
 * goes unchanged to IndicatorItemViewModelBase, which holds the rest of the item's behavior.
 */
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public class AddIndicatorItemViewModel: IndicatorItemViewModelBase
{
    /// <summary>
    /// Kept only for the post-add hook below. The base class never sees this service.
    /// </summary>
    private readonly ICloseScreenService _closeScreenService;

    public AddIndicatorItemViewModel(IndicatorMetadata metadata, ISymbolContext symbolContext, IMainThreadIndicatorService mainThreadIndicatorService, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, ICloseScreenService closeScreenService, IIndicatorLimitService indicatorLimitService, IIndicatorAnalyticService indicatorAnalyticService, IRecentlyUsedIndicatorsService recentlyUsedIndicatorsService)
        : base(metadata, symbolContext, mainThreadIndicatorService, chartFramePeriodContext, chartJsonContext, indicatorLimitService, indicatorAnalyticService, recentlyUsedIndicatorsService)
    {
        _closeScreenService = closeScreenService;
    }

    /// <summary>
    /// Runs after the base class has added the indicator, so the screen is dismissed only once the
    /// add has gone through.
    /// </summary>
    protected override void OnIndicatorAdded() => _closeScreenService.Close();
}
