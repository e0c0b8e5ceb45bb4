using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

/// <summary>
/// Places and styles the arrow head drawn at the end point of an arrow line.
/// </summary>
public interface IArrowCalculationService
{
    IArrowShape CreateShape(IUIThreadArrowLine drawing, PixelCoordinates startPixelCoordinates, PixelCoordinates endPixelCoordinates);
    void AdjustShape(IArrowShape arrowShape, IUIThreadArrowLine drawing);
    void AdjustShapeToLine(IArrowShape arrowShape, IThreePointsLineModel sourceLine);
}
