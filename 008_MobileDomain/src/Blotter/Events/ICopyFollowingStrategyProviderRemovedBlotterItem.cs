/*
 * Blotter entry for a removed strategy provider, holding shared investment event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowingStrategyProviderRemovedBlotterItem : IBlotterItem
    {
        ICopyInvestmentEventInfo EventInfo { get; }
    }
}
