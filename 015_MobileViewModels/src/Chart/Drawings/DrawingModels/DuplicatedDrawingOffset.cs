using Mobile.Domain.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels;

/// <summary>
/// Where a copied drawing appears relative to its original: 30 device-independent units lower,
/// the same shift a copied horizontal line gets.
/// </summary>
public static class DuplicatedDrawingOffset
{
    public const double OffsetInDiu = 30d;

    public static PixelCoordinates Apply(PixelCoordinates originalPixelCoordinates) =>
        new(originalPixelCoordinates.X, originalPixelCoordinates.Y + OffsetInDiu.ToPixels());
}
