/*
 * Names the kinds of chart settings: 26 members with implicit values 0 to 25 in declaration order.
 */
namespace Mobile.Domain.Chart.Settings;

public enum ChartSettingTypes
{
	/// <summary>
	/// Values are implicit, so inserting a member anywhere renumbers every member after it.
	/// </summary>
	Vibration,
	ManualDrawing,
	Magnet,
	AskPriceLine,
	BidPriceLine,
	Orders,
	Positions,
	PriceAlerts,
	TickVolume,
	Grid,
	IndicatorTitles,
	Targets,
	PeriodSeparators,
	ChartColor,
	ShowHistoricalPositions,
	ShowActivePositions,
	ShowHistoricalOrders,
	ShowActiveOrders,
	ShowHistoricalInvestorDeals,
	ShowMarketMakerIndicator,
	ShowPriceAlert,
	ShowMarketClosingTimeIndicator,
	ShowMarketOpeningTimeIndicator,
	ShowProfitLossIndicator,
	ShowCloseByIndicator,
	ShowDealMap
}
