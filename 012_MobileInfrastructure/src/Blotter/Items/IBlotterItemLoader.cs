/*
 * Extends IReadyStatusProviderExtended with two cancellable loads that return item arrays, an
 * IsLoadingMore flag, and an AddedOrUpdated event that delivers one item at a time outside those
 * loads' results.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Blotter.Events;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Blotter.Items
{
    public interface IBlotterItemLoader: IReadyStatusProviderExtended
    {
        bool IsLoadingMore { get; }
        Task<IBlotterItem[]> LoadNewest(IPublicCancellationToken token);
        /// <summary>
        /// Unlike LoadNewest, this call takes an oldestId, which lets the caller say where the
        /// earlier result ended.
        /// </summary>
        Task<IBlotterItem[]> LoadMore(long oldestId, IPublicCancellationToken token);
        /// <summary>
        /// Subscribers receive single items, while both load methods hand back whole arrays.
        /// </summary>
        event Action<IBlotterItem> AddedOrUpdated;
    }
}
