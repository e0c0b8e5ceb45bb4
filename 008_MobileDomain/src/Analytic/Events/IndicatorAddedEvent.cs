/*
 * Analytics event recording an indicator added to a chart, along with the symbol, frame period and
 * plot type in effect; every value is set once by the constructor.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;

namespace Mobile.Domain.Analytic.Events;

public sealed record IndicatorAddedEvent : IAnalyticEvent
{
	public IndicatorAddedEvent(
		string symbolName,
		ChartFramePeriod chartFramePeriod,
		ChartPlotType chartType,
		string indicator)
	{
		SymbolName = symbolName;
		ChartFramePeriod = chartFramePeriod;
		ChartType = chartType;
		Indicator = indicator;
	}

	public string SymbolName { get; }
	public string Indicator { get; }

	public ChartFramePeriod ChartFramePeriod { get; }
	public ChartPlotType ChartType { get; }
}
