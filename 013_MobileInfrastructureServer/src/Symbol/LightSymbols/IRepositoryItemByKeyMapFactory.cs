/*
 * Creates a key-to-item map over repository items, using a key selector supplied by the caller.
 */
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Server.Symbol.LightSymbols
{
    public interface IRepositoryItemByKeyMapFactory
    {
        IRepositoryItemByKeyMap<TItem, TKey> CreateMap<TItem, TKey>(IRepositoryItems<TItem> repositoryItems, Func<TItem, TKey> keyGetter);
    }
}
