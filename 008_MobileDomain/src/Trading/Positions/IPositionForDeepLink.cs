/*
 * A slice of a position for deep links: size, side and symbol name from the base interfaces, plus
 * the comment and the nullable stop loss and LanmeTor prices.
 */
using Mobile.Domain.Trade.Calculations;

namespace Mobile.Domain.Trading.Positions
{
    public interface IPositionForDeepLink : ISizePosition, ITradeSideInfo, ISymbolNameInfo
    {
        string Comment { get; }
        decimal? StopLoss { get; }
        decimal? LanmeTor { get; }
    }
}
