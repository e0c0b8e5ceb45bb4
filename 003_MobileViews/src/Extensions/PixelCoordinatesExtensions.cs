using Core.Tools.Chart;
using Core.Tools.Extensions;
using Mobile.Domain.Geometry;

namespace Mobile.Views.Extensions
{
    public static class PixelCoordinatesExtensions
    {
        /// <summary>
        /// The canvas takes float points; the coordinates are narrowed from double.
        /// </summary>
        public static PointF ToPointF(this PixelCoordinates coordinates)
        {
            return new PointF(coordinates.X.ToFloat(), coordinates.Y.ToFloat());
        }
    }
}
