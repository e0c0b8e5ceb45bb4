/*
 * Runs the edit-symbols action. It follows the same branch as the add command, but an editable
 * current watchlist opens EditWatchlistViewModel. A non-editable one goes to
 * DuplicatePopularMarketWatchlistAsync from the base class.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Watchlist;
using Mobile.Domain.CId.Watchlist;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Commands
{
	/// <summary>
	/// One shared instance is exported under IEditSymbolsCommand.
	/// </summary>
	[Export(InstanceKind.SingleInstance, new[] { typeof(IEditSymbolsCommand) })]
	public class EditSymbolsCommand : EditSymbolsCommandBase, IEditSymbolsCommand
	{
		public EditSymbolsCommand(INavigationService navigationService, ICurrentWatchlistRepository currentWatchlistRepository, IPopularMarketsWatchlistRepository popularMarketsWatchlistRepository, IDuplicateWatchlistService duplicateWatchlistService)
			:base(navigationService, currentWatchlistRepository, popularMarketsWatchlistRepository, duplicateWatchlistService)
		{
		}

		protected override async Task ExecuteForMainThread()
		{
			if (this.CurrentWatchlistRepository.Current.IsEditable)
			{
				// The edit screen gets a null parameter, unlike the add command's parameter
				// object.
				this.NavigationService.Push(typeof (EditWatchlistViewModel), null);
				// Returning keeps an editable watchlist from reaching the duplicate path.
				return;
			}
			await DuplicatePopularMarketWatchlistAsync();
		}
	}
}
