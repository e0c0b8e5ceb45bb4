/*
 * Specialises the bounding-box rendering model for rectangles: it reports the Rectangle drawing
 * type, keeps a typed handle on its frame and maps selections to corners.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.BoundingBox;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

/// <summary>
/// The bounding-box model of a rectangle; only a SelectedRectangle selects its corners or frame.
/// </summary>
public sealed class RectangleRenderingModel : BoundingBoxRenderingModel, IRectangleRenderingModel
{
    public RectangleRenderingModel(string instanceId, IRectangleFrameShape rectangleFrameShape,
        IDotShape aDotShape, IDotShape bDotShape, IDotShape cDotShape, IDotShape dDotShape)
        : base(instanceId, rectangleFrameShape, aDotShape, bDotShape, cDotShape, dDotShape)
    {
        // The base also receives this frame; storing it again here gives callers the
        // rectangle-specific interface without a cast.
        RectangleFrameShape = rectangleFrameShape;
    }

    public IRectangleFrameShape RectangleFrameShape { get; }

    public override UIThreadDrawingType DrawingType => UIThreadDrawingType.Rectangle;

    protected override RectangleSelectedShape? GetSelectedCorner(SelectedShape selectedShape) =>
        selectedShape is SelectedRectangle selectedRectangle ? selectedRectangle.Value : null;
}
