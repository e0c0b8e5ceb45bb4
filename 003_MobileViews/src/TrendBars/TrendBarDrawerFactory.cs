/*
 * Chooses the trend-bar drawer for a chart from its plot type, theme and frame period. Create
 * looks up the theme's color configuration, then sends one-tick periods to the tick drawers,
 * Heikin-Ashi periods to the Heikin-Ashi drawers and everything else to the regular drawers, and
 * each helper maps the plot type with a switch. A new drawer is built on every call, and the class
 * is exported as a shared instance of ITrendBarDrawerFactory.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.ViewModels.Chart.Colors;

namespace Mobile.Views.TrendBars
{
    [Export(InstanceKind.SharedInstance, new System.Type[] { typeof(Mobile.Views.TrendBars.ITrendBarDrawerFactory) })]
    public sealed class TrendBarDrawerFactory : Mobile.Views.TrendBars.ITrendBarDrawerFactory
    {
        private readonly Mobile.ViewModels.Chart.Colors.IColorConfigurationProvider _colorConfigurationProvider;

        public TrendBarDrawerFactory(Mobile.ViewModels.Chart.Colors.IColorConfigurationProvider colorConfigurationProvider)
        {
            _colorConfigurationProvider = colorConfigurationProvider;
        }

        public Mobile.Views.TrendBars.ITrendBarsDrawer Create(Mobile.Domain.Chart.ChartPlotType chartPlotType, Mobile.Domain.Application.Themes.Theme theme, Mobile.Domain.ChartFrames.ChartFramePeriod chartFramePeriod)
        {
            // The configuration is looked up again on each call, so a theme change takes effect on
            // the next Create.
            Mobile.ViewModels.Chart.Colors.IChartColorConfiguration configuration = _colorConfigurationProvider.GetConfiguration(theme);
            if (chartFramePeriod is Mobile.Domain.ChartFrames.TickFramePeriod tickFramePeriod)
            {
                // Only tick periods of T1 get the tick drawers; any other tick volume falls
                // through to the regular drawers, the same as a time period. The tick test runs
                // before the Heikin-Ashi test.
                if (tickFramePeriod.Value == Mobile.Domain.TickCharts.TickBarVolume.T1)
                {
                    return GetTickT1Drawer(chartPlotType, configuration);
                }
                return GetRegularDrawer(chartPlotType, configuration);
            }
            if (chartFramePeriod is Mobile.Domain.ChartFrames.HeikinAshiTimeFramePeriod)
            {
                return GetHeikinAshiDrawer(chartPlotType, configuration);
            }
            return GetRegularDrawer(chartPlotType, configuration);
        }

        private Mobile.Views.TrendBars.ITrendBarsDrawer GetTickT1Drawer(Mobile.Domain.Chart.ChartPlotType chartPlotType, Mobile.ViewModels.Chart.Colors.IChartColorConfiguration chartColorConfiguration)
        {
            // Bar and Candle both map to TickT1CandlesAndBarsDrawer. ClosingDealSnapshot has no
            // case here, so on a T1 period it throws ArgumentOutOfRangeException.
            return chartPlotType switch
            {
                Mobile.Domain.Chart.ChartPlotType.Bar => new Mobile.Views.TrendBars.TickT1CandlesAndBarsDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Candle => new Mobile.Views.TrendBars.TickT1CandlesAndBarsDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Line => new Mobile.Views.TrendBars.TickT1LineDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Dots => new Mobile.Views.TrendBars.TickT1DotsDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Area => new Mobile.Views.TrendBars.TickT1AreaDrawer(chartColorConfiguration),
                _ => throw new System.ArgumentOutOfRangeException("chartPlotType", chartPlotType, "Unknown trendbar drawer type"),
            };
        }

        private static Mobile.Views.TrendBars.ITrendBarsDrawer GetRegularDrawer(Mobile.Domain.Chart.ChartPlotType chartPlotType, Mobile.ViewModels.Chart.Colors.IChartColorConfiguration chartColorConfiguration)
        {
            // This is the only map with a ClosingDealSnapshot case; any plot type not listed
            // throws ArgumentOutOfRangeException with the value attached.
            return chartPlotType switch
            {
                Mobile.Domain.Chart.ChartPlotType.Bar => new Mobile.Views.TrendBars.RegularBarsDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Candle => new Mobile.Views.TrendBars.StandardCandlesDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Line => new Mobile.Views.TrendBars.RegularLineDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Dots => new Mobile.Views.TrendBars.DotsDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Area => new Mobile.Views.TrendBars.AreaDrawer(chartColorConfiguration),
                // The closing-deal chart shows the deal's bars as candles behind its line.
                Mobile.Domain.Chart.ChartPlotType.ClosingDealSnapshot => new Mobile.Views.TrendBars.StandardCandlesDrawer(chartColorConfiguration),
                _ => throw new System.ArgumentOutOfRangeException("chartPlotType", chartPlotType, "Unknown trendbar drawer type"),
            };
        }

        private static Mobile.Views.TrendBars.ITrendBarsDrawer GetHeikinAshiDrawer(Mobile.Domain.Chart.ChartPlotType chartPlotType, Mobile.ViewModels.Chart.Colors.IChartColorConfiguration chartColorConfiguration)
        {
            // Only bars, candles and line have Heikin-Ashi classes; Dots and Area reuse the
            // regular DotsDrawer and AreaDrawer, and ClosingDealSnapshot throws here.
            return chartPlotType switch
            {
                Mobile.Domain.Chart.ChartPlotType.Bar => new Mobile.Views.TrendBars.HeikinAshiBarsDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Candle => new Mobile.Views.TrendBars.HeikinAshiCandlesDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Line => new Mobile.Views.TrendBars.HeikinAshiLineDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Dots => new Mobile.Views.TrendBars.DotsDrawer(chartColorConfiguration),
                Mobile.Domain.Chart.ChartPlotType.Area => new Mobile.Views.TrendBars.AreaDrawer(chartColorConfiguration),
                _ => throw new System.ArgumentOutOfRangeException("chartPlotType", chartPlotType, "Unknown trendbar drawer type"),
            };
        }
    }
}
