/*
 * A protection that is tied to its position.
 */
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Protection
{
    public interface IPositionProtection : IProtection
    {
        IPosition Position { get; }
    }
}
