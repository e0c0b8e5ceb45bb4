/*
 * Injectable wrapper that hands frame adjustment straight to the static
 * EquidistantPriceChannelRenderingModelExtensions.AdjustFrame, so callers can depend on an
 * interface.
 */
using Core.Container;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

[Export(typeof(IEquidistantPriceChannelAdjustFrameService))]
public sealed class EquidistantPriceChannelAdjustFrameService : IEquidistantPriceChannelAdjustFrameService
{
	public void AdjustFrame(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel)
	{
		EquidistantPriceChannelRenderingModelExtensions.AdjustFrame(equidistantPriceChannelRenderingModel);
	}
}
