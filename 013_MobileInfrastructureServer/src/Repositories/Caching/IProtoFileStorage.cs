/*
 * Converts between a byte archive and proto objects; reading returns a typed cache result, writing
 * takes a protection data string.
 */
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Repositories.Caching
{
    public interface IProtoFileStorage<TProtoObject>
    {
        CacheReadResult<TProtoObject> Read(byte[] archive);
        byte[] Write(IEnumerable<TProtoObject> protoObjects, string protectionData);
    }
}
