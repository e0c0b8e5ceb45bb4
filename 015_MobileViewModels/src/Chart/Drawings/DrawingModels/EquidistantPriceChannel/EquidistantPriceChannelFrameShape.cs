/*
 * Frame shape joining the channel's main and parallel lines, used as one draggable unit that moves
 * in both directions. It holds four mutable endpoints and answers tap tests against either line.
 * Boundary is not available, and reading it throws NotSupportedException.
 */
using System;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public sealed class EquidistantPriceChannelFrameShape : IEquidistantPriceChannelFrameShape
{
	/// <summary>
	/// Tap tolerance shared by every frame instance: 20 run through ToPixels.
	/// </summary>
	private static readonly double _maxLinesTapDistanceInPixels = 20d.ToPixels();
	private readonly IIsLineTappedService _isLineTappedService;

	public EquidistantPriceChannelFrameShape(PixelCoordinates mainStartPixelCoordinates, PixelCoordinates mainEndPixelCoordinates, PixelCoordinates additionalStartPixelCoordinates,
		PixelCoordinates additionalEndPixelCoordinates, IIsLineTappedService isLineTappedService)
	{
		_isLineTappedService = isLineTappedService;
		AdditionalStartPixelCoordinates = additionalStartPixelCoordinates;
		AdditionalEndPixelCoordinates = additionalEndPixelCoordinates;
		MainStartPixelCoordinates = mainStartPixelCoordinates;
		MainEndPixelCoordinates = mainEndPixelCoordinates;
	}

	public PixelCoordinates MainStartPixelCoordinates { get; set; }
	public PixelCoordinates MainEndPixelCoordinates { get; set; }
	public PixelCoordinates AdditionalStartPixelCoordinates { get; set; }
	public PixelCoordinates AdditionalEndPixelCoordinates { get; set; }
	public bool ExtendToInfinity { get; set; }
	public ShapeMovingInteractionKind MovingInteractionKind => ShapeMovingInteractionKind.MoveVerticallyAndHorizontally;

	public PixelCoordinates CenterPixelCoordinates
	{
		get
		{
			// The centre is the midpoint of the main start and the parallel end, the diagonal of
			// the channel's parallelogram. Example: (0,100) and (200,60) give (100,80).
			double y = (MainStartPixelCoordinates.Y + AdditionalEndPixelCoordinates.Y) / 2;
			return new PixelCoordinates((MainStartPixelCoordinates.X + AdditionalEndPixelCoordinates.X) / 2, 
				y);
		}
	}

	public Bounds Boundary => throw new NotSupportedException("not used");
	public bool IsSelected { get; set; }
	public Domain.Chart.LineParameters LineParameters { get; set; }

	public bool IsTapped(PixelCoordinates pixelCoordinates)
	{
		// A tap within the tolerance of either line counts as a hit. Both checks pass the same
		// false flag and ExtendToInfinity, so the two lines are tested the same way.
		return _isLineTappedService.IsTapped(pixelCoordinates, _maxLinesTapDistanceInPixels, MainStartPixelCoordinates, MainEndPixelCoordinates, false, ExtendToInfinity) ||
		       _isLineTappedService.IsTapped(pixelCoordinates, _maxLinesTapDistanceInPixels, AdditionalStartPixelCoordinates, AdditionalEndPixelCoordinates, false,
				ExtendToInfinity);
	}
}
