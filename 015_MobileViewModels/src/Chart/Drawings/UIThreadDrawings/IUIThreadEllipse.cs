/*
 * Describes an ellipse copy on the UI thread, a bounding-box drawing with no extra members.
 */
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadEllipse : IUIThreadBoundingBoxDrawing
{
}
