/*
 * Bounding-box rendering model for an ellipse. It adds the typed ellipse frame and the ellipse
 * drawing type, and it maps an ellipse selection to the corner or frame selection that the base
 * understands.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

/// <summary>
/// The bounding-box model of an ellipse; only a SelectedEllipse selects its corners or frame.
/// </summary>
public sealed class EllipseRenderingModel : BoundingBoxRenderingModel, IEllipseRenderingModel
{
    public EllipseRenderingModel(string instanceId, IEllipseFrameShape ellipseFrameShape,
        IDotShape aDotShape, IDotShape bDotShape, IDotShape cDotShape, IDotShape dDotShape)
        : base(instanceId, ellipseFrameShape, aDotShape, bDotShape, cDotShape, dDotShape)
    {
        // Kept with its ellipse type so callers need no cast. The base receives the same instance.
        EllipseFrameShape = ellipseFrameShape;
    }

    public IEllipseFrameShape EllipseFrameShape { get; }

    public override UIThreadDrawingType DrawingType => UIThreadDrawingType.Ellipse;

    /// <summary>
    /// Unwraps the RectangleSelectedShape carried in SelectedEllipse.Value for the base to apply.
    /// </summary>
    protected override RectangleSelectedShape? GetSelectedCorner(SelectedShape selectedShape) =>
        selectedShape is SelectedEllipse selectedEllipse ? selectedEllipse.Value : null;
}
