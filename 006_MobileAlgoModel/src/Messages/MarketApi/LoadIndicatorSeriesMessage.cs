namespace Mobile.AlgoModel.Messages.MarketApi;

/// <summary>
/// Asks the main-thread side for the values of a series given by its identity, e.g. a series an
/// indicator takes as its source; answered by an IndicatorSeriesDataMessage of that identity.
/// </summary>
public sealed class LoadIndicatorSeriesMessage : Message
{
    public LoadIndicatorSeriesMessage(string identity)
    {
        Identity = identity;
    }

    public string Identity { get; }
}
