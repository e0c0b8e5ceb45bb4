namespace Mobile.AlgoModel.Messages.SymbolsApi;

/// <summary>
/// Asks the main-thread side to subscribe to the quotes of these symbols.
/// </summary>
public sealed class UpdateSymbolSubscriptionsMessage : Message
{
    public UpdateSymbolSubscriptionsMessage(string[] symbolsToSubscribe)
    {
        SymbolsToSubscribe = symbolsToSubscribe;
    }

    public string[] SymbolsToSubscribe { get; }
}
