/*
 * Supplies the toolbar item view models of the symbol overview tab and is disposed with its owner.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab
{
	public interface ISymbolOverviewTabViewModelToolbarItemsProvider : IDisposable
	{
		IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
	}
}
