/*
 * Blotter entry for a stopped strategy provider, holding shared investment event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowingStrategyProviderStoppedBlotterItem : IBlotterItem
    {
        ICopyInvestmentEventInfo EventInfo { get; }
    }
}
