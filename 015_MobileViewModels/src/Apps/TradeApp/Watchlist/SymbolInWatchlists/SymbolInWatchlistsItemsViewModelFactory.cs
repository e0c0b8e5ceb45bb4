/*
 * Builds the dialog items for a symbol, one per cloud watchlist in repository order. A row starts
 * checked when that watchlist's symbols already contain the symbol name.
 */
using Core.Container;
using Mobile.Domain.CId.Watchlist;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists
{
    [Export(typeof(ISymbolInWatchlistsItemsViewModelFactory), InstanceKind.SingleInstancePerContainer)]
    public class SymbolInWatchlistsItemsViewModelFactory : ISymbolInWatchlistsItemsViewModelFactory
    {
        private readonly ICloudWatchlistRepository _cloudWatchlistRepository;

        public SymbolInWatchlistsItemsViewModelFactory(
            ICloudWatchlistRepository cloudWatchlistRepository)
        {
            _cloudWatchlistRepository = cloudWatchlistRepository;
        }

        /// <summary>
        /// Returns an empty array when the repository has no watchlists; the manage command then
        /// shows no dialog.
        /// </summary>
        public ISymbolInWatchlistsItemViewModel[] Create(string symbolName)
        {
            return _cloudWatchlistRepository.Watchlists
                .Select(model => CreateSymbolInWatchlistsItemViewModel(symbolName, model))
                .ToArray();
        }

        private static ISymbolInWatchlistsItemViewModel CreateSymbolInWatchlistsItemViewModel(
            string symbolName, IDynamicWatchlistModel model)
        {
            // The initial tick is an exact Contains match on the symbol name against the
            // watchlist's current symbols.
            return new SymbolInWatchlistsItemViewModel(model)
            {
                IsChecked = model.Symbols.Contains(symbolName)
            };
        }
    }
}
