/*
 * Line drawer for Heikin-Ashi periods, using the same LineChartStroke color as the regular line.
 */
namespace Mobile.Views.TrendBars
{
    public sealed class HeikinAshiLineDrawer : Mobile.Views.TrendBars.LineDrawer
    {
        public HeikinAshiLineDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration colorConfiguration) : base(colorConfiguration.LineChartStroke) { }
    }
}
