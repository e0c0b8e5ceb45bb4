/*
 * Candle drawer that keeps CandlesDrawer's drawing and overrides only its four color hooks. It
 * returns the Heikin-Ashi outline and fill colors for up and down candles from Configuration, and
 * the factory picks it for Heikin-Ashi candle charts.
 */
namespace Mobile.Views.TrendBars
{
    public sealed class HeikinAshiCandlesDrawer : Mobile.Views.TrendBars.CandlesDrawer
    {
        public HeikinAshiCandlesDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration colorConfiguration) : base(colorConfiguration) { }

        protected override Core.Tools.System.Argb GetUpBarColorOutline() { return Configuration.UpBarOutlineHeikinAshi; }

        protected override Core.Tools.System.Argb GetUpBarColorFill() { return Configuration.UpBarFillHeikinAshi; }

        protected override Core.Tools.System.Argb GetDownBarColorOutline() { return Configuration.DownBarOutlineHeikinAshi; }

        protected override Core.Tools.System.Argb GetDownBarColorFill() { return Configuration.DownBarFillHeikinAshi; }
    }
}
