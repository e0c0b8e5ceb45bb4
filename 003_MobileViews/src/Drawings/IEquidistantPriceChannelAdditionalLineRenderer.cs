/*
 * Draws one additional line of an equidistant price channel, given the channel's selection and
 * lock state.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

namespace Mobile.Views.Drawings;

public interface IEquidistantPriceChannelAdditionalLineRenderer
{
    void Render(IEquidistantPriceChannelAdditionalLineModel model, bool isSelected, in DrawingsRendererArgs drawingArgs, bool isLocked);
}
