/*
 * Builds and keeps in step the channel's second, parallel line, which is a line shape with a dot
 * marker at its midpoint. CreateRenderingModel makes both shapes from two pixel points.
 * HandleTransformationChanges places them again from the main line's chart points shifted by a
 * price distance. UpdateRenderingModel copies the style settings onto them. GetTappedShape
 * hit-tests the marker alone.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

[Export(typeof(IEquidistantPriceChannelAdditionalLineInteractionStrategy))]
public sealed class EquidistantPriceChannelAdditionalLineInteractionStrategy : IEquidistantPriceChannelAdditionalLineInteractionStrategy
{
	private readonly IIsLineTappedService _isLineTappedService;
	/// <summary>
	/// Tap tolerance around the marker: 20 run through the ToPixels extension, used as the extra
	/// distance allowed by Boundary.Contains.
	/// </summary>
	private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();

	public EquidistantPriceChannelAdditionalLineInteractionStrategy(IIsLineTappedService isLineTappedService)
	{
		_isLineTappedService = isLineTappedService;
	}

	public void UpdateRenderingModel(IEquidistantPriceChannelAdditionalLineModel equidistantPriceChannelAdditionalLineModel, bool extendToInfinity, Domain.Chart.LineParameters lineParameters)
	{
		// Copies settings only and does not move anything. The marker takes its colour from the
		// same LineParameters, so the dot and the line stay the same colour.
		equidistantPriceChannelAdditionalLineModel.LineShape.ExtendInfinitelyToRight = extendToInfinity;
		equidistantPriceChannelAdditionalLineModel.LineShape.LineParameters = lineParameters;
		equidistantPriceChannelAdditionalLineModel.MiddleMarkerShape.Argb = lineParameters.Argb;
	}

	public IShape? GetTappedShape(IEquidistantPriceChannelAdditionalLineModel equidistantPriceChannelAdditionalLineModel, PixelCoordinates pixelCoordinates)
	{
		// Only the middle marker is hit-tested here. A tap that misses it gives null even when it
		// lands on the line itself.
		return equidistantPriceChannelAdditionalLineModel.MiddleMarkerShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels) ? equidistantPriceChannelAdditionalLineModel.MiddleMarkerShape : null;
	}

	public void HandleTransformationChanges(IEquidistantPriceChannelAdditionalLineModel equidistantPriceChannelAdditionalLineModel,
		IPoint startPoint,
		IPoint endPoint,
		double distanceInPrice,
		IUIThreadTransformationsProvider transformationsProvider)
	{
		// Each end of the parallel line is the matching main-line point moved by distanceInPrice
		// in price, at the same time. For example, a start price of 100 and a distance of 5 gives
		// 105. A missing price or date falls back to its default before conversion.
		PixelCoordinates newStartCoordinates = transformationsProvider.GetPixelCoordinates(startPoint.Price.GetValueOrDefault() + distanceInPrice, startPoint.DateTime.GetValueOrDefault());
		PixelCoordinates newEndCoordinates = transformationsProvider.GetPixelCoordinates(endPoint.Price.GetValueOrDefault() + distanceInPrice, endPoint.DateTime.GetValueOrDefault());

		equidistantPriceChannelAdditionalLineModel.LineShape.StartPixelCoordinates = newStartCoordinates;
		equidistantPriceChannelAdditionalLineModel.LineShape.EndPixelCoordinates = newEndCoordinates;
		// Keeps the marker at the midpoint. For example, ends at (10,20) and (30,60) put it at
		// (20,40).
		equidistantPriceChannelAdditionalLineModel.MiddleMarkerShape.PixelCoordinates = (newStartCoordinates + newEndCoordinates) / 2;
	}

	public IEquidistantPriceChannelAdditionalLineModel CreateRenderingModel(PixelCoordinates startCoordinates, PixelCoordinates endCoordinates)
	{
		var mainLineShape = new LineShape(startCoordinates, endCoordinates, _isLineTappedService, ShapeMovingInteractionKind.MoveVerticallyAndHorizontally);
		// The line can be dragged in both directions, but the marker may only move vertically and
		// carries a vertical-only anchor.
		var middleMarkerShape = new DotShape((startCoordinates + endCoordinates) / 2, ShapeMovingInteractionKind.MoveVertically, AnchorKind.OnlyVertical);
		return new EquidistantPriceChannelAdditionalLineModel(mainLineShape, middleMarkerShape);
	}
}
