/*
 * Applies a partial filter request asynchronously and cancellably, returning success as a bool,
 * and reports readiness.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Blotter.Filter.Update
{
    public interface IBlotterFilterPartialUpdateService : IReadyStatusProviderExtended
    {
        Task<bool> UpdateFilterAsync(IPartialUpdateFilterRequest request, IPublicCancellationToken cancellationToken);
    }
}
