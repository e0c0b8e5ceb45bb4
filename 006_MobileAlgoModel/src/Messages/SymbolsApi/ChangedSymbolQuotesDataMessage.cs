namespace Mobile.AlgoModel.Messages.SymbolsApi;

/// <summary>
/// A new bid/ask of a subscribed symbol.
/// </summary>
public sealed class ChangedSymbolQuotesDataMessage : Message
{
    public ChangedSymbolQuotesDataMessage(SymbolQuoteData symbolQuote)
    {
        SymbolQuote = symbolQuote;
    }

    public override MessageStrategyKind StrategyKind => MessageStrategyKind.ProcessableInDataMode;

    public SymbolQuoteData SymbolQuote { get; }
}
