using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;

namespace Mobile.AlgoModel.Messages.MarketApi;

/// <summary>
/// Chart data of a symbol in a frame period sent to the algo thread. ContainsHistory tells the
/// answers to a history request (loads and reloads) from live updates.
/// </summary>
public abstract class ChartSourceDataMessage : Message
{
    protected ChartSourceDataMessage(string symbolName, ChartFramePeriod framePeriod, IChartSourceData data)
    {
        SymbolName = symbolName;
        FramePeriod = framePeriod;
        Data = data;
    }

    public override MessageStrategyKind StrategyKind => MessageStrategyKind.ProcessableInDataMode;

    public string SymbolName { get; }

    public ChartFramePeriod FramePeriod { get; }

    public IChartSourceData Data { get; }

    public abstract bool ContainsHistory { get; }
}
