/*
 * Reads the minimum center distance between vertical grid lines from resources, in pixels. It
 * passes that distance to the shared chart helper, whose index distance for the current zoom is
 * returned unchanged.
 */
using Android.Content.Res;
using Mobile.ViewModels.Chart;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ZoomParametersExtensions
    {
        public static int GetIndexDistanceForVerticalGridLines(
            this IZoomParameters zoomParameters, Resources resources)
        {
            var minVerticalGridLinesCenterDistanceInPixels = resources.GetDimension(2131099681);
            var distance = Mobile.ViewModels.Chart.Extensions.ZoomParametersExtensions.GetIndexDistanceForVerticalGridLines(zoomParameters, minVerticalGridLinesCenterDistanceInPixels);
            return distance;
        }
    }
}
