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

	Area,

	/// <summary>
	/// Bars and CandleSticks under the names the trend bar drawers and the plot type sheet use.
	/// </summary>
	Bar = Bars,

	Candle = CandleSticks,
	BarChart = Bars,
	CandleStick = CandleSticks,
	LineCharts = Line,
	DotsChart = Dots,
	AreaChart = Area,
	Point = Dots,
	Candles = CandleSticks,
	Lines = Line,

	/// <summary>
	/// Heikin-Ashi bars are drawn as candlesticks: a switch into a Heikin-Ashi period selects candles.
	/// </summary>
	HeikinAshi = CandleSticks,

	/// <summary>
	/// The names the plot type icon converter and sheet use.
	/// </summary>
	FilledCandlestick = CandleSticks,
	Dot = Dots,

	/// <summary>
	/// Hollow candlesticks have an icon of their own; no trend bar drawer is written for them.
	/// </summary>
	HollowCandlestick = 5,

	/// <summary>
	/// The trend bars behind the closing-deal chart of a shared deal.
	/// </summary>
	ClosingDealSnapshot = 6,
}
