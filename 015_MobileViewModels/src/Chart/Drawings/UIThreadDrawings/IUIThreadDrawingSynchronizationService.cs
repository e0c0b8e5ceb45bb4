/*
 * Announces a drawing moved on one chart; DrawingModified carries the sending controller and its
 * rendering model.
 */
using Core.Container;
using Core.Tools.Extensions;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadDrawingSynchronizationService
{
    void NotifyDrawingMoved(IDrawingsController sender, IRenderingModel renderingModel);

    event Action<IDrawingsController, IRenderingModel>? DrawingModified;
}
