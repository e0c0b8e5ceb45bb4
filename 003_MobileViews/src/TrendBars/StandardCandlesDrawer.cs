/*
 * Candle drawer that returns the standard up and down outline and fill colors to CandlesDrawer.
 * The factory chooses it for candle charts and for the closing-deal snapshot on time periods and
 * non-T1 tick periods.
 */
namespace Mobile.Views.TrendBars
{
    public sealed class StandardCandlesDrawer : Mobile.Views.TrendBars.CandlesDrawer
    {
        public StandardCandlesDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration colorConfiguration) : base(colorConfiguration) { }

        protected override Core.Tools.System.Argb GetUpBarColorOutline() { return Configuration.UpBarOutline; }

        protected override Core.Tools.System.Argb GetUpBarColorFill() { return Configuration.UpBarFill; }

        protected override Core.Tools.System.Argb GetDownBarColorOutline() { return Configuration.DownBarOutline; }

        protected override Core.Tools.System.Argb GetDownBarColorFill() { return Configuration.DownBarFill; }
    }
}
