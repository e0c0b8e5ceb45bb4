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

	LineChartFill,

	/// <summary>
	/// Rows of the colour settings sheet with no counterpart above; explicit values so the
	/// aliases below never shift them.
	/// </summary>
	PriceLineText = 37,
	PriceScalePulse = 38,
	CrosshairHorLine = 39,
	LastPriceLine = 40,
	DotChartHighLine = 41,
	DotChartLowLine = 42,
	LineChartMidLine = 43,

	/// <summary>
	/// Icon converter parameters with no counterpart above.
	/// </summary>
	PositionLineColor = 44,
	PendingOrderColor = 45,
	PriceAlertColor = 46,
	BullCandleWick = 47,
	BearCandleWick = 48,
	LineBullColor = 49,
	LineBearColor = 50,
	HollowBullCandleBody = 51,
	HollowBearCandleBody = 52,
	HollowBullCandleBorder = 53,
	HollowBearCandleBorder = 54,
	HollowBullCandleWick = 55,
	HollowBearCandleWick = 56,
	DefaultBullCandleBody = 57,
	DefaultBearCandleBody = 58,
	DefaultBullCandleBorder = 59,
	DefaultBearCandleBorder = 60,
	DefaultBullCandleWick = 61,
	DefaultBearCandleWick = 62,
	DefaultLineBullColor = 63,
	DefaultLineBearColor = 64,
	DefaultHollowBullCandleBody = 65,
	DefaultHollowBearCandleBody = 66,
	DefaultHollowBullCandleBorder = 67,
	DefaultHollowBearCandleBorder = 68,
	DefaultHollowBullCandleWick = 69,
	DefaultHollowBearCandleWick = 70,

	/// <summary>
	/// The names the colour settings sheet and its icon converter use. Aliases stay after every
	/// real member so that ToString keeps returning the first name (the web view DTO's).
	/// </summary>
	CandlesticksGrid = Grid,
	BarChartAxis = Foreground,
	CandleUpMainColor = BullFill,
	CandleUpBorderColor = BullOutline,
	CandleDownMainColor = BearFill,
	CandleDownBorderColor = BearOutline,
	HeikinAshiUpMainColor = BullFillHeikinAshi,
	HeikinAshiUpBorderColor = BullOutlineHeikinAshi,
	HeikinAshiDownMainColor = BearFillHeikinAshi,
	HeikinAshiDownBorderColor = BearOutlineHeikinAshi,
	TradesArrowUp = BuyDirection,
	TradesArrowDown = SellDirection,
	CandleChartUpColor = BullBarChart,
	CandleChartDownColor = BearBarChart,
	HeikinAshiCandleUpMainColor = BullBarChartHeikinAshi,
	HeikinAshiCandleDownMainColor = BearBarChartHeikinAshi,
	LineChart = LineChartLine,
	AreaChartHighLine = AreaChartAskLine,
	AreaChartHighFill = AreaChartAskFill,
	AreaChartLowLine = AreaChartBidLine,
	AreaChartLowFill = AreaChartBidFill,
	BackgroundColor = Background,
	VolumeColor = TickVolume,
	BullCandleBody = BullFill,
	BearCandleBody = BearFill,
	BullCandleBorder = BullOutline,
	BearCandleBorder = BearOutline
}
