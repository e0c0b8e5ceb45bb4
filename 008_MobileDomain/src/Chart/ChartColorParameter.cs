namespace Mobile.Domain.Chart;

public enum ChartColorParameter
{
	/// <summary>
	/// Values are implicit from zero, so inserting a member shifts every later value.
	/// </summary>
	Background,

	Foreground,

	Grid,

	PeriodSeparators,

	TickVolume,

	BullOutline,

	BullFill,

	BearOutline,

	BearFill,

	/// <summary>
	/// Heikin-Ashi candles get colours separate from regular candles.
	/// </summary>
	BullOutlineHeikinAshi,

	BullFillHeikinAshi,

	BearOutlineHeikinAshi,

	BearFillHeikinAshi,

	BidDot,

	AskDot,

	BidLine,

	AskLine,

	AreaChartLine,

	AreaChartFill,

	AskPriceLine,

	BidPriceLine,

	BuyDirection,

	SellDirection,

	BearBarChart,

	BearBarChartHeikinAshi,

	BullBarChart,

	BullBarChartHeikinAshi,

	AreaChartBidLine,

	AreaChartBidFill,

	AreaChartAskLine,

	AreaChartAskFill,

	BuyLines,

	SellLines,

	AreaChartLineHeikinAshi,

	AreaChartFillHeikinAshi,

	LineChartLine,

	LineChartFill
}
