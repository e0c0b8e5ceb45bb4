using Mobile.ViewModels.Chart.Drawings.AxisAnchors;

namespace Mobile.Views.Drawings.DrawingCrosshair;

public interface IDrawingCrosshairRenderer
{
    /// <summary>
    /// Draws the axis labels and guides of a drawing's points (or of the crosshair), over the
    /// highlighted spans they cover on both axes.
    /// </summary>
    void Render(in DrawingsRendererArgs drawingArgs,
        IReadOnlyCollection<IVerticalAnchorModel> verticalAnchors,
        IReadOnlyCollection<IHorizontalAnchorModel> horizontalAnchors,
        float holeRadius);
}
