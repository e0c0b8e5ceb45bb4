/*
 * Blotter item store. Items holds the loaded entries, HasUpdates and HasMoreHistory are bool value
 * sources, and RequestUpdates, RequestMoreHistory and Refresh are fire-and-forget calls, with
 * loading and ready status exposed.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Blotter
{
    public interface IBlotterItemRepository : ILoadingStatusProvider, IReadyStatusProvider
    {
        IRepositoryItems<IBlotterItem> Items { get; }
        IValueSource<bool> HasUpdates { get; }
        IValueSource<bool> HasMoreHistory { get; }
        void RequestUpdates();
        void RequestMoreHistory();
        void Refresh();
    }
}
