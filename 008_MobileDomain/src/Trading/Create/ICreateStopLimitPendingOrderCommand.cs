namespace Mobile.Domain.Trading.Create;

/// <summary>
/// The command that creates a stop-limit order (a stop order filled only within a slippage range).
/// </summary>
public interface ICreateStopLimitPendingOrderCommand : ICreatePendingOrderCommand
{
}
