/*
 * Handles the web view's request for a new trading account by running the command of a matching,
 * visible menu item. Items are checked in collection order, and only the first visible
 * new-trading, new-demo or new-live account item is executed.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Apps.Menu;
using Mobile.ViewModels.Apps.Menu.Items.NewAccount;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.PostMessages;

[Export(typeof(IWebViewOpenNewTradingAccountRequestedHandler))]
public class WebViewOpenNewTradingAccountRequestedHandler : IWebViewOpenNewTradingAccountRequestedHandler
{
    private readonly Lazy<IMenuItemsObservableCollection> _menuItemsObservableCollectionLazy;

    public WebViewOpenNewTradingAccountRequestedHandler(Lazy<IMenuItemsObservableCollection> menuItemsObservableCollectionLazy)
    {
        _menuItemsObservableCollectionLazy = menuItemsObservableCollectionLazy;
    }

    public void Handle(string brokerImmutableSimplifiedName)
    {
        // The loop returns after the first command it runs, so at most one account flow starts. If
        // no item matches, nothing happens.
        foreach (var menuItem in _menuItemsObservableCollectionLazy.Value)
        {
            switch (menuItem)
            {
                case INewTradingAccountMenuItemViewModel when menuItem.IsVisible:
                    // The null-conditional call means a matching item with no command stops the
                    // search without doing anything.
                    menuItem.Command?.Execute();
                    return;

                case INewDemoAccountMenuItemViewModel when menuItem.IsVisible:
                    menuItem.Command?.Execute();
                    return;

                case INewLiveAccountMenuItemViewModel when menuItem.IsVisible:
                    menuItem.Command?.Execute();
                    return;
            }
        }
    }
}
