namespace Mobile.ViewModels.Symbols.AffectedSymbols
{
    /// <summary>
    /// The currency whose affected symbols the list shows, e.g. "EUR" for the symbols quoted in or
    /// against the euro.
    /// </summary>
    public class AffectedSymbolListViewModelParameters
    {
        public string Currency { get; set; }
    }
}
