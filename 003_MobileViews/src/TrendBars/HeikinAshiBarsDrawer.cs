/*
 * Bar drawer that differs from BarsDrawer only in its colors: it returns the Heikin-Ashi bull and
 * bear colors from ColorConfiguration for up and down bars.
 */
namespace Mobile.Views.TrendBars
{
    public sealed class HeikinAshiBarsDrawer : Mobile.Views.TrendBars.BarsDrawer
    {
        public HeikinAshiBarsDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration colorConfiguration) : base(colorConfiguration) { }

        protected override Core.Tools.System.Argb GetDownBarColor() { return ColorConfiguration.BearBarChartHeikinAshi; }

        protected override Core.Tools.System.Argb GetUpBarColor() { return ColorConfiguration.BullBarChartHeikinAshi; }
    }
}
