/*
 * Blotter entry wrapping details of one closed position.
 */
namespace Mobile.Domain.Blotter.Events.Trade
{
    public interface IPositionClosedBlotterItem : IBlotterItem
    {
        IPositionClosedEventInfo EventInfo { get; }
    }
}
