/*
 * An index is a grid index when divisible by the distance; a zero distance throws.
 */
namespace Mobile.ViewModels.Chart.Extensions
{
    public static class IndexExtensions
    {
        public static bool IsGridIndex(this int index, int indexDistanceForVerticalGridLines) =>
            index % indexDistanceForVerticalGridLines == 0;
    }
}
