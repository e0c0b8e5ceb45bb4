namespace Mobile.AlgoModel.Messages.SymbolsApi;

/// <summary>
/// The settings of the symbols that could be loaded; a name left out failed to load.
/// </summary>
public sealed class LoadedSymbolInfosDataMessage : Message
{
    public LoadedSymbolInfosDataMessage(SymbolInfoData[] symbolInfos)
    {
        SymbolInfos = symbolInfos;
    }

    public override MessageStrategyKind StrategyKind => MessageStrategyKind.ProcessableInDataMode;

    public SymbolInfoData[] SymbolInfos { get; }
}
