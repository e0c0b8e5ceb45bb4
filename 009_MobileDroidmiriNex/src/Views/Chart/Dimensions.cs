/*
 * Supplies chart panel padding and the vertical grid step from Android dimension resources, read
 * in pixels on every access with no caching.
 */
using Android.Content.Res;
using Android.OS;
using Android.App;
using Android.Preferences;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.Droid.miriNex.Views.Chart
{
    public class Dimensions : IDimensions
    {
        private readonly Resources _resources = Application.Context.Resources!;

        public double IndicatorPanelVerticalPadding
        {
            get => _resources.GetDimension(Resource.Dimension.chart_panel_padding);
        }

        public double VerticalGridStep
        {
            get => _resources.GetDimension(Resource.Dimension.chart_vertical_grid_step);
        }
    }
}
