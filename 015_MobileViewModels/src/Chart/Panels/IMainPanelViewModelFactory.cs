using System;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.AlgoModel.Indicators.Settings;

namespace Mobile.ViewModels.Chart.Panels;

public interface IMainPanelViewModelFactory
{
    IMainPanelViewModel Create(IChartContext chartContext, IMainThreadIndicatorService mainThreadIndicatorService, IViewPortController viewPortController);
}
