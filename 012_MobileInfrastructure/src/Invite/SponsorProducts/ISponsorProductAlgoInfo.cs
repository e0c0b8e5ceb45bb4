/*
 * The AlgoInfo sponsor product: its type, id, uuid, names and link, whether it can be shared, a
 * share action, and an event raised on invalidation.
 */
using Mobile.Domain.Invite.SponsorProducts;

namespace Mobile.Infrastructure.Invite.SponsorProducts
{
    public interface ISponsorProductAlgoInfo : ISponsorProduct
    {
        SponsorProductType ProductType { get; }
        long Id { get; }
        string Uuid { get; }
        string ProductName { get; }
        string ProductTypeName { get; }
        string Url { get; }
        bool CanShare { get; }
        event Action Invalidated;
        Task Share();
    }
}
