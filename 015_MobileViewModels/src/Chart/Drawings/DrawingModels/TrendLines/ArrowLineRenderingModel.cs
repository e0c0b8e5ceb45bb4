/*
 * Rendering model for an arrow line: the beam model's label and line plus an arrowhead shape fixed
 * at construction.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public sealed class ArrowLineRenderingModel : BeamRenderingModel, IArrowLineRenderingModel
{
    public ArrowLineRenderingModel(
        string instanceId, UIThreadDrawingType drawingType, ITextShape textShape, IThreePointsLineModel lineModel,
        IArrowShape arrowShape) : base(instanceId, drawingType, textShape, lineModel)
    {
        ArrowShape = arrowShape;
    }

    /// <summary>
    /// The arrowhead instance is never replaced; callers change its properties in place.
    /// </summary>
    public IArrowShape ArrowShape { get; }
}
