/*
 * Blotter entry for a stopped copy strategy, holding shared strategy event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyStrategyStoppedBlotterItem : IBlotterItem
    {
        ICopyStrategyEventInfo EventInfo { get; }
    }
}
