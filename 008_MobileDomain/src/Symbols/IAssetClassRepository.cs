/*
 * Ready-status provider that exposes asset classes in an observable dictionary keyed by long.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections.Dictionary;

namespace Mobile.Domain.Symbols
{
    public interface IAssetClassRepository : IReadyStatusProvider
    {
        IRepositoryItemsDictionary<long, IAssetClass> AssetClasses { get; }
    }
}
