using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;

namespace Mobile.AlgoModel.Messages.MarketApi;

/// <summary>
/// Older bars loaded on request, to be put before the data the algo thread has.
/// </summary>
public sealed class LoadedHistoryChartSourceDataMessage : ChartSourceDataMessage
{
    public LoadedHistoryChartSourceDataMessage(string symbolName, ChartFramePeriod framePeriod, IChartSourceData data)
        : base(symbolName, framePeriod, data)
    {
    }

    public override bool ContainsHistory => true;
}
