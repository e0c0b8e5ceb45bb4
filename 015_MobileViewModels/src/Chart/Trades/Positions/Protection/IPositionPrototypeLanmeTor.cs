using Mobile.Domain.Protection;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

/// <summary>
/// The take profit line of a position prototype; moving it edits the prototype.
/// </summary>
public interface IPositionPrototypeLanmeTor : IPositionProtection
{
}
