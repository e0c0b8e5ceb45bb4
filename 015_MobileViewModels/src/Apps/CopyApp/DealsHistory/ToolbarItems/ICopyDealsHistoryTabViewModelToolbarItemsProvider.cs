/*
 * Supplies the toolbar items of a copy deals history tab as a read-only collection; the provider
 * itself is disposable.
 */
using System;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems
{
    using System;
    using System.Collections.Generic;
    using Base.TabToolbarItems;
    using TradeApp;
    using Core.Tools.Extensions;

    public interface ICopyDealsHistoryTabViewModelToolbarItemsProvider : IDisposable
    {
        IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
    }
}
