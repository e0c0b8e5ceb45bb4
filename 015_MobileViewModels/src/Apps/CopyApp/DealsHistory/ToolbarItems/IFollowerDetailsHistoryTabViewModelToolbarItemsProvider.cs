/*
 * Follower-details variant of the history toolbar items provider, with no members of its own.
 */
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems
{
    using Core.Container;

    public interface IFollowerDetailsHistoryTabViewModelToolbarItemsProvider : ICopyDealsHistoryTabViewModelToolbarItemsProvider
    {
    }
}
