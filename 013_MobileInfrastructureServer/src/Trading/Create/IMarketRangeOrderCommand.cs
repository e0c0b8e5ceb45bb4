/*
 * A market order command that adds a base slippage price and a slippage in pips.
 */
using Mobile.Domain.Trading;

namespace Mobile.Infrastructure.Server.Trading.Create;

public interface IMarketRangeOrderCommand : IMarketOrderCommand
{
    decimal BaseSlippagePrice { get; }
    decimal SlippageInPips { get; }
}
