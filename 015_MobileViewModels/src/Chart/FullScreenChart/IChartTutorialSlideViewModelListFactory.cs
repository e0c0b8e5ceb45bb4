/*
 * Builds the tab view models that the tutorial dialog holds as Items.
 */
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IChartTutorialSlideViewModelListFactory
{
    List<ITabViewModel> Create();
}
