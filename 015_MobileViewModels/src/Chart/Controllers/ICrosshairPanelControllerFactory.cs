/*
 * Declares how a crosshair panel controller is built from a panel context, the crosshair tool
 * panel view model and the sized grid area view.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Crosshair.CrosshairPanel;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Base.MvcAbstractions;

namespace Mobile.ViewModels.Chart.Controllers;

public interface ICrosshairPanelControllerFactory
{
    ICrosshairPanelController Create(bool centerOnActivated, IPanelContext panelContext, ICrosshairToolPanelViewModel toolPanelViewModel, IViewWithSize gridArea);
}
