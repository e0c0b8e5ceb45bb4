using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab;

/// <summary>
/// The overview tab's toolbar items: the symbol's watchlists (a check box a watchlist, the symbol added to or removed
/// from each as ticked). Dispose disposes the item.
/// </summary>
[Export(typeof(ISymbolOverviewTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
public sealed class SymbolOverviewTabViewModelToolbarItemsProvider : ISymbolOverviewTabViewModelToolbarItemsProvider
{
	private readonly ManageSymbolInWatchlistToolbarItemViewModel _manageSymbolInWatchlistItem;

	public SymbolOverviewTabViewModelToolbarItemsProvider(ISymbolContext symbolContext,
		Func<ISymbolContext, IManageSymbolInWatchlistCommand> manageSymbolInWatchlistCommandFactory)
	{
		_manageSymbolInWatchlistItem = new ManageSymbolInWatchlistToolbarItemViewModel(manageSymbolInWatchlistCommandFactory(symbolContext));
		TabToolbarItemViewModelCollection = [_manageSymbolInWatchlistItem];
	}

	public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }

	public void Dispose()
	{
		_manageSymbolInWatchlistItem.Dispose();
	}
}
