/*
 * Exposes the buy or sell side; the margin and position calculation interfaces inherit it.
 */
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trade.Calculations;

public interface ITradeSideInfo
{
    TradeSide TradeSide { get; }
}
