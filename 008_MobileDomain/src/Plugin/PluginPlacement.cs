namespace Mobile.Domain.Plugin
{
    /// <summary>
    /// Used as the Placements key and as the argument to GetUrl and GetScreenFraction.
    /// </summary>
    public enum PluginPlacement
    {
        TradeAppBottomSheet,
        SymbolOverviewBottomSheet,
        SymbolOverviewEmbedded
    }
}
