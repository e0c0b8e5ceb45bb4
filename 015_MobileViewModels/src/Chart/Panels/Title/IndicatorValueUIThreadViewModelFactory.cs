/*
 * Creates an indicator value view model for a line and its series. It takes the scale precision
 * source and the current-bar service from the given panel context and holds no state of its own.
 */
using Core.Container;
using Mobile.AlgoModel;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Title;

[Export(
    nonSharedType: typeof(IIndicatorValueUIThreadViewModelFactory)
)]
public class IndicatorValueUIThreadViewModelFactory : IIndicatorValueUIThreadViewModelFactory
{
    public IIndicatorValueUIThreadViewModel Create(
        IUIThreadLine line,
        IndicatorDataSeries dataSeries,
        IPanelContext panelContext
    )
    {
        var scalePrecisionValueSource = panelContext.ScalePrecisionValueSource;
        var currentBarUIThreadService = panelContext.ChartContext.CurrentBarUIThreadService;

        return new IndicatorValueUIThreadViewModel(
            line,
            dataSeries,
            scalePrecisionValueSource,
            currentBarUIThreadService
        );
    }
}
