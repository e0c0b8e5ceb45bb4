/*
 * Exposes a position's Size so size-based calculations can read it.
 */
using Mobile.Domain.Sizes;

namespace Mobile.Domain.Trade.Calculations;

public interface ISizePosition
{
    Size Size { get; }
}
