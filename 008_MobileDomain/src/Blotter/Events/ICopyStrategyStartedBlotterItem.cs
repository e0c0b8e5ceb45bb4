/*
 * Blotter entry for a started copy strategy, holding shared strategy event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyStrategyStartedBlotterItem : IBlotterItem
    {
        ICopyStrategyEventInfo EventInfo { get; }
    }
}
