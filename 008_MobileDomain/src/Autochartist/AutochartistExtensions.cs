using Mobile.Domain.Traders;

namespace Mobile.Domain.Autochartist;

public static class AutochartistExtensions
{
    /// <summary>
    /// The side the pattern points to: a positive direction (bullish) gives Buy, a negative one
    /// (bearish) gives Sell. With no direction or a direction of zero there is no side.
    /// </summary>
    public static bool TryToGetTradeSide(this IAutochartist autochartist, out TradeSide? tradeSide)
    {
        tradeSide = autochartist.Direction switch
        {
            > 0 => TradeSide.Buy,
            < 0 => TradeSide.Sell,
            _ => null,
        };

        return tradeSide.HasValue;
    }
}
