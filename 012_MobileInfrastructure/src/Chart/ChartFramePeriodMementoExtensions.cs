using System;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TickCharts;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Chart;

/// <summary>
/// A chart period and its stored form, both ways: the kind, and the number within the kind (the
/// time frame's or tick volume's enum value, or the Renko or range height).
/// </summary>
public static class ChartFramePeriodMementoExtensions
{
    public static ChartFramePeriod ToChartFramePeriod(this ChartFramePeriodMemento memento) =>
        memento.ChartFramePeriodType switch
        {
            ChartFramePeriodType.TimeFrame => new StandardTimeFramePeriod((TimeFrame)memento.ChartFramePeriodValue),
            ChartFramePeriodType.TickFrame => new TickFramePeriod((TickBarVolume)memento.ChartFramePeriodValue),
            ChartFramePeriodType.RenkoFrame => new RenkoFramePeriod(memento.ChartFramePeriodValue),
            ChartFramePeriodType.RangeFrame => new RangeFramePeriod(memento.ChartFramePeriodValue),
            ChartFramePeriodType.HeikinAshiFrame => new HeikinAshiTimeFramePeriod((TimeFrame)memento.ChartFramePeriodValue),
            _ => throw new ArgumentOutOfRangeException(nameof(memento), memento.ChartFramePeriodType, null)
        };

    public static ChartFramePeriodMemento ToMemento(this ChartFramePeriod chartFramePeriod) =>
        chartFramePeriod switch
        {
            StandardTimeFramePeriod period => Create(ChartFramePeriodType.TimeFrame, (int)period.Value),
            TickFramePeriod period => Create(ChartFramePeriodType.TickFrame, (int)period.Value),
            RenkoFramePeriod period => Create(ChartFramePeriodType.RenkoFrame, period.Value),
            RangeFramePeriod period => Create(ChartFramePeriodType.RangeFrame, period.Value),
            HeikinAshiTimeFramePeriod period => Create(ChartFramePeriodType.HeikinAshiFrame, (int)period.Value),
            _ => throw new ArgumentOutOfRangeException(nameof(chartFramePeriod), chartFramePeriod, null)
        };

    private static ChartFramePeriodMemento Create(ChartFramePeriodType type, int value) =>
        new() { ChartFramePeriodType = type, ChartFramePeriodValue = value };
}
