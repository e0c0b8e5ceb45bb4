using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Repositories.Caching
{
    /// <summary>
    /// What reading a cache file gave: the state and the items, empty unless the read succeeded.
    /// </summary>
    public class CacheFileReadResult<TProtoObject>
    {
        public CacheFileReadResult(CacheReadResultState state, IReadOnlyList<TProtoObject> items)
        {
            State = state;
            Items = items;
        }

        public CacheReadResultState State { get; }

        public IReadOnlyList<TProtoObject> Items { get; }
    }
}
