using System.Collections.Generic;
using Core.Container;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab;

/// <summary>
/// The overview tab's toolbar items: none of its own (it is made without the symbol context, so it has nothing
/// symbol-specific to offer), as the symbol's price alerts tab.
/// </summary>
[Export(typeof(ISymbolOverviewTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
public sealed class SymbolOverviewTabViewModelToolbarItemsProvider : ISymbolOverviewTabViewModelToolbarItemsProvider
{
	public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; } = [];

	public void Dispose()
	{
	}
}
