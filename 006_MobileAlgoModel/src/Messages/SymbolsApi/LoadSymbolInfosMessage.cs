namespace Mobile.AlgoModel.Messages.SymbolsApi;

/// <summary>
/// Asks the main-thread side for the settings of these symbols.
/// </summary>
public sealed class LoadSymbolInfosMessage : Message
{
    public string[] SymbolNames { get; init; }
}
