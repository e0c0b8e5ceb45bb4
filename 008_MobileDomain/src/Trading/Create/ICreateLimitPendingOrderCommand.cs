namespace Mobile.Domain.Trading.Create;

/// <summary>
/// The command that creates a limit order (filled at the price or better).
/// </summary>
public interface ICreateLimitPendingOrderCommand : ICreatePendingOrderCommand
{
}
