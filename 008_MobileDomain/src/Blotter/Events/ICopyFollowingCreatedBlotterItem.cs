/*
 * Blotter entry for a created copy investment, holding shared investment event info.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowingCreatedBlotterItem : IBlotterItem
    {
        ICopyInvestmentEventInfo EventInfo { get; }
    }
}
