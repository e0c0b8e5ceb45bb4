/*
 * Analytics event for a chart plot type change, recording the symbol, frame period, and both the
 * new and previous plot types, all fixed at construction.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;

namespace Mobile.Domain.Analytic.Events;

public sealed record ChartTypeChangedEvent : IAnalyticEvent
{
	/// <summary>
	/// The new type comes before the previous one, and both share a type, so swapped arguments
	/// still compile.
	/// </summary>
	public ChartTypeChangedEvent(
		string symbolName,
		ChartFramePeriod chartFramePeriod,
		ChartPlotType chartType,
		ChartPlotType previousChartType)
	{
		SymbolName = symbolName;
		ChartFramePeriod = chartFramePeriod;
		ChartType = chartType;
		PreviousChartType = previousChartType;
	}

	public ChartPlotType PreviousChartType { get; }

	public string SymbolName { get; }
	public ChartFramePeriod ChartFramePeriod { get; }
	public ChartPlotType ChartType { get; }
}
