/*
 * Contract for the channel frame's tap test at a pixel position. It also pushes the
 * extend-to-infinity flag and the line style onto an existing frame shape.
 */
using Core.Container;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public interface IEquidistantPriceChannelFrameInteractionStrategy
{
	bool IsTapped(IEquidistantPriceChannelFrameShape equidistantPriceChannelFrameShape, PixelCoordinates pixelCoordinates);
	void UpdateRenderingModelSettings(IEquidistantPriceChannelFrameShape equidistantPriceChannelFrameShape, bool extendToInfinity, Domain.Chart.LineParameters lineParameters);
}
