/*
 * Applies frame interactions. Tap testing is passed to the frame shape itself, and settings
 * updates copy line parameters and the extend flag onto it.
 */
using Core.Container;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

[Export(typeof(IEquidistantPriceChannelFrameInteractionStrategy))]
public sealed class EquidistantPriceChannelFrameInteractionStrategy : IEquidistantPriceChannelFrameInteractionStrategy
{
	public bool IsTapped(IEquidistantPriceChannelFrameShape equidistantPriceChannelFrameShape, PixelCoordinates pixelCoordinates)
	{
		return equidistantPriceChannelFrameShape.IsTapped(pixelCoordinates);
	}

	public void UpdateRenderingModelSettings(IEquidistantPriceChannelFrameShape equidistantPriceChannelFrameShape, bool extendToInfinity, Domain.Chart.LineParameters lineParameters)
	{
		equidistantPriceChannelFrameShape.LineParameters = lineParameters;
		// ExtendToInfinity is passed to IsLineTappedService inside IsTapped, so changing it also
		// changes which taps count as hits.
		equidistantPriceChannelFrameShape.ExtendToInfinity = extendToInfinity;
	}
}
