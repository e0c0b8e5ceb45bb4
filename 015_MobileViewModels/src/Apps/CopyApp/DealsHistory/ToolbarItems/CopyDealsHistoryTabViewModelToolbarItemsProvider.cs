/*
 * Base for history tab toolbar providers. It calls the given factory once at construction and
 * exposes the single resulting filter item as the tab's toolbar items; Dispose passes that
 * collection to DisposeAll. Subclasses only supply a factory typed to their own filter item
 * interface.
 */
namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems
{
    using System;
    using System.Collections.Generic;
    using Base.TabToolbarItems;
    using TradeApp;
    using Core.Tools.Extensions;
     
    public abstract class CopyDealsHistoryTabViewModelToolbarItemsProvider: ICopyDealsHistoryTabViewModelToolbarItemsProvider
    {
        protected CopyDealsHistoryTabViewModelToolbarItemsProvider(Func<ICopyHistoryFilterToolbarItemViewModel> copyHistoryFilterToolbarItemViewModelFactory)
        {
            TabToolbarItemViewModelCollection = new IToolbarItemViewModel[]
                                                {
                                                    copyHistoryFilterToolbarItemViewModelFactory()
                                                };
        }

        public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get;  }

        public void Dispose() => TabToolbarItemViewModelCollection.DisposeAll();
    }
}
