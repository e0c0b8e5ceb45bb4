/*
 * Declares a disposable source of the toolbar item view models that a history tab shows, handed
 * out as a read-only collection.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public interface IHistoryTabViewModelToolbarItemsProvider : IDisposable
    {
        IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
    }
}
