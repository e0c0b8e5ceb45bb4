/*
 * Lets an Android Path take PixelCoordinates directly, casting each coordinate to the float the
 * Path methods expect.
 */
using Android.Graphics;
using Mobile.Domain.Geometry;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class PathExtensions
    {
        public static void MoveTo(this Path path, PixelCoordinates point) => path.MoveTo((float)point.X, (float)point.Y);

        public static void LineTo(this Path path, PixelCoordinates point) => path.LineTo((float)point.X, (float)point.Y);
    }
}
