/*
 * Blotter entry wrapping details of one modified position.
 */
namespace Mobile.Domain.Blotter.Events.Trade
{
    public interface IPositionModifiedBlotterItem : IBlotterItem
    {
        IPositionModifiedEventInfo EventInfo { get; }
    }
}
