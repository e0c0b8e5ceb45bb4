/*
 * Derives the spacing of vertical grid lines, in bar indices, from the zoom parameters and the
 * viewport.
 */
using System;
using Mobile.ViewModels.Chart.Context.ViewPort;

namespace Mobile.ViewModels.Chart.Extensions
{
    public static class ZoomParametersExtensions
    {
        private const int MinVerticalLines = 2;
        private const int MaxVerticalLines = 5;

        /// <summary>
        /// Whole bars that fit in the pixel distance, e.g. 35 pixels at width 10 gives 3; a
        /// distance shorter than one bar still yields 1.
        /// </summary>
        public static int GetIndexDistanceForVerticalGridLines(this IZoomParameters zoomParameters, double pixelDistance)
        {
            int indexDistance = checked((int)(pixelDistance / zoomParameters.TotalBarWidthPixels));
            return Math.Max(1, indexDistance);
        }

        /// <summary>
        /// Inclusive count, e.g. first index 10 and last visible index 19 give 10.
        /// </summary>
        public static int GetVisibleCandleCount(this IZoomParameters zoomParameters, IViewPort viewPort) =>
            checked(viewPort.MaxVisibleIndex - viewPort.XCoordinate.Index + 1);

        /// <summary>
        /// The count is raised to at least 2; up to 5 bars puts a line on every bar, otherwise
        /// spacing is ceil(count / 5), e.g. 12 bars give 3.
        /// </summary>
        public static int GetOptimalIndexDistanceForVerticalGridLines(this IZoomParameters zoomParameters, IViewPort viewPort)
        {
            int visibleCandleCount = zoomParameters.GetVisibleCandleCount(viewPort);
            visibleCandleCount = Math.Max(MinVerticalLines, visibleCandleCount);
            
            if (visibleCandleCount <= MaxVerticalLines)
            {
                return 1;
            }

            return checked((int)Math.Ceiling((double)visibleCandleCount / MaxVerticalLines));
        }
    }
}
