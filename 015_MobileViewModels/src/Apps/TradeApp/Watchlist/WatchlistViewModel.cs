/*
 * Wraps one watchlist model for display in a list of watchlists. The key and editability are
 * copied once in the constructor, and name changes on the model become property-change
 * notifications for Name. The rename and remove commands ask the user through the dialog service
 * and pass the model, viewed as IDynamicWatchlistModel, to the watchlist manager service.
 */
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Watchlist;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
#nullable enable
namespace Mobile.ViewModels.Apps.TradeApp.Watchlist
{
    [Export(typeof(IWatchlistViewModel), Kind = InstanceKind.SingleInstancePerChildLifetimeScope)]
    public class WatchlistViewModel : ViewModel, IWatchlistViewModel
    {
        readonly IAllWatchlistRepository _allWatchlistRepository;
        readonly IDialogService _dialogService;
        /// <summary>
        /// The same model as _watchlistModel seen as IDynamicWatchlistModel, or null when it does
        /// not implement that interface. Rename and remove pass this reference on.
        /// </summary>
        readonly IDynamicWatchlistModel? _dynamicWatchlistModel;
        readonly IWatchlistManagerService _watchlistManagerService;
        readonly IWatchlistModel _watchlistModel;
        public WatchlistViewModel(IWatchlistModel watchlistModel, IWatchlistManagerService watchlistManagerService, IDialogService dialogService, IAllWatchlistRepository allWatchlistRepository)
        {
            _watchlistModel = watchlistModel;
            _watchlistManagerService = watchlistManagerService;
            _dialogService = dialogService;
            _allWatchlistRepository = allWatchlistRepository;
            _dynamicWatchlistModel = watchlistModel as IDynamicWatchlistModel;
            Model = watchlistModel;
            Key = watchlistModel.Key;
            // Read once here, so later changes to the model's editability are not reflected.
            IsEditable = watchlistModel.IsEditable;
            watchlistModel.NameChanged += OnNameChanged;
            // Renaming requires an editable watchlist. Removal additionally requires more than one
            // watchlist in the repository.
            EditWatchlistCommand = new MobileRelayCommand(ExecuteRename, CanEditWatchlist);
            RemoveWatchlistCommand = new MobileRelayCommand(ExecuteRemoveWatchlist, CanRemoveWatchlist);
        }

        /// <inheritdoc />
        public string Name => Model.Name;

        /// <inheritdoc />
        public bool IsEditable { get; }

        /// <inheritdoc />
        public bool IsRemovable => CanRemoveWatchlist();

        /// <inheritdoc />
        public string Key { get; }

        /// <inheritdoc />
        public IMobileCommand EditWatchlistCommand { get; }

        /// <inheritdoc />
        public IMobileCommand RemoveWatchlistCommand { get; }

        /// <inheritdoc />
        public IWatchlistModel Model { get; }

        /// <summary>
        /// Counts the repository items on every call. With exactly one watchlist, Count() is 1, the
        /// check fails, and the last watchlist cannot be removed.
        /// </summary>
        private bool CanRemoveWatchlist() => IsEditable && _allWatchlistRepository.Items.Count() > 1;

        private bool CanEditWatchlist() => IsEditable;

        /// <summary>
        /// The new name is ignored, because Name always reads Model.Name.
        /// </summary>
        void OnNameChanged(string newName)
        {
            RaisePropertyChanged(nameof(Name));
        }

        /// <summary>
        /// Shows a confirmation dialog with the current name. Removal happens only when the result
        /// succeeded with true; cancelling or any other result leaves the watchlist in place.
        /// </summary>
        private async void ExecuteRemoveWatchlist()
        {
            var result = await _dialogService.ShowConfirmationAsync(MobileStrings.Watchlists_Delete_Watchlist,
                string.Format(MobileStrings.DoYouWantToDeleteWatchlis_0_,Name),
                MobileStrings.OK,
                MobileStrings.Cancel);
            if (result.SucceededWith(true))
            {
                _watchlistManagerService.RemoveWatchlist(_dynamicWatchlistModel!);
            }
        }

        /// <summary>
        /// The input dialog starts with the current name. The rename is applied only when the
        /// dialog reports success, and its value is passed to the manager service.
        /// </summary>
        private async void ExecuteRename()
        {
            var renameResult = await _dialogService.ShowTextInputDialogAsync(new InputDialogOptions(MobileStrings.RenameWatchlist)
            {
                DefaultInputText = Name,
            });

            if (renameResult.IsSuccess)
            {
                _watchlistManagerService.RenameWatchlist(_dynamicWatchlistModel!, renameResult.Value!);
            }
        }

        /// <summary>
        /// Disposes both commands and detaches from the model's NameChanged, so the model no longer
        /// holds a reference to this view model.
        /// </summary>
        public override void Dispose()
        {
            EditWatchlistCommand.Dispose();
            RemoveWatchlistCommand.Dispose();
            _watchlistModel.NameChanged -= OnNameChanged;
            base.Dispose();
        }
    }
}
