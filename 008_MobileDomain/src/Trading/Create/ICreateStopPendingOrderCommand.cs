namespace Mobile.Domain.Trading.Create;

/// <summary>
/// The command that creates a stop order (filled once the price is reached).
/// </summary>
public interface ICreateStopPendingOrderCommand : ICreatePendingOrderCommand
{
}
