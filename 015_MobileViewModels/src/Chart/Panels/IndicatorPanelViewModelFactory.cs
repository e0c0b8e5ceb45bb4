/*
 * Hands the four creation arguments to a delegate that builds IndicatorPanelViewModel and returns
 * the result behind the panel interface.
 */
using System;
using Core.Container;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// Builds the panel of one indicator group; the panel's own services come from the container.
/// </summary>
[Export(InstanceKind.SingleInstancePerContainer, typeof(IIndicatorPanelViewModelFactory))]
public class IndicatorPanelViewModelFactory : IIndicatorPanelViewModelFactory
{
    /// <summary>
    /// The factory is one per container, so this delegate is shared by every panel it builds.
    /// </summary>
    private readonly Func<IChartContext, IUIThreadIndicatorGroup, IMainThreadIndicatorService, IViewPortController, IndicatorPanelViewModel> _panelFactory;

    public IndicatorPanelViewModelFactory(
        Func<IChartContext, IUIThreadIndicatorGroup, IMainThreadIndicatorService, IViewPortController, IndicatorPanelViewModel> panelFactory)
    {
        _panelFactory = panelFactory;
    }

    public IIndicatorPanelViewModel Create(IChartContext chartContext, IUIThreadIndicatorGroup uiThreadIndicatorGroup,
        IMainThreadIndicatorService mainThreadIndicatorService, IViewPortController viewPortController)
    {
        // No checks or caching here: every call reaches the delegate with its arguments unchanged.
        return _panelFactory(chartContext, uiThreadIndicatorGroup, mainThreadIndicatorService, viewPortController);
    }
}
