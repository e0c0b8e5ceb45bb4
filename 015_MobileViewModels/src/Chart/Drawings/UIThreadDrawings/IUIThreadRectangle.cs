/*
 * Describes a rectangle copy on the UI thread, a bounding-box drawing with nothing added.
 */
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadRectangle : IUIThreadBoundingBoxDrawing
{
}
