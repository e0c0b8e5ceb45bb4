/*
 * Line drawer for regular periods, stroking in the configuration's LineChartStroke color.
 */
namespace Mobile.Views.TrendBars
{
    public sealed class RegularLineDrawer : Mobile.Views.TrendBars.LineDrawer
    {
        public RegularLineDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration colorConfiguration) : base(colorConfiguration.LineChartStroke) { }
    }
}
