/*
 * Builds the price-to-pixel Y transformation of the main chart panel. With tick volume on, only
 * 80% of the height is used for prices, and the bottom margin is dropped. Otherwise, 5% margins of
 * the content height sit both above and below the prices. Before returning, it initialises the Y
 * transformation of each non-overlay indicator from that indicator's own range and the visible
 * main range.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Services;

[Export(InstanceKind.InstancePerDependency, typeof(IMainPanelYTransformationCalculationService))]
public class MainPanelYTransformationCalculationService : IMainPanelYTransformationCalculationService
{
    private const double TickVolumeYAxisOffsetRatio = 0.2;
    private const double YAxisOffSetRatio = 0.05;

    private readonly IChartContext _chartContext;
    private readonly IIndicatorPanelMinMaxProvider _indicatorPanelMinMaxProvider;
    private readonly IMainPanelVisibleMinMaxProvider _visibleMinMaxProvider;
    private readonly IYTransformationCalculationService _yTransformationCalculationService;

    public MainPanelYTransformationCalculationService(IChartContext chartContext,
        Func<IChartContext, IMainPanelVisibleMinMaxProvider> visibleMinMaxProviderFactory,
        IYTransformationCalculationService yTransformationCalculationService,
        IIndicatorPanelMinMaxProvider indicatorPanelMinMaxProvider)
    {
        _chartContext = chartContext;
        _yTransformationCalculationService = yTransformationCalculationService;
        _indicatorPanelMinMaxProvider = indicatorPanelMinMaxProvider;
        _visibleMinMaxProvider = visibleMinMaxProviderFactory(_chartContext);
    }

    public IYTransformation Calculate(IMainPanelViewModel mainPanelViewModel, double heightInPixels)
    {
        // Tick Volume（ChartTickVolumeOptionContextが有効）の場合、Y軸オフセットを大きくする
        var isTickVolume = _chartContext.ThreadSafeChartContext.ChartTickVolumeOptionContext.UiThreadValue;
        // Example: a height of 500 with tick volume gives content 400, top offset 20 and bottom
        // offset 0. Without tick volume it gives content 500 and offsets of 25 each.
        var offsetRatio = isTickVolume ? TickVolumeYAxisOffsetRatio : 0.0;
        var contentHeightInPixels = heightInPixels * (1.0 - offsetRatio);

        // When there are no bars or no usable height, the default transformation is returned and
        // indicator transformations are left untouched.
        if (_chartContext.UIThreadDataManager.RecordCount == 0 || contentHeightInPixels <= 0)
        {
            return YTransformation.Default();
        }

        var visibleMinMax = _visibleMinMaxProvider.Calculate();
        var topOffset = contentHeightInPixels * YAxisOffSetRatio;
        var bottomOffset = isTickVolume ? 0 : topOffset;

        // まずメインパネルとしてインジケーターを含めないの最大値・最小値で計算
        if (visibleMinMax.HasValue)
        {
            // Indicators are only initialised when a main range exists. When it is null, the
            // shared service below returns the default transformation.
            foreach (var indicatorInstance in mainPanelViewModel.IndicatorInstances)
            {
                if (indicatorInstance.Settings.Metadata.IsOverlay)
                {
                    continue; // オーバーレイの場合は無視
                }

                var indicatorPanelMinMax =
                    _indicatorPanelMinMaxProvider.TryToCalculate(mainPanelViewModel, indicatorInstance);
                if (indicatorPanelMinMax.HasValue)
                {
                    // An indicator whose range cannot be computed keeps whatever transformation it
                    // already had.
                    indicatorInstance.YTransformation.Init(indicatorPanelMinMax.Value, visibleMinMax.Value);
                }
            }
        }

        return _yTransformationCalculationService.Calculate(visibleMinMax, contentHeightInPixels, topOffset,
            bottomOffset);
    }

    public void Dispose()
    {
        // Disposes the provider created in the constructor, which in turn disposes its position
        // provider.
        _visibleMinMaxProvider.Dispose();
    }
}
