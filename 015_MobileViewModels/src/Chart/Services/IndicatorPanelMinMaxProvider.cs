/*
 * Finds the lowest and highest values of one indicator instance over the visible bars. It scans
 * every line of the panel that belongs to that instance, from the viewport's first index through
 * MaxVisibleIndex inclusive. NaN points are skipped, and the result is null when no visible point
 * has a value.
 */
using System;
using Core.Container;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Services;

[Export(typeof(IIndicatorPanelMinMaxProvider))]
public class IndicatorPanelMinMaxProvider : IIndicatorPanelMinMaxProvider
{
    public MinMax? TryToCalculate(IPanelViewModel panelViewModel, IUIThreadIndicatorInstance indicatorInstance)
    {
        // These start values are replaced by the first real value. For example, points 3, NaN, 7
        // give MinMax(3, 7).
        var min = double.MaxValue;
        var max = double.MinValue;
        var hasValues = false;

        var viewPort = panelViewModel.PanelContext.ChartContext.ViewPort;

        foreach (var indicatorLineViewModel in panelViewModel.IndicatorLineCollectionViewModel.IndicatorLines)
        {
            if (indicatorLineViewModel.IndicatorInstance == indicatorInstance)
            {
                for (var i = viewPort.XCoordinate.Index; i <= viewPort.MaxVisibleIndex; i++)
                {
                    var indicatorValue = indicatorLineViewModel.DataSeries[i];

                    if (double.IsNaN(indicatorValue))
                        continue;

                    min = Math.Min(min, indicatorValue);
                    max = Math.Max(max, indicatorValue);
                    hasValues = true;
                }
            }
        }

        if (!hasValues)
        {
            return null;
        }

        return new MinMax(min, max);
    }
}
