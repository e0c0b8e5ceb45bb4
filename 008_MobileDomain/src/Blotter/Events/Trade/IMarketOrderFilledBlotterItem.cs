/*
 * Blotter entry wrapping details of one filled market order.
 */
namespace Mobile.Domain.Blotter.Events.Trade
{
    public interface IMarketOrderFilledBlotterItem : IBlotterItem
    {
        IMarketOrderFilledEventInfo EventInfo { get; }
    }
}
