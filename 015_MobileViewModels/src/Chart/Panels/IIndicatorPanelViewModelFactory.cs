using Mobile.AlgoModel.Indicators.Settings;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// Creates the panel of one indicator group below the main panel.
/// </summary>
public interface IIndicatorPanelViewModelFactory
{
    IIndicatorPanelViewModel Create(IChartContext chartContext, IUIThreadIndicatorGroup uiThreadIndicatorGroup,
        IMainThreadIndicatorService mainThreadIndicatorService, IViewPortController viewPortController);
}
