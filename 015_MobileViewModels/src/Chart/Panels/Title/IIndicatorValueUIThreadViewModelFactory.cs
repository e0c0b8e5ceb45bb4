/*
 * Builds the title value view model for one indicator line and its data series on a panel.
 */
using Core.Container;
using Mobile.AlgoModel;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Title;

public interface IIndicatorValueUIThreadViewModelFactory
{
    IIndicatorValueUIThreadViewModel Create(IUIThreadLine line, IndicatorDataSeries dataSeries, IPanelContext panelContext);
}
