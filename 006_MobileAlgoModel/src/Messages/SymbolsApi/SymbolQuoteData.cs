namespace Mobile.AlgoModel.Messages.SymbolsApi;

/// <summary>
/// The bid and ask of a symbol at one moment.
/// </summary>
public sealed class SymbolQuoteData
{
    public SymbolQuoteData(string symbolName, double bid, double ask)
    {
        SymbolName = symbolName;
        Bid = bid;
        Ask = ask;
    }

    public string SymbolName { get; }

    public double Bid { get; }

    public double Ask { get; }
}
