/*
 * Looks up an item by id asynchronously, and the result may be null.
 */
using Mobile.Domain.Application.Ready;
using System.Threading.Tasks;

namespace Mobile.Domain.Repositories
{
    public interface IItemByIdProvider<TItem> : IReadyStatusProviderExtended
    {
        Task<TItem?> TryGetAsync(long id);
    }
}
