/*
 * Blotter entry for a resumed strategy provider, holding shared investment event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowingStrategyProviderResumedBlotterItem : IBlotterItem
    {
        ICopyInvestmentEventInfo EventInfo { get; }
    }
}
