using Mobile.Domain.ChartFrames;

namespace Mobile.AlgoModel.Messages.MarketApi;

/// <summary>
/// Asks the main-thread side for the history of a symbol in a frame period.
/// </summary>
public sealed class LoadChartSourceHistoryMessage : Message
{
    public string SymbolName { get; init; }

    public ChartFramePeriod FramePeriod { get; init; }
}
