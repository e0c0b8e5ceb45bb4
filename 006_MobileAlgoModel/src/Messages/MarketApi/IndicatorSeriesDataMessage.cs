namespace Mobile.AlgoModel.Messages.MarketApi;

/// <summary>
/// The values of a series from StartIndex to its end, replacing what the other side holds from
/// there on: computed indicator lines going to the main thread, or a loaded source series going to
/// the algo thread.
/// </summary>
public sealed class IndicatorSeriesDataMessage : Message
{
    public IndicatorSeriesDataMessage(string identity, int startIndex, double[] values)
    {
        Identity = identity;
        StartIndex = startIndex;
        Values = values;
    }

    public override MessageStrategyKind StrategyKind => MessageStrategyKind.ProcessableInDataMode;

    public string Identity { get; }

    public int StartIndex { get; }

    public double[] Values { get; }
}
