using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;

namespace Mobile.AlgoModel.Messages.MarketApi;

/// <summary>
/// All the data of the source, replacing what the algo thread has.
/// </summary>
public sealed class ReloadedChartSourceDataMessage : ChartSourceDataMessage
{
    public ReloadedChartSourceDataMessage(string symbolName, ChartFramePeriod framePeriod, IChartSourceData data)
        : base(symbolName, framePeriod, data)
    {
    }

    public override bool ContainsHistory => true;
}
