/*
 * Tests whether a tap lies within a pixel tolerance of the line between two points. Either end may
 * be extended without limit; both default to off, which keeps a finite segment.
 */
using Core.Container;
using Mobile.Domain.Drawings.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IIsLineTappedService
{
    bool IsTapped(Domain.Geometry.PixelCoordinates coordinates, double errorDistanceInPixels, Domain.Geometry.PixelCoordinates startPixelCoordinates, Domain.Geometry.PixelCoordinates endPixelCoordinates, bool extendInfinitelyToLeft = false, bool extendInfinitelyToRight = false);
}
