/*
 * Receives and applies a depth snapshot for a new deal, asynchronously and cancellable; the
 * service reports readiness.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Deals
{
    public interface IDepthSnapshotService : IReadyStatusProvider
    {
        Task ReceiveAndApplyDepthSnapshot(IDeal newDeal, IPublicCancellationToken publicCancellationToken);
    }
}
