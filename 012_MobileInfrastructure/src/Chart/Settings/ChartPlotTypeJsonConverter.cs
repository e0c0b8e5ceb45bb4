/*
 * Maps chart plot types to and from fixed strings for JSON settings. Both methods use the same
 * five names, so a value written by ToJson reads back as the same type.
 */
using System;
using Core.Container;
using Mobile.Domain.Chart;

namespace Mobile.Infrastructure.Chart.Settings
{
    [Export(typeof(IChartPlotTypeJsonConverter))]
    public class ChartPlotTypeJsonConverter : IChartPlotTypeJsonConverter
    {
        /// <summary>
        /// Any unrecognized string reads as BarChart instead of failing, including null or a
        /// different casing such as "barchart".
        /// </summary>
        public ChartPlotType FromJson(string value)
        {
            return value switch
            {
                "BarChart" => ChartPlotType.BarChart,
                "CandleStick" => ChartPlotType.CandleStick,
                "LineCharts" => ChartPlotType.LineCharts,
                "DotsChart" => ChartPlotType.DotsChart,
                "AreaChart" => ChartPlotType.AreaChart,
                _ => ChartPlotType.BarChart
            };
        }

        /// <summary>
        /// Throws for any enum value outside the five listed.
        /// </summary>
        public string ToJson(ChartPlotType value)
        {
            return value switch
            {
                ChartPlotType.BarChart => "BarChart",
                ChartPlotType.CandleStick => "CandleStick",
                ChartPlotType.LineCharts => "LineCharts",
                ChartPlotType.DotsChart => "DotsChart",
                ChartPlotType.AreaChart => "AreaChart",
                _ => throw new InvalidOperationException("Invalid chart plot type")
            };
        }
    }
}
