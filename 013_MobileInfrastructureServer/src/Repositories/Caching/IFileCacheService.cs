/*
 * Loads, saves and clears an array-based file cache of proto objects; loading and saving are
 * asynchronous, and loading's token is optional.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Server.Repositories.Caching
{
    public interface IFileCacheService<TProtoObject>
    {
        Task<TProtoObject[]> LoadAsync(CancellationToken cancellationToken = default);
        Task SaveAsync(TProtoObject[] items, CancellationToken cancellationToken);
        void Clear();
    }
}
