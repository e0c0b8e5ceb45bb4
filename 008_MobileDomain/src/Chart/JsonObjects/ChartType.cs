/*
 * Holds chart style names as string constants; each value is spelled exactly like its constant
 * name.
 */
namespace  Mobile.Domain.Chart.JsonObjects
{
	public static class ChartType
	{
		public const string BarChart = "BarChart";
		public const string CandleStick = "CandleStick";
		public const string LineCharts = "LineCharts";
		public const string DotsChart = "DotsChart";
		public const string AreaChart = "AreaChart";
		public const string HLCChart = "HLCChart";
	}
}
