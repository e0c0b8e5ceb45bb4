using Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;

namespace Mobile.Views.Drawings;

public interface IObliqueLevelsRenderer
{
    /// <summary>
    /// Shades the bands between neighbouring levels at the given opacity, then draws each level's
    /// two rays.
    /// </summary>
    void Render(IReadOnlyList<IObliqueLevelRenderingModel> levels, int opacityPercent, in DrawingsRendererArgs drawingArgs);
}
