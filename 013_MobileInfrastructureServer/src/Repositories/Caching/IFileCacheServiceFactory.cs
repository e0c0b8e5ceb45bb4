/*
 * Creates a file cache service for a given directory, limited to stampable proto object types.
 */
using Core.Protobuf;

namespace Mobile.Infrastructure.Server.Repositories.Caching
{
    public interface IFileCacheServiceFactory<TProtoObject> where TProtoObject : IStampable
    {
        IFileCacheService<TProtoObject> Create(string cacheDirectory);
    }
}
