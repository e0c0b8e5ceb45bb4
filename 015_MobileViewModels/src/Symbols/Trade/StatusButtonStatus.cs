namespace Mobile.ViewModels.Symbols.Trade
{
    /// <summary>
    /// Whether the symbol status button of a symbol header can be used.
    /// </summary>
    public enum StatusButtonStatus
    {
        Enabled,
        Disabled
    }
}
