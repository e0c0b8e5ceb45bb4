/*
 * Blotter entry wrapping details of one rejected order.
 */
namespace Mobile.Domain.Blotter.Events.Trade
{
    public interface IOrderRejectedBlotterItem : IBlotterItem
    {
        IOrderRejectedEventInfo EventInfo { get; }
    }
}
