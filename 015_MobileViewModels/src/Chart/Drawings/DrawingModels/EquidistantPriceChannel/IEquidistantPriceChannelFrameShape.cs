/*
 * Channel frame as a shape. The start and end pixels of the main line and the additional line are
 * settable, as are the extend-to-infinity flag, the selection and the line style. The moving kind,
 * centre and boundary are read-only, and IsTapped tests a pixel position against the frame.
 */
using Mobile.ViewModels.Extensions;
using System;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public interface IEquidistantPriceChannelFrameShape : IShape
{
	PixelCoordinates MainStartPixelCoordinates { get; set; }
	PixelCoordinates MainEndPixelCoordinates { get; set; }
	PixelCoordinates AdditionalStartPixelCoordinates { get; set; }
	PixelCoordinates AdditionalEndPixelCoordinates { get; set; }
	bool ExtendToInfinity { get; set; }
	ShapeMovingInteractionKind MovingInteractionKind { get; }
	PixelCoordinates CenterPixelCoordinates { get; }
	Bounds Boundary { get; }
	bool IsSelected { get; set; }
	Domain.Chart.LineParameters LineParameters { get; set; }
	bool IsTapped(PixelCoordinates pixelCoordinates);
}
