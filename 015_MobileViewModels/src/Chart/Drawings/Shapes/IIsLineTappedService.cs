namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IIsLineTappedService
{
    bool IsTapped(Domain.Geometry.PixelCoordinates coordinates, double errorDistanceInPixels, Domain.Geometry.PixelCoordinates startPixelCoordinates, Domain.Geometry.PixelCoordinates endPixelCoordinates, bool extendInfinitelyToLeft, bool extendInfinitelyToRight);
}
