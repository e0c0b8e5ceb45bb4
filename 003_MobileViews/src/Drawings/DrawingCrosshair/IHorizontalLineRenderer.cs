using Mobile.ViewModels.Chart.Drawings.AxisAnchors;

namespace Mobile.Views.Drawings.DrawingCrosshair;

public interface IHorizontalLineRenderer
{
    /// <summary>
    /// Draws the y-axis label of the anchor and, unless it is the crosshair's, a dotted horizontal
    /// guide with a gap of holeRadius around the anchor point.
    /// </summary>
    void Render(in DrawingsRendererArgs drawingArgs, IHorizontalAnchorModel anchorModel, float holeRadius);
}
