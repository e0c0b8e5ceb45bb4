/*
 * Loads pattern results for a symbol alias and broker name as a cancellable Promise of
 * LoadingAutochartistResult, and reports readiness through IReadyStatusProviderExtended.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Autochartist
{
    public interface IAutochartistLoader : IReadyStatusProviderExtended
    {
        Promise<LoadingAutochartistResult> LoadAsync(string symbolAlias, string brokerName,
            IPublicCancellationToken cancellationToken);
    }
}
