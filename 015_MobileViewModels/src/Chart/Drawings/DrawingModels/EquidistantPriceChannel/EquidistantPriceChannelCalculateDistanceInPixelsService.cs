/*
 * Turns the channel's price offset into a vertical pixel offset. The result is the pixel Y of (end
 * price + DistanceInPrice) minus the pixel Y of the end point.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

[Export(typeof(IEquidistantPriceChannelCalculateDistanceInPixelsService))]
public sealed class EquidistantPriceChannelCalculateDistanceInPixelsService : IEquidistantPriceChannelCalculateDistanceInPixelsService
{
	public double Calculate(IUIThreadEquidistantPriceChannel uiThreadEquidistantPriceChannel, IUIThreadTransformationsProvider uiThreadTransformationsProvider)
	{
		double distanceInPixels = 0d;

		var endPointCoordinates = uiThreadTransformationsProvider.GetPixelCoordinates(uiThreadEquidistantPriceChannel.EndPoint);

		// With no end price the result stays 0, so the parallel line lies on the main line.
		// Example: the end point at Y 300 and the shifted price at Y 250 give -50.
		if (uiThreadEquidistantPriceChannel.EndPoint.Price.HasValue)
			distanceInPixels = uiThreadTransformationsProvider
				.GetPixelByPrice(uiThreadEquidistantPriceChannel.EndPoint.Price.Value + uiThreadEquidistantPriceChannel.DistanceInPrice) - endPointCoordinates.Y;

		return distanceInPixels;
	}
}
