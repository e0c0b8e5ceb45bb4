/*
 * Builds the title view model for one UI-thread indicator instance shown on a given panel.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.Title;

public interface IIndicatorTitleViewModelFactory
{
    IIndicatorTitleViewModel Create(IPanelContext panelContext, IUIThreadIndicatorInstance uiThreadIndicatorInstance);
}
