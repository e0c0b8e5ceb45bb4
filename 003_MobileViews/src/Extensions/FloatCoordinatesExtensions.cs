/*
 * Clamps a float into the range from boundsStart to boundsEnd, inclusive; a NaN input fails the
 * first test and the second, so it returns boundsEnd.
 */
namespace Mobile.Views.Extensions
{
    public static class FloatCoordinatesExtensions
    {
        public static float MoveCoordinateIntoBounds(this float requestedCoordinate, float boundsStart, float boundsEnd)
        {
            if (requestedCoordinate < boundsStart)
            {
                return boundsStart;
            }
            if (!(requestedCoordinate < boundsEnd))
            {
                return boundsEnd;
            }
            return requestedCoordinate;
        }
    }
}
