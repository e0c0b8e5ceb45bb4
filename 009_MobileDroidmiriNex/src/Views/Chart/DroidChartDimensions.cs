/*
 * Provides chart drawing sizes in DIU. Three values come from Android dimension resources,
 * converted from pixels with ToDiu and cached on first use. The Y axis width is read from the
 * injected value source on each call. The bubble, anchor and dash sizes are fixed constants.
 */
using Android.OS;
using Android.App;
using Android.Preferences;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Axes;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Drawings;

namespace Mobile.Droid.miriNex.Views.Chart
{
    public class DroidChartDimensions : IChartDimensions
    {
        private readonly IChartYAxisWidthValueSource _chartYAxisWidthValueSource;

        /// <summary>
        /// Each field is null until its getter first runs. Once set, a value is never refreshed, so
        /// later resource changes are not seen by this instance.
        /// </summary>
        private float? _anchorLeftOffsetInDiu;
        private float? _anchorTextSize;
        private float? _xAxisHeightInDiu;

        public DroidChartDimensions(IChartYAxisWidthValueSource chartYAxisWidthValueSource)
        {
            _chartYAxisWidthValueSource = chartYAxisWidthValueSource;
        }

        public float GetXAxisHeightInDiu()
        {
            if (_xAxisHeightInDiu is { } xAxisHeightInDiu)
            {
                return xAxisHeightInDiu;
            }

            xAxisHeightInDiu = GetDimensionFromResourceInDiu(Resource.Dimension.server_time_chart_height);
            _xAxisHeightInDiu = xAxisHeightInDiu;

            return xAxisHeightInDiu;
        }

        public float GetYAxisWidthInDiu()
        {
            // Not cached, so every call reflects the source's current value converted to DIU.
            return _chartYAxisWidthValueSource.Value.ToDouble()
                .ToDiu()
                .ToFloat();
        }

        public float GetBubbleHorizontalPaddingInDiu()
        {
            return 4f;
        }

        public float GetBubbleVerticalPaddingInDiu()
        {
            return 3f;
        }

        public float GetBubbleCornerRadiusInDiu()
        {
            return 8f;
        }

        public float GetBubbleHeightCoefficient()
        {
            return 1f;
        }

        public float GetAnchorVerticalPaddingInDiu()
        {
            return 3f;
        }

        public float GetAnchorHorizontalPaddingInDiu()
        {
            return 2f;
        }

        public float GetAnchorCornerRadiusInDiu()
        {
            return 5f;
        }

        public float GetAnchorTopOffsetInDiu()
        {
            return 1f;
        }

        public float GetAnchorLeftOffsetInDiu()
        {
            if (_anchorLeftOffsetInDiu is { } anchorLeftOffsetInDiu)
            {
                return anchorLeftOffsetInDiu;
            }

            anchorLeftOffsetInDiu = GetDimensionFromResourceInDiu(Resource.Dimension.chart_viewmodel_yaxis_anchor_width);
            _anchorLeftOffsetInDiu = anchorLeftOffsetInDiu;

            return anchorLeftOffsetInDiu;
        }

        public float GetAnchorTextSize()
        {
            if (_anchorTextSize is { } anchorTextSize)
            {
                return anchorTextSize;
            }

            // The font size is converted to DIU like the other resource values, even though the
            // method name has no DIU suffix.
            anchorTextSize = GetDimensionFromResourceInDiu(Resource.Dimension.font_size_small);
            _anchorTextSize = anchorTextSize;

            return anchorTextSize;
        }

        public int GetDashSizeCorrection()
        {
            return 4;
        }

        private static float GetDimensionFromResourceInDiu(int resourceId)
        {
            // With no Resources available, the dimension falls back to 0 before conversion. The
            // result is then cached by the caller like any other value.
            var dimension = Application.Context.Resources?.GetDimension(resourceId) ?? 0;
            return dimension.ToDiu().ToFloat();
        }
    }
}
