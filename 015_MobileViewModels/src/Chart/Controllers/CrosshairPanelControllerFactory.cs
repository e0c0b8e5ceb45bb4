/*
 * Factory registered with the container under ICrosshairPanelControllerFactory. It receives the
 * tap and scroll gesture recognizer factories once. It then passes them into every crosshair panel
 * controller it builds, together with the per-panel arguments supplied by the caller.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Crosshair.CrosshairPanel;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Base.MvcAbstractions;

namespace Mobile.ViewModels.Chart.Controllers;

[Core.Container.Export(InstanceKind.Unique, typeof(ICrosshairPanelControllerFactory))]
public class CrosshairPanelControllerFactory : ICrosshairPanelControllerFactory
{
    private readonly ISinglePointerScrollGestureRecognizerFactory _singlePointerScrollGestureRecognizerFactory;
    private readonly ISingleTapGestureRecognizerFactory _singleTapGestureRecognizerFactory;

    public CrosshairPanelControllerFactory
        (
            ISingleTapGestureRecognizerFactory singleTapGestureRecognizerFactory,
            ISinglePointerScrollGestureRecognizerFactory singlePointerScrollGestureRecognizerFactory
        )
    {
        _singleTapGestureRecognizerFactory = singleTapGestureRecognizerFactory;
        _singlePointerScrollGestureRecognizerFactory = singlePointerScrollGestureRecognizerFactory;
    }

    /// <summary>
    /// Each call returns a new controller that subscribes to the tool view model and data manager
    /// in its constructor; the caller must Dispose it to remove those subscriptions.
    /// </summary>
    public ICrosshairPanelController Create(bool centerOnActivated, IPanelContext panelContext, ICrosshairToolPanelViewModel toolPanelViewModel, IViewWithSize gridArea)
        => new CrosshairPanelController(centerOnActivated, panelContext, toolPanelViewModel, gridArea, _singleTapGestureRecognizerFactory, _singlePointerScrollGestureRecognizerFactory);
}
