/*
 * Trade command that cancels an order identified by its numeric id.
 */
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Delete;

public interface ICancelOrderCommand : ITradeCommand
{
	long OrderId { get; }
}
