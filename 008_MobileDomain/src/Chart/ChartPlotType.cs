namespace Mobile.Domain.Chart;

public enum ChartPlotType
{
	/// <summary>
	/// Bars is zero, so a default plot type is Bars.
	/// </summary>
	Bars,

	CandleSticks,

	Line,

	Dots,

	Area
}
