/*
 * Returns a non-nullable margin figure for a symbol name and trade side.
 */
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Positions
{
    public interface IMarginService
    {
        decimal GetMargin(string symbolName, TradeSide tradeSide);
    }

}
