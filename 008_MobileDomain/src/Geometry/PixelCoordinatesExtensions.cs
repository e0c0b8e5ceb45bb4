/*
 * Helpers that move a point along a single axis, each returning a new value because
 * PixelCoordinates is immutable, and format a point for logging.
 */
namespace Mobile.Domain.Geometry;

public static class PixelCoordinatesExtensions
{
    public static PixelCoordinates TranslateByY(this in PixelCoordinates self, double yPixels)
    {
        var newY = self.Y + yPixels;
        return new PixelCoordinates(self.X, newY);
    }
    
    public static PixelCoordinates TranslateByX(this in PixelCoordinates self, double xPixels)
    {
        return new PixelCoordinates(self.X + xPixels, self.Y);
    }

    /// <summary>
    /// double.ToString() follows the current culture, so some cultures may print a comma as the
    /// decimal separator.
    /// </summary>
    public static string FormatForLog(this in PixelCoordinates self) => $"({self.X.ToString()}, {self.Y.ToString()})";
}
