/*
 * Declares a factory that returns a trend bar drawer picked by plot type, theme and chart frame
 * period.
 */
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;

namespace Mobile.Views.TrendBars
{
    public interface ITrendBarDrawerFactory
    {
        Mobile.Views.TrendBars.ITrendBarsDrawer Create(Mobile.Domain.Chart.ChartPlotType chartPlotType, Mobile.Domain.Application.Themes.Theme theme, Mobile.Domain.ChartFrames.ChartFramePeriod chartFramePeriod);
    }
}
