namespace Mobile.AlgoModel.Messages.SymbolsApi;

/// <summary>
/// The symbols now subscribed, each with its current quote.
/// </summary>
public sealed class UpdatedSymbolSubscriptionsDataMessage : Message
{
    public UpdatedSymbolSubscriptionsDataMessage(SymbolQuoteData[] symbolQuotes)
    {
        SymbolQuotes = symbolQuotes;
    }

    public override MessageStrategyKind StrategyKind => MessageStrategyKind.ProcessableInDataMode;

    public SymbolQuoteData[] SymbolQuotes { get; }
}
