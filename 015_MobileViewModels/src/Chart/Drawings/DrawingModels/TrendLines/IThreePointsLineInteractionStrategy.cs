/*
 * Declares line operations that work on a bare three-point line model instead of a whole drawing
 * model. They take plain points and line parameters as input.
 */
using Mobile.Domain.Chart;
using Mobile.ViewModels.Extensions;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IThreePointsLineInteractionStrategy
{
    void UpdateRenderingModel(IThreePointsLineModel renderingModel, bool extendToInfinity, LineParameters lineParameters);
    IShape? GetTappedShape(IThreePointsLineModel renderingModel, PixelCoordinates pixelCoordinates);
    /// <summary>
    /// A narrower hit test than GetTappedShape, limited to the dots; like GetTappedShape, it may
    /// return null.
    /// </summary>
    IShape? GetTappedShapeOnlyDots(IThreePointsLineModel renderingModel, PixelCoordinates pixelCoordinates);
    bool IsNewDrawing(IPoint startPoint, IPoint endPoint);
    void MoveShape(IThreePointsLineModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates);
    void HandleTransformationChanges(IThreePointsLineModel renderingModel, IPoint startPoint, IPoint endPoint, IUIThreadTransformationsProvider transformationsProvider);
    /// <summary>
    /// Builds a model from the start and end only; the middle marker takes no separate input.
    /// </summary>
    IThreePointsLineModel CreateRenderingModel(PixelCoordinates startCoordinates, PixelCoordinates endCoordinates);
}
