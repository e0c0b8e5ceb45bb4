using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Repositories.Caching
{
    /// <summary>
    /// The items of a cache archive and the protection data written with them.
    /// </summary>
    public class CacheReadResult<TProtoObject>
    {
        public CacheReadResult(IReadOnlyList<TProtoObject> items, string protectionData)
        {
            Items = items;
            ProtectionData = protectionData;
        }

        public IReadOnlyList<TProtoObject> Items { get; }

        public string ProtectionData { get; }
    }
}
