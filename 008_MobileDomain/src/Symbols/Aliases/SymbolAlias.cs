namespace Mobile.Domain.Symbols.Aliases
{
    /// <summary>
    /// A symbol name with the names the Autochartist and Trading Central services give it; an alias
    /// the server did not send is null.
    /// </summary>
    public sealed record SymbolAlias(string Name, string AutochartistAlias, string TradingCentralAlias);
}
