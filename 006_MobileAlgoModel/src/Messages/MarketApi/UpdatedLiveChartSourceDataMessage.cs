using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;

namespace Mobile.AlgoModel.Messages.MarketApi;

/// <summary>
/// Changes of the newest bars while the market moves.
/// </summary>
public sealed class UpdatedLiveChartSourceDataMessage : ChartSourceDataMessage
{
    public UpdatedLiveChartSourceDataMessage(string symbolName, ChartFramePeriod framePeriod, IChartSourceData data)
        : base(symbolName, framePeriod, data)
    {
    }

    public override bool ContainsHistory => false;
}
