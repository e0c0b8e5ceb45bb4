/*
 * Declares how a crosshair panel view model is built for a panel and a crosshair model.
 */
using Mobile.Domain.Chart.Crosshair;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Crosshair;

public interface ICrosshairPanelViewModelFactory
{
    ICrosshairPanelViewModel Create(IPanelContext panelContext, ICrosshairModel crosshairModel);
}
