/*
 * Blotter entry for a started copy investment, holding shared investment event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowingStartedBlotterItem : IBlotterItem
    {
        ICopyInvestmentEventInfo EventInfo { get; }
    }
}
