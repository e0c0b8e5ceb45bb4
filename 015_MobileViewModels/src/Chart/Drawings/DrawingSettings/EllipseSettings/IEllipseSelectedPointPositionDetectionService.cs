/*
 * Contract for finding which bounding-box corner a diagonal handle of an ellipse occupies, so that
 * view models can take the rule as an injected service.
 */
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.EllipseSettings;

public interface IEllipseSelectedPointPositionDetectionService
{
    RectanglePointPosition GetPointPosition(IMainThreadEllipse ellipse, RectangleSelectedShape selectedShape);
}
