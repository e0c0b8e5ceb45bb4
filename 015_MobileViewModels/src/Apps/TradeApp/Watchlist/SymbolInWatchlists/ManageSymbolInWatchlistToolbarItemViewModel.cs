using Core.Binding.Core;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists;

/// <summary>
/// The toolbar's star that runs the symbol's ManageSymbolInWatchlistCommand (its watchlists dialog); owns the command.
/// </summary>
public sealed class ManageSymbolInWatchlistToolbarItemViewModel : ViewModel, IToolbarItemViewModel
{
	public ManageSymbolInWatchlistToolbarItemViewModel(IManageSymbolInWatchlistCommand command)
	{
		Command = command;
	}

	public TabToolbarItemKind Kind => TabToolbarItemKind.MarkFavorite;

	public bool IsVisible => true;

	public IMobileCommand Command { get; }

	public string Title => MobileStrings.Watchlists;

	public override void Dispose()
	{
		Command.Dispose();
		base.Dispose();
	}
}
