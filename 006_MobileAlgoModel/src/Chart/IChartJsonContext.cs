/*
 * Declares a disposable context around one chart's JSON state: its symbol, period, plot type,
 * optional date range, options, main panel height, panels and indicators, each kind of change
 * paired with a parameterless event. It also hands out the main-thread and UI-thread indicator
 * services and the main-thread drawing repository for that chart. Mutators address indicators by
 * instance id and panels by group id. Saving and raising events are declared as calls of their
 * own, apart from the setters.
 */
using System;
using System.Collections.Generic;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Drawings;

namespace Mobile.AlgoModel.Chart;

public interface IChartJsonContext : IDisposable
{
    string Name { get; }
    ChartJson CurrentChart { get; }

    string SymbolName { get; set; }
    IChartMetadata Metadata { get; }
    ChartFramePeriod Period { get; set; }
    ChartPlotType ChartPlotType { get; set; }
    /// <summary>
    /// Nullable, so a chart may have no date range at all.
    /// </summary>
    DateRanges? ChartDateRange { get; set; }
    ChartOptionsJson ChartOptions { get; }
    decimal MainPanelHeightPercentage { get; set; }
    IEnumerable<ChartPanelJson> ChartPanels { get; }
    IEnumerable<IndicatorJson> ChartIndicators { get; }

    ChartPanelJson MainChartPanel { get; }
    IEnumerable<IndicatorJson> MainPanelChartIndicators { get; }
    IChartFramePeriodContext ChartFramePeriodContext { get; }
    IMainThreadIndicatorService MainThreadIndicatorService { get; }
    IUIThreadIndicatorService UIThreadIndicatorService { get; }
    IMainThreadDrawingRepository MainThreadDrawingRepository { get; }

    event Action CurrentChartChanged;
    event Action SymbolNameChanged;
    event Action PeriodChanged;

    event Action ChartPlotTypeUpdated;
    event Action ChartDateRangeUpdated;
    event Action UIThreadChartFramePeriodSameButDateRangeUpdated;

    event Action OptionsUpdated;

    event Action IndicatorsUpdated;

    event Action MainPanelHeightPercentageUpdated;

    void SaveChart();

    void RaiseEvents();

    void RaiseOptionsUpdated();

    void RaiseFramePeriodSameButDateRangeUpdatedUIThread();

    void AddChartIndicator(IndicatorJson indicatorJson);

    IEnumerable<IndicatorJson> GetPanelIndicators(ChartPanelJson panelJson);

    /// <summary>
    /// Takes panels and indicators together as arrays, so both can be added in one call.
    /// </summary>
    void AddChartItems(ChartPanelJson[] chartPanels, IndicatorJson[] indicators);

    /// <summary>
    /// Returns the JSON of the indicator removed under the given instance id.
    /// </summary>
    IndicatorJson RemoveIndicator(string instanceId);

    void RemovePanel(string groupId);

    void MoveIndicatorToGroup(string instanceId, string groupId);

    IndicatorJson FindIndicator(string instanceId);

    ChartPanelJson FindPanel(string groupId);

    void RemoveEmptyPanels();
}
