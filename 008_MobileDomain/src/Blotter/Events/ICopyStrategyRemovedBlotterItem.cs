/*
 * Blotter entry for a removed copy strategy, holding shared strategy event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyStrategyRemovedBlotterItem : IBlotterItem
    {
        ICopyStrategyEventInfo EventInfo { get; }
    }
}
