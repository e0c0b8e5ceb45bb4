/*
 * Requests a deal's offset lists by deal id, wrapped in a Result and cancellable; the requester
 * reports readiness.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Deals
{
    public interface IDealOffsetsRequester : IReadyStatusProvider
    {
        Task<Result<IDealOffsets>> RequestDealOffsetList(long dealId, IPublicCancellationToken publicCancellationToken);
    }
}
