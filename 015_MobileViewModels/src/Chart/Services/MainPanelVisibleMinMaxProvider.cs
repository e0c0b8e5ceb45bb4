/*
 * Computes the vertical price range the main panel must show by merging three ranges read on the
 * UI thread. The first is the high/low (or close) of the visible bars. The second is the last
 * known range of the chart's position prices. The third is the bid/ask, which is only supplied
 * while the chart sits at the newest bar. Each part comes from a provider built from the chart
 * context by an injected factory in the constructor. Calculate returns null when none of the parts
 * has a value.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.DataManager;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Services;

[Export(InstanceKind.InstancePerDependency, typeof(IMainPanelVisibleMinMaxProvider))]
public class MainPanelVisibleMinMaxProvider : IMainPanelVisibleMinMaxProvider
{
    private readonly IUIThreadPositionMinMaxProvider _positionMinMaxProvider;
    private readonly IPriceGraphVisibleMinMaxProvider _priceGraphVisibleMinMaxProvider;
    private readonly ISpotMinMaxProvider _spotMinMaxProvider;
    private readonly IViewPort _viewPort;

    public MainPanelVisibleMinMaxProvider(IChartContext chartContext,
        Func<IUIThreadReadOnlyDataManager, IThreadSafeChartContext, IPriceGraphVisibleMinMaxProvider>
            priceGraphVisibleMinMaxProviderFactory,
        Func<IChartContext, IUIThreadPositionMinMaxProvider> positionMinMaxProviderFactory,
        Func<IChartContext, ISpotMinMaxProvider> spotMinMaxProviderFactory)
    {
        _viewPort = chartContext.ViewPort;
        _priceGraphVisibleMinMaxProvider = priceGraphVisibleMinMaxProviderFactory(chartContext.UIThreadDataManager,
            chartContext.ThreadSafeChartContext);
        _positionMinMaxProvider = positionMinMaxProviderFactory(chartContext);
        _spotMinMaxProvider = spotMinMaxProviderFactory(chartContext);
    }

    public MinMax? Calculate()
    {
        ThreadAssert.IsUI();
        // The scan covers bars from the viewport's start index through its last visible index,
        // inclusive.
        var priceGraphMinMax = _priceGraphVisibleMinMaxProvider.Calculate(_viewPort.XCoordinate,
            _viewPort.MaxVisibleIndex);
        // This is a cached copy filled from the main thread, so it can still be null shortly after
        // construction.
        var positionMinMax = _positionMinMaxProvider.GetLastKnownMinMax();
        var spotMinMax = _spotMinMaxProvider.GetSpotMinMax();

        return GetMinMax(priceGraphMinMax, positionMinMax, spotMinMax);
    }

    private static MinMax? GetMinMax(params MinMax?[] minMaxes)
    {
        double? minorMin = null;
        double? maxiMax = null;

        foreach (var minMax in minMaxes)
        {
            if (!minMax.HasValue)
            {
                continue;
            }

            var value = minMax.Value;

            // The first non-null range seeds both bounds, and the Math.Min/Max calls below then
            // leave them unchanged for that range.
            minorMin ??= value.Min;
            maxiMax ??= value.Max;

            minorMin = Math.Min(minorMin.Value, value.Min);
            maxiMax = Math.Max(maxiMax.Value, value.Max);
        }

        // Example: (1.10, 1.20), null and (1.15, 1.25) merge to (1.10, 1.25). If all three are
        // null, the result is null.
        if (!minorMin.HasValue)
        {
            return null;
        }

        // maxiMax is always assigned together with minorMin, so the null-forgiving access holds.
        return new MinMax(minorMin.Value, maxiMax!.Value);
    }

    public void Dispose()
    {
        // Only the position provider is disposed, because it owns a value source on the main
        // thread.
        _positionMinMaxProvider.Dispose();
    }
}
