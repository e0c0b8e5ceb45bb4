using Mobile.Domain.Protection;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

/// <summary>
/// The stop loss line of a position prototype; moving it edits the prototype.
/// </summary>
public interface IPositionPrototypeStopLoss : IPositionProtection
{
}
