/*
 * Relays a moved-drawing notification as the DrawingModified event, passing the sender and
 * rendering model through unchanged; with no subscribers the null-conditional call does nothing.
 */
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

[Export(InstanceKind.InstancePerCompositionRoot, typeof(IUIThreadDrawingSynchronizationService))]
public sealed class UIThreadDrawingSynchronizationService : IUIThreadDrawingSynchronizationService
{
    public void NotifyDrawingMoved(IDrawingsController sender, IRenderingModel renderingModel)
    {
        DrawingModified?.Raise(sender, renderingModel);
    }

    public event Action<IDrawingsController, IRenderingModel>? DrawingModified;
}
