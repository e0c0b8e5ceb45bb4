/*
 * Blotter entry for a created copy strategy, holding shared strategy event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyStrategyCreatedBlotterItem : IBlotterItem
    {
        ICopyStrategyEventInfo EventInfo { get; }
    }
}
