/*
 * Copies a point into a new Point with the same price and time.
 */
using Mobile.Domain.Drawings;

namespace Mobile.Domain.Extensions
{
    public static class PointExtensions
    {
        public static IPoint Clone(this IPoint point)
        {
            return new Point(point.Price, point.DateTime);
        }
    }
}
