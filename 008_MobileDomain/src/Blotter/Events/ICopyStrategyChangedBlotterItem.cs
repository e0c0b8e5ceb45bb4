/*
 * Blotter entry for a changed copy strategy, holding shared strategy event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyStrategyChangedBlotterItem : IBlotterItem
    {
        ICopyStrategyEventInfo EventInfo { get; }
    }
}
