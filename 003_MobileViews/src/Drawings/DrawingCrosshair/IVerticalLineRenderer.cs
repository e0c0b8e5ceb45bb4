using Mobile.ViewModels.Chart.Drawings.AxisAnchors;

namespace Mobile.Views.Drawings.DrawingCrosshair;

public interface IVerticalLineRenderer
{
    /// <summary>
    /// Draws the x-axis label of the anchor and, unless it is the crosshair's, a dotted vertical
    /// guide with a gap of holeRadius around the anchor point.
    /// </summary>
    void Render(in DrawingsRendererArgs drawingArgs, IVerticalAnchorModel anchorModel, float holeRadius);
}
