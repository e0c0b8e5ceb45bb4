/*
 * Singleton that builds a new IndicatorTitleViewModel on each call. It passes its shared parameter
 * formatter and value view model factory along with the caller's panel context and indicator
 * instance.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.Title;

[Export(InstanceKind.Singleton, typeof(IIndicatorTitleViewModelFactory))]
public class IndicatorTitleViewModelFactory : IIndicatorTitleViewModelFactory
{
    private readonly IIndicatorValueUIThreadViewModelFactory _indicatorValueUIThreadViewModelFactory;
    private readonly IParametersFormatter _parametersFormatter;

    public IndicatorTitleViewModelFactory(
        IParametersFormatter parametersFormatter,
        IIndicatorValueUIThreadViewModelFactory indicatorValueUIThreadViewModelFactory)
    {
        _parametersFormatter = parametersFormatter;
        _indicatorValueUIThreadViewModelFactory = indicatorValueUIThreadViewModelFactory;
    }

    public IIndicatorTitleViewModel Create(IPanelContext panelContext,
                                           IUIThreadIndicatorInstance uiThreadIndicatorInstance)
    {
        // Each call returns a new object that subscribes to the indicator's parameter updates. The
        // caller owns it and must dispose it to remove that handler.
        return new IndicatorTitleViewModel(panelContext, uiThreadIndicatorInstance, _parametersFormatter,
                                           _indicatorValueUIThreadViewModelFactory);
    }
}
