using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Drawings;

public interface IDrawingsControllerFactory
{
    /// <summary>
    /// The drawings view shows the rendering models; the grid area receives the gestures and gives
    /// the screen size. Only drawings that pass the filter are shown on the panel.
    /// </summary>
    IDrawingsController Create(IDrawingsView drawingsView, IViewWithSize gridArea, IPanelContext panelContext, IDrawingRenderingModelFilter filter);
}
