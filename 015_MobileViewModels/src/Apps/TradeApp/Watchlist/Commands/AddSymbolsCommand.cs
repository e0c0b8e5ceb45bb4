/*
 * Runs the add-symbols action on the current watchlist. If that watchlist is editable, it pushes
 * the find-and-add symbol tree with symbol selection disabled. If not, it awaits
 * DuplicatePopularMarketWatchlistAsync from the shared base class and does not navigate.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Watchlist;
using Mobile.Domain.CId.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Commands
{
	/// <summary>
	/// One shared instance is exported under IAddSymbolsCommand.
	/// </summary>
	[Export(InstanceKind.SingleInstance, new[] { typeof(IAddSymbolsCommand) })]
	public class AddSymbolsCommand : EditSymbolsCommandBase, IAddSymbolsCommand
	{
		public AddSymbolsCommand(INavigationService navigationService, ICurrentWatchlistRepository currentWatchlistRepository, IPopularMarketsWatchlistRepository popularMarketsWatchlistRepository, IDuplicateWatchlistService duplicateWatchlistService)
			: base(navigationService, currentWatchlistRepository, popularMarketsWatchlistRepository, duplicateWatchlistService)
		{
		}

		protected override async Task ExecuteForMainThread()
		{
			if (this.CurrentWatchlistRepository.Current.IsEditable)
			{
				// With SymbolSelection.Disabled, the tree opens without symbol selection.
				this.NavigationService.Push(typeof (FindAndAddSymbolTreeViewModel), new FindAndAddSymbolTreeViewModelParameters(){SymbolSelection = SymbolSelection.Disabled});
				// Returning here keeps an editable watchlist from also being duplicated.
				return;
			}
			await DuplicatePopularMarketWatchlistAsync();
		}
	}
}
