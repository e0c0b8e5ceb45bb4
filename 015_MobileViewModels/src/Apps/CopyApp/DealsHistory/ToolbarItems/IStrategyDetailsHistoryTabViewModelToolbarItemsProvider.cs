/*
 * Strategy-details variant of the history toolbar items provider, with no members of its own.
 */
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems
{
    using System;
    using Core.Container;

    public interface IStrategyDetailsHistoryTabViewModelToolbarItemsProvider : ICopyDealsHistoryTabViewModelToolbarItemsProvider
    {
    }
}
