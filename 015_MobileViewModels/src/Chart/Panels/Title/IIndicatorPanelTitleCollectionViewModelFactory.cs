/*
 * Builds the title collection for an indicator panel from its panel context and a UI-thread
 * indicator instance repository.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.Title;

public interface IIndicatorPanelTitleCollectionViewModelFactory : IPanelTitleCollectionViewModelShortFactory
{
    IPanelTitleCollectionViewModel Create(IPanelContext panelContext, IUIThreadIndicatorInstanceRepository uiThreadIndicatorInstanceRepository);
}
