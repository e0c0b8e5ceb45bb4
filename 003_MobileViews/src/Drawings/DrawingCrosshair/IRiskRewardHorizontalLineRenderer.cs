using Mobile.ViewModels.Chart.Drawings.AxisAnchors;

namespace Mobile.Views.Drawings.DrawingCrosshair;

public interface IRiskRewardHorizontalLineRenderer
{
    /// <summary>
    /// Draws a price level of a risk/reward drawing: a solid line from the anchor point to the
    /// price axis and the level's label on the axis.
    /// </summary>
    void Render(in DrawingsRendererArgs drawingArgs, IHorizontalAnchorModel anchorModel);
}
