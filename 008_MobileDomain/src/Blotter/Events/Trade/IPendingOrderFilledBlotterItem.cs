/*
 * Blotter entry wrapping details of one filled pending order.
 */
namespace Mobile.Domain.Blotter.Events.Trade
{
    public interface IPendingOrderFilledBlotterItem : IBlotterItem
    {
        IPendingOrderFilledEventInfo EventInfo { get; }
    }
}
