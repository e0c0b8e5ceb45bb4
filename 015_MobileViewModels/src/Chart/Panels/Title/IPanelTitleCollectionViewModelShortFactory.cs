using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.Title;

/// <summary>
/// Creates the title list of a panel: the main panel's or an indicator panel's.
/// </summary>
public interface IPanelTitleCollectionViewModelShortFactory
{
    IPanelTitleCollectionViewModel Create(IPanelContext panelContext, IUIThreadIndicatorInstanceRepository uiThreadIndicatorInstanceRepository);
}
