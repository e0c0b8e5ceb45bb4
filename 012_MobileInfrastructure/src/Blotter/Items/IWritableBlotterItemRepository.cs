/*
 * Declares the write side of a blotter item store: flag setters for ready, loading and
 * more-history states, single and batch updates with a separate ApplyUpdates, history appends,
 * reset and clear. Three events let the store ask its owner for updates, for older history from a
 * given id, or for a refresh.
 */
using System;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Infrastructure.Blotter.Items
{
    /// <summary>
    /// Handler shape for MoreHistoryRequested; the long argument is the oldest item id known to the
    /// raiser.
    /// </summary>
    public delegate void MoreHistoryRequestedDelegate(long oldestKnownId);
    
    public interface IWritableBlotterItemRepository
    {
        void SetIsReady(bool value);
        void SetIsLoading(bool value);
        void Reset();
        void SetHasMoreHistory(bool value);
        void AddUpdate(IBlotterItem addedOrUpdatedItem);
        void AddUpdates(IBlotterItem[] items);
        /// <summary>
        /// Declared apart from AddUpdate and AddUpdates, so adding an update and applying it are
        /// separate calls.
        /// </summary>
        void ApplyUpdates();

        event Action UpdatesRequested;
        event MoreHistoryRequestedDelegate MoreHistoryRequested;
        event Action RefreshRequested;

        void AddHistory(IBlotterItem[] items);
        void ClearItems();
    }
}
