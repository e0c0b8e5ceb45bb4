/*
 * Draws a three-point line as its line shape followed by start, end and middle markers, so the
 * markers paint over the line.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.Views.Drawings.ShapeRenderers;

namespace Mobile.Views.Drawings;

[Export(InstanceKind.Transitive, typeof(IThreePointsLineRenderer))]
public class ThreePointsLineRenderer : IThreePointsLineRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly ILineShapeRenderer _lineShapeRenderer;

    public ThreePointsLineRenderer(ILineShapeRenderer lineShapeRenderer, IDotShapeRenderer dotShapeRenderer)
    {
        _lineShapeRenderer = lineShapeRenderer;
        _dotShapeRenderer = dotShapeRenderer;
    }

    /// <summary>
    /// The isSelected argument becomes each marker's isSelected, while the marker's own IsSelected
    /// becomes isActive. The line itself uses its own IsSelected flag.
    /// </summary>
    public void Render(IThreePointsLineModel model, bool isSelected, in DrawingsRendererArgs drawingArgs, bool isLocked)
    {
        _lineShapeRenderer.Render(model.LineShape, drawingArgs, model.LineShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(model.StartMarkerShape, drawingArgs, isSelected,
            model.StartMarkerShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(model.EndMarkerShape, drawingArgs, isSelected,
            model.EndMarkerShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(model.MiddleMarkerShape, drawingArgs, isSelected,
            model.MiddleMarkerShape.IsSelected, isLocked);
    }
}
