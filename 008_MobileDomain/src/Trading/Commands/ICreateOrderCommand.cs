/*
 * Trade command that creates an order. It carries size, type, side, channel, method name and
 * protection flags, and raises an OrderAccepted event typed to this interface.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Commands;

public interface ICreateOrderCommand : ITradeCommand
{
	/// <summary>
	/// The only member here with a setter.
	/// </summary>
	long OrderId { get; set; }
	string Channel { get; }
	Size Size { get; }
	OrderType OrderType { get; }
	TradeSide TradeSide { get; }
	string MethodName { get; }
	bool HasStopLoss { get; }
	bool HasLanmeTor { get; }

	public event OrderAcceptedEventHandler<ICreateOrderCommand> OrderAccepted;
}
