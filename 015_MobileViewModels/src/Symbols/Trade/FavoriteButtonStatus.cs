namespace Mobile.ViewModels.Symbols.Trade
{
    /// <summary>
    /// Whether the favourite (add to watchlist) button of a symbol header can be used.
    /// </summary>
    public enum FavoriteButtonStatus
    {
        Enabled,
        Disabled
    }
}
