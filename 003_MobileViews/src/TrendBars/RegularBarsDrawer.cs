/*
 * Bar drawer that supplies the plain bull and bear colors to BarsDrawer; the factory uses it for
 * time periods and non-T1 tick periods.
 */
namespace Mobile.Views.TrendBars
{
    public sealed class RegularBarsDrawer : Mobile.Views.TrendBars.BarsDrawer
    {
        public RegularBarsDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration colorConfiguration) : base(colorConfiguration) { }

        protected override Core.Tools.System.Argb GetDownBarColor() { return ColorConfiguration.BearBarChart; }

        protected override Core.Tools.System.Argb GetUpBarColor() { return ColorConfiguration.BullBarChart; }
    }
}
