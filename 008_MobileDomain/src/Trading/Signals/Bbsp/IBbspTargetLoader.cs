/*
 * Loads targets for many symbol aliases in one async call and reports readiness; it is cancelled
 * through IPublicCancellationToken, not the framework CancellationToken.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Trading.Signals.Bbsp
{
    public interface IBbspTargetLoader : IReadyStatusProviderExtended
    {
        Task<BbspTargetDownloadResult> LoadAsync(IEnumerable<string> symbolAliases, IPublicCancellationToken cancellationToken);
    }
}
