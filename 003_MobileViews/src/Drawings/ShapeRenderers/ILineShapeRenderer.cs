using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface ILineShapeRenderer
{
    void Render(ILineShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked);

    /// <summary>
    /// Shades the area between two lines at the given opacity.
    /// </summary>
    void FillBetweenLines(ILineShape line1, ILineShape line2, int opacityPercent, in DrawingsRendererArgs drawingArgs);
}
