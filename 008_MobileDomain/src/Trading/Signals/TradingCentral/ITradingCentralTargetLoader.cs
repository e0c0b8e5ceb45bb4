/*
 * Loads targets for many aliases at one term in a single async call, taking the framework
 * CancellationToken rather than the Bbsp loader's IPublicCancellationToken.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Trading.Signals.TradingCentral
{
    public interface ITradingCentralTargetLoader : IReadyStatusProviderExtended
    {
        Task<TradingCentralTargetDownloadResult> LoadAsync(
            IEnumerable<string> symbolAliases,
            TargetTerm targetTerm,
            CancellationToken cancellationToken);
    }
}
