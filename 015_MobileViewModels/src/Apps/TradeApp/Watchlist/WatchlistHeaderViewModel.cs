/*
 * Rows come from the all-watchlists repository: each Reset rebuilds one view model per model and
 * re-derives the selection by key from the current-watchlist repository. A selection made on the
 * UI travels one way only: the setter schedules a write to that repository on the main thread. The
 * repository's CurrentChanged event then updates the stored selection and notifies the binding.
 * The constructor subscribes first and then builds once, so later changes are never missed.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Watchlist;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Commands;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

/// <summary>
/// The watchlist selector above the rows: every watchlist, the current one (selecting one, or the select command stepping to the next, makes it current), and
/// the commands to add or edit symbols and to create a new, empty watchlist under the name given in a text dialog, which then becomes current.
/// The watchlist repositories belong to the main thread, while the selector binds on the UI thread: the selected
/// watchlist is kept here from the main thread's events, and a selection from the UI is handed to the main thread.
/// </summary>
[Export(typeof(IWatchlistHeaderViewModel), Kind = InstanceKind.PerDependency)]
public sealed class WatchlistHeaderViewModel : ViewModel, IWatchlistHeaderViewModel
{
    private readonly IAllWatchlistRepository _allWatchlistRepository;
    private readonly ICurrentWatchlistRepository _currentWatchlistRepository;
    private readonly IWatchlistManagerService _watchlistManagerService;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly Func<IWatchlistModel, IWatchlistViewModel> _watchlistViewModelFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IDialogService _dialogService;
    /// <summary>
    /// Starts empty rather than null, so the first rebuild has an old list to dispose and the step
    /// command's check has a count to read.
    /// </summary>
    private List<IWatchlistViewModel> _watchlists = [];
    /// <summary>
    /// Written only by OnCurrentChanged, never by the setter, so the UI sees a new selection only
    /// after the main thread has applied it to the repository.
    /// </summary>
    private IWatchlistViewModel? _selectedWatchlist;

    public WatchlistHeaderViewModel(
        IAddSymbolsCommand addSymbolsCommand,
        IEditSymbolsCommand editSymbolsCommand,
        IAllWatchlistRepository allWatchlistRepository,
        ICurrentWatchlistRepository currentWatchlistRepository,
        IWatchlistManagerService watchlistManagerService,
        IBuildConfiguration buildConfiguration,
        Func<IWatchlistModel, IWatchlistViewModel> watchlistViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IMainThreadDispatcher mainThreadDispatcher,
        IDialogService dialogService)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
        _dialogService = dialogService;
        AddSymbolsCommand = addSymbolsCommand;
        EditSymbolsCommand = editSymbolsCommand;
        _allWatchlistRepository = allWatchlistRepository;
        _currentWatchlistRepository = currentWatchlistRepository;
        _watchlistManagerService = watchlistManagerService;
        _buildConfiguration = buildConfiguration;
        _watchlistViewModelFactory = watchlistViewModelFactory;
        // Enabled only while the manager service is ready; the IsReadyChanged subscription below
        // re-evaluates it.
        CreateWatchlistCommand = mobileRelayCommandFactory.Create(CreateWatchlist, () => _watchlistManagerService.IsReady);
        // Needs at least two watchlists to step. With one or none it stays disabled, which also
        // keeps the modulo in SelectNextWatchlist off a zero count.
        SelectWatchlistCommand = mobileRelayCommandFactory.Create(SelectNextWatchlist, () => _watchlists.Count > 1);
        _allWatchlistRepository.Items.Reset += OnWatchlistsChanged;
        _currentWatchlistRepository.CurrentChanged += OnCurrentChanged;
        _watchlistManagerService.IsReadyChanged += CreateWatchlistCommand.RaiseCanExecuteChanged;
        // Builds the initial list and selection from the repositories' present state.
        OnWatchlistsChanged();
    }

    public IAddSymbolsCommand AddSymbolsCommand { get; }

    public IEditSymbolsCommand EditSymbolsCommand { get; }

    public IMobileCommand CreateWatchlistCommand { get; }

    public IEnumerable<IWatchlistViewModel> Watchlists => _watchlists;

    public IWatchlistViewModel? SelectedWatchlist
    {
        get => _selectedWatchlist;
        set
        {
            // Null, or the key already selected, is ignored.
            if (value != null && value.Key != _selectedWatchlist?.Key)
            {
                _mainThreadDispatcher.TryExecuteSyncOrSchedule(() =>
                {
                    // Checked again on the main thread, since the current watchlist may have
                    // changed before the scheduled action runs.
                    if (value.Key != _currentWatchlistRepository.Current?.Key)
                    {
                        _currentWatchlistRepository.Current = value.Model;
                    }
                }, nameof(SelectedWatchlist));
            }
        }
    }

    public IMobileCommand SelectWatchlistCommand { get; }

    private void OnWatchlistsChanged()
    {
        var old = _watchlists;
        // The new list is assigned before the old view models are disposed, so Watchlists never
        // hands out disposed items.
        _watchlists = _allWatchlistRepository.Items.Select(_watchlistViewModelFactory).ToList();
        old.ForEach(w => w.Dispose());
        RaisePropertyChanged(nameof(Watchlists));
        // The previously selected instance belonged to the old list, so the selection must be
        // found again in the new one.
        OnCurrentChanged();
        SelectWatchlistCommand.RaiseCanExecuteChanged();
    }

    /// <summary>The command form of the selection: the watchlist after the current one becomes current (after the last, the first).</summary>
    private void SelectNextWatchlist()
    {
        // With three watchlists and index 2 selected, (2 + 1) % 3 gives 0, the first; with nothing
        // selected, -1 gives 0.
        var index = SelectedWatchlist is { } selected ? _watchlists.IndexOf(selected) : -1;
        SelectedWatchlist = _watchlists[(index + 1) % _watchlists.Count];
    }

    private void OnCurrentChanged()
    {
        // When nothing is current, or the current key has no row, the selection becomes null.
        _selectedWatchlist = _watchlists.FirstOrDefault(w => w.Key == _currentWatchlistRepository.Current?.Key);
        RaisePropertyChanged(nameof(SelectedWatchlist));
    }

    private async void CreateWatchlist()
    {
        var name = await _dialogService.ShowTextInputDialogAsync(new InputDialogOptions(MobileStrings.CreateWatchlist)
        {
            Hint = MobileStrings.DuplicatePopularMarketWatchlistDialogView_NewWatchlistName
        });
        // A cancelled dialog creates nothing.
        if (!name.IsSuccess)
        {
            return;
        }

        _watchlistManagerService.CreateWatchlist(name.Value, _buildConfiguration.OriginalImmutableSimplifiedName, []).Completed += result =>
        {
            if (result.Succeed)
            {
                // Sets the repository rather than the field, so the selection follows through
                // OnCurrentChanged like any other change.
                _currentWatchlistRepository.Current = result.Value;
            }
        };
    }

    public override void Dispose()
    {
        _allWatchlistRepository.Items.Reset -= OnWatchlistsChanged;
        _currentWatchlistRepository.CurrentChanged -= OnCurrentChanged;
        // Unsubscribed before the command is disposed, so a late readiness change cannot reach a
        // disposed command.
        _watchlistManagerService.IsReadyChanged -= CreateWatchlistCommand.RaiseCanExecuteChanged;
        CreateWatchlistCommand.Dispose();
        SelectWatchlistCommand.Dispose();
        // The row view models were built here by the factory, so they are disposed here.
        _watchlists.ForEach(w => w.Dispose());
        base.Dispose();
    }
}
