using Core.Mapper.Configuration;
using Mobile.Domain.ChartFrames;

namespace Mobile.Infrastructure.Chart;

/// <summary>
/// One stored chart period: its kind and the number that picks the period within the kind (the
/// time frame, the tick count, the Renko or range size).
/// </summary>
public class ChartFramePeriodMemento
{
    public ChartFramePeriodType ChartFramePeriodType { get; set; }

    public int ChartFramePeriodValue { get; set; }
}

public class ChartFramePeriodMementoMap : ClassMap<ChartFramePeriodMemento>
{
    public ChartFramePeriodMementoMap()
    {
        Map(nameof(ChartFramePeriodMemento.ChartFramePeriodType), m => m.ChartFramePeriodType, (m, value) => m.ChartFramePeriodType = value);
        Map(nameof(ChartFramePeriodMemento.ChartFramePeriodValue), m => m.ChartFramePeriodValue, (m, value) => m.ChartFramePeriodValue = value);
    }
}
