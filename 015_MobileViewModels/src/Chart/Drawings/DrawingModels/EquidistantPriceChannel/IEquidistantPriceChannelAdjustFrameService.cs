/*
 * Contract for recomputing the frame of a channel rendering model.
 */
using Core.Container;
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public interface IEquidistantPriceChannelAdjustFrameService
{
	void AdjustFrame(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel);
}
