using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;

namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается когда к графику применяется какой-то инструмент
/// </summary>
/// <param name="Tool">название индикатора</param>
/// <param name="SymbolName">символ</param>
/// <param name="ChartFramePeriod">таймфрейм на которой был добавлен индикатор</param>
/// <param name="ChartType">тип графика на котором был добавлен индикатор</param>
public sealed record ToolAppliedEvent(string Tool,
    string SymbolName,
    ChartFramePeriod ChartFramePeriod,
    ChartPlotType ChartType)
    : IAnalyticEvent;
