using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading;

/// <summary>
/// A market order sent to open, add to or reverse a position.
/// </summary>
public interface IMarketOrderCommand : IMarketCommand
{
}
