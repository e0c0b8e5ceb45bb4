using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings.ShapeRenderers;

public interface ILineAuraRenderer
{
    /// <summary>
    /// Draws the halo of a selected channel frame; nothing when it is not selected.
    /// </summary>
    void Render(IPixelCanvas canvas, IEquidistantPriceChannelFrameShape frameShape, bool isSelected, bool isLocked);
}
