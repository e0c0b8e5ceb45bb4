/*
 * Same signature as the loader's LoadAsync under the name GetAsync: a cancellable Promise of
 * LoadingAutochartistResult for an alias and broker, plus ready status.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Autochartist
{
    public interface IAutochartistRepository : IReadyStatusProviderExtended
    {
        Promise<LoadingAutochartistResult> GetAsync(string symbolAlias, string brokerName,
            IPublicCancellationToken cancellationToken);
    }
}
