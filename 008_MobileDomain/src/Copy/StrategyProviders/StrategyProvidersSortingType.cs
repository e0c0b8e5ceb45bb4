namespace Mobile.Domain.Copy.StrategyProviders
{
    /// <summary>
    /// Implicit values are Roi 0, Copiers 1, CopyingCapitals 2 and Rank 3.
    /// </summary>
    public enum StrategyProvidersSortingType : int
    {
        Roi,
        Copiers,
        CopyingCapitals,
        Rank
    }
}
