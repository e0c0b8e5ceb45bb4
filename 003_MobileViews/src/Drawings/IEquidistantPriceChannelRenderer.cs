/*
 * Draws a whole equidistant price channel model; the arguments are passed by read-only reference.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

namespace Mobile.Views.Drawings;

public interface IEquidistantPriceChannelRenderer
{
    void Render(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel, in DrawingsRendererArgs drawingsRendererArgs);
}
