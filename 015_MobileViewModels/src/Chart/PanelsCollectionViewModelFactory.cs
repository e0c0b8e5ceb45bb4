/*
 * Builds the panels collection view model for a chart, handing it the chart context, the
 * main-thread indicator service and the three injected factories for the view port controller, the
 * main panel and the indicator panels. The factory itself holds no per-chart state, and each call
 * creates a new collection.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart;

[Export(InstanceKind.Singleton, typeof(IPanelsCollectionViewModelFactory))]
public class PanelsCollectionViewModelFactory : IPanelsCollectionViewModelFactory
{
    private readonly IIndicatorPanelViewModelFactory _indicatorPanelViewModelFactory;
    private readonly IMainPanelViewModelFactory _mainPanelViewModelFactory;
    private readonly IViewPortControllerFactory _viewPortControllerFactory;

    public PanelsCollectionViewModelFactory(
        IViewPortControllerFactory viewPortControllerFactory,
        IMainPanelViewModelFactory mainPanelViewModelFactory,
        IIndicatorPanelViewModelFactory indicatorPanelViewModelFactory )
    {
        _viewPortControllerFactory = viewPortControllerFactory;
        _mainPanelViewModelFactory = mainPanelViewModelFactory;
        _indicatorPanelViewModelFactory = indicatorPanelViewModelFactory;
    }

    public IPanelsCollectionViewModel CreateForUiThread(
        IChartContext chartContext,
        IMainThreadIndicatorService mainThreadIndicatorService)
    {
        // Creation must happen on the UI thread; ThreadAssert checks this before anything is
        // built, as the DateTimeTransformation constructor also does.
        ThreadAssert.IsUI();

        return new PanelsCollectionViewModel(
            chartContext,
            mainThreadIndicatorService,
            _viewPortControllerFactory,
            _mainPanelViewModelFactory,
            _indicatorPanelViewModelFactory);
    }
}
