/*
 * Writes an array of proto objects to a named cache file asynchronously, with a cancellation
 * token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Server.Repositories.Caching
{
    public interface ICacheFileStorageWriter<in TProtoObject>
    {
        Task WriteAsync(string fileName, TProtoObject[] protoDeals, CancellationToken cancellationToken);
    }
}
