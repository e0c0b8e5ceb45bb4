/*
 * One checkbox row in the symbol-in-watchlists dialog. It holds the watchlist model, a title
 * copied from the watchlist name at construction, and a checked flag that raises change
 * notification.
 */
using Mobile.Domain.CId.Watchlist;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists
{
    public class SymbolInWatchlistsItemViewModel : ViewModel, ISymbolInWatchlistsItemViewModel
    {
        private bool _isChecked;

        public SymbolInWatchlistsItemViewModel(IDynamicWatchlistModel watchlistModel)
        {
            WatchlistModel = watchlistModel;
            Title = watchlistModel.Name;
        }

        public string Title { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // Setting the same value raises no PropertyChanged, so the initial value from the
                // factory or a repeated tap does not notify.
                if (_isChecked == value)
                    return;

                _isChecked = value;
                RaisePropertyChanged(nameof(IsChecked));
            }
        }

        public IDynamicWatchlistModel WatchlistModel { get; }
    }
}
