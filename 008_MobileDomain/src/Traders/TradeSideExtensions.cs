namespace Mobile.Domain.Traders;

/// <summary>
/// <see cref="TradeSide" /> extension methods.
/// </summary>
public static class TradeSideExtensions
{
    /// <summary>
    /// Returns the symmetrically inverted <see cref="TradeSide" />.
    /// </summary>
    /// <param name="tradeSide">The <see cref="TradeSide" /> to invert.</param>
    /// <returns>
    /// The symmetrically inverted <see cref="TradeSide" />.
    /// </returns>
    public static TradeSide Invert(this TradeSide tradeSide) => tradeSide switch
    {
        TradeSide.Buy => TradeSide.Sell,
        TradeSide.Sell => TradeSide.Buy,
        _ => throw new ArgumentOutOfRangeException(nameof(tradeSide)),
    };
}
