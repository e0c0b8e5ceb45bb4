/*
 * Drives a card that pages through Autochartist results for the current symbol. The constructor
 * starts a singular async load, and every broker configuration change starts it again. The load
 * fetches all results for the symbol's alias and broker, derives the distinct time frames, picks
 * the persisted or first one and filters the results to it. The filtered array and a selected
 * index back the next/previous commands and the "n/m" counter. Each selection goes to an async
 * switcher that reports when a view model starts and finishes loading, and each selection change
 * also rebuilds the trade view model when the selected result yields a trade side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Async;
using Mobile.Domain.Autochartist;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.Blotter.Items.Trade;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Apps.TradeApp.Autochartists.Details;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists
{
  [Export(InstanceKind.Transient, typeof(ISymbolOverviewAutochartistsCardViewModel))]
  public sealed class SymbolOverviewAutochartistsCardViewModel : ViewModel, ISymbolOverviewAutochartistsCardViewModel
  {
    /// <summary>
    /// Source for TimeFrames. CalculateTimeFrame refills it from the loaded results, and each entry
    /// is wrapped in a time-frame view model that receives this card.
    /// </summary>
    private readonly RepositoryItemsCollection<TimeFrame>
      _timeFramesCollection = new RepositoryItemsCollection<TimeFrame>();

    private const int ZeroIndex = 0;
    /// <summary>
    /// Value of _selectedAutochartistIndex while the filtered array is empty. With it the counter
    /// reads "0/0" and both flip commands are disabled.
    /// </summary>
    private const int UnknownIndex = -1;

    private readonly ICalculatedField<bool> _areMultipleChartScreensPresented;
    private readonly IAutochartistDetailsViewModelFactory _autochartistDetailsViewModelFactory;
    private readonly IAutochartistPersistenceService _autochartistPersistenceService;
    private readonly IAutochartistRepository _autochartistRepository;
    private readonly Func<IAutochartist, IAutochartistViewModel> _autochartistViewModelFactory;
    private readonly IAsyncInitializationSwitcher _autochartistViewModelSwitcher;
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
    private readonly ISingularAsyncOperation _getAutochartistsIfNeededAsyncOperation;
    private readonly ICalculatedField<bool> _isVisible;
    private readonly INavigationService _navigationService;
    private readonly ICalculatedField<string> _selectedAutochartistAndCountString;
    private readonly ISymbolContext _symbolContext;
    private readonly ITradeViewModelFactory _tradeViewModelFactory;
    /// <summary>
    /// Every result from the last successful load, across all time frames. IsVisible is true only
    /// when this array holds at least one item.
    /// </summary>
    private IAutochartist[] _allAutochartists = Array.Empty<IAutochartist>();
    private IAutochartistViewModel _autochartistViewModel;
    /// <summary>
    /// Subset of _allAutochartists whose Interval equals the selected TimeFrame in minutes.
    /// _selectedAutochartistIndex points into this array, not into _allAutochartists.
    /// </summary>
    private IAutochartist[] _autochartistsWithSelectedTimeFrame = Array.Empty<IAutochartist>();
    private bool _isLoadingAutoChartistImage;
    private IAutochartistViewModel _lastFullyLoadedAutochartistViewModel;
    private IAutochartist _selectedAutochartist;
    private int _selectedAutochartistIndex = UnknownIndex;
    private TimeFrame? _timeFrame;
    private IBlotterTradeViewModel _tradeViewModel;

    public SymbolOverviewAutochartistsCardViewModel(
      ISymbolContext symbolContext,
      ISingularAsyncOperationFactory singularAsyncOperationFactory,
      IAutochartistRepository autochartistRepository,
      Func<IAutochartist, IAutochartistViewModel> autochartistViewModelFactory,
      IMobileRelayCommandFactory mobileRelayCommandFactory,
      IBrokerConfigurationRepository brokerConfigurationRepository,
      IAutochartistDetailsViewModelFactory autochartistDetailsViewModelFactory,
      INavigationService navigationService,
      IAutochartistPersistenceService autochartistPersistenceService,
      INavigationCommandFactory navigationCommandFactory,
      IAsyncInitializationSwitcherFactory asyncInitializationSwitcherFactory,
      IViewModelCollectionFactory viewModelCollectionFactory,
      Func<TimeFrame, ISymbolOverviewAutochartistsCardViewModel, IAutochartistTimeFrameViewModel>
        autochartistTimeFrameViewModelFactory,
      ICurrentTraderAccountProvider currentTraderAccountProvider,
      ITradeViewModelFactory tradeViewModelFactory)
    {
      _symbolContext = symbolContext;
      _autochartistRepository = autochartistRepository;
      _autochartistViewModelFactory = autochartistViewModelFactory;
      _brokerConfigurationRepository = brokerConfigurationRepository;
      _autochartistDetailsViewModelFactory = autochartistDetailsViewModelFactory;
      _navigationService = navigationService;
      _autochartistPersistenceService = autochartistPersistenceService;
      _currentTraderAccountProvider = currentTraderAccountProvider;
      _tradeViewModelFactory = tradeViewModelFactory;

      _autochartistViewModelSwitcher = asyncInitializationSwitcherFactory.Create();
      // Any view model the switcher discards is disposed here, so replaced selections need no
      // disposal elsewhere.
      _autochartistViewModelSwitcher.Discarded += vm => vm.Dispose();
      _autochartistViewModelSwitcher.SwitchStarted += AutochartistViewModelSwitchStarted;
      _autochartistViewModelSwitcher.Switched += AutochartistViewModelSwitched;

      // A configuration change reruns the whole load, which also re-checks ShowAutochartists.
      _brokerConfigurationRepository.CurrentBrokerConfigurationChanged +=
        OnBrokerConfigurationOnCurrentBrokerConfigurationChanged;

      // Computed once now, while _allAutochartists is still empty, so the first value is false. It
      // is recalculated only when GetAutochartistsIfNeeded calls Refresh.
      _isVisible = CalculatedFields.CreateCalculatedField(this, nameof(IsVisible), CalculateIsVisible,
        CalculateIsVisible());
      // Example: index 1 in a filtered array of 4 shows "2/4", while an empty array with index -1
      // shows "0/0". It changes only through RefreshFlipCommands.
      _selectedAutochartistAndCountString =
        CalculatedFields.CreateCalculatedField(this, nameof(SelectedAutochartistAndCountString),
          () => $"{_selectedAutochartistIndex + 1}/{_autochartistsWithSelectedTimeFrame.Length}");
      _areMultipleChartScreensPresented = CalculatedFields.CreateCalculatedField(this,
        nameof(AreMultipleChartScreensPresented),
        () => _autochartistsWithSelectedTimeFrame.Length > 1);

      NextAutochartistCommand = mobileRelayCommandFactory.Create(GoToNext, CanGoToNext, true);
      PreviousAutochartistCommand = mobileRelayCommandFactory.Create(GoToPrevious, CanGoToPrevious, true);
      ShowDetailsCommand = navigationCommandFactory.Create(ShowDetailsView);

      TimeFrames = viewModelCollectionFactory
        .Create(_timeFramesCollection, f => autochartistTimeFrameViewModelFactory(f, this)).AsUIThreadCollection();

      // Created and started last, after the switcher, calculated fields and commands exist,
      // because the load ends by switching view models and refreshing those fields and commands.
      _getAutochartistsIfNeededAsyncOperation =
        singularAsyncOperationFactory.Create(nameof(SymbolOverviewAutochartistsCardViewModel),
          GetAutochartistsIfNeeded);
      _getAutochartistsIfNeededAsyncOperation.Start();
    }

    public IUIThreadCollection<IAutochartistTimeFrameViewModel> TimeFrames { get; }

    public bool IsVisible => _isVisible.Value;
    public bool AreMultipleChartScreensPresented => _areMultipleChartScreensPresented.Value;

    public IAutochartistViewModel AutochartistViewModel
    {
      get => _autochartistViewModel;
      private set => SetProperty(ref _autochartistViewModel, value);
    }

    public IAutochartistViewModel LastFullyLoadedAutochartistViewModel
    {
      get => _lastFullyLoadedAutochartistViewModel;
      private set => SetProperty(ref _lastFullyLoadedAutochartistViewModel, value);
    }

    public bool IsLoadingAutochartistImage
    {
      get => _isLoadingAutoChartistImage;
      private set => SetProperty(ref _isLoadingAutoChartistImage, value);
    }

    public TimeFrame? TimeFrame
    {
      get => _timeFrame;
      private set => SetProperty(ref _timeFrame, value);
    }

    public string SelectedAutochartistAndCountString => _selectedAutochartistAndCountString.Value;
    public IMobileCommand NextAutochartistCommand { get; }
    public IMobileCommand PreviousAutochartistCommand { get; }
    public IMobileCommand ShowDetailsCommand { get; }

    public IBlotterTradeViewModel TradeViewModel
    {
      get => _tradeViewModel;
      private set => SetProperty(ref _tradeViewModel, value);
    }

    public event Action TimeFrameChanged;

    /// <summary>
    /// Stores the chosen frame as the symbol's default so later loads prefer it. It then rebuilds
    /// the filtered array, selection and counter before raising TimeFrameChanged.
    /// </summary>
    public void SwitchTimeFrame(TimeFrame timeFrame)
    {
      TimeFrame = timeFrame;
      _autochartistPersistenceService.SetDefaultTimeFrame(_symbolContext.Value.Name, timeFrame);
      FilterAutochartistsByTimeFrame();
      TimeFrameChanged.Raise();
    }

    private void OnBrokerConfigurationOnCurrentBrokerConfigurationChanged() =>
      _getAutochartistsIfNeededAsyncOperation.Start();

    /// <summary>
    /// The new view model is exposed at once. LastFullyLoadedAutochartistViewModel keeps the
    /// previous one until AutochartistViewModelSwitched fires for this switch.
    /// </summary>
    private void AutochartistViewModelSwitchStarted(IAutochartistViewModel viewModel)
    {
      AutochartistViewModel = viewModel;
      IsLoadingAutochartistImage = true;
    }

    private void AutochartistViewModelSwitched(IAutochartistViewModel viewModel)
    {
      LastFullyLoadedAutochartistViewModel = viewModel;
      IsLoadingAutochartistImage = false;
    }

    /// <summary>
    /// Details are built for whichever result the last flip or filter selected, together with the
    /// symbol name, and pushed onto the navigation stack.
    /// </summary>
    private void ShowDetailsView()
    {
      var viewModel =
        _autochartistDetailsViewModelFactory.Create(_selectedAutochartist, _symbolContext.Value.Name,
          "autochartistWindow");
      _navigationService.Push(viewModel);
    }

    private bool CalculateIsVisible() => _allAutochartists.Any();

    /// <summary>
    /// True while another item follows the selected one. With 3 items, index 1 gives 3 &gt; 2 and
    /// is enabled, while index 2 gives 3 &gt; 3 and is disabled.
    /// </summary>
    private bool CanGoToNext() =>
      _autochartistsWithSelectedTimeFrame.Any() && _autochartistsWithSelectedTimeFrame.Length > _selectedAutochartistIndex + 1;

    /// <summary>
    /// Only the empty case is checked here. Keeping the index below the array length relies on
    /// CanGoToNext.
    /// </summary>
    private void GoToNext()
    {
      if (!_autochartistsWithSelectedTimeFrame.Any())
      {
        return;
      }

      _selectedAutochartistIndex += 1;

      _selectedAutochartist = _autochartistsWithSelectedTimeFrame[_selectedAutochartistIndex];
      _autochartistViewModelSwitcher.SwitchTo(_autochartistViewModelFactory(_selectedAutochartist));

      RefreshFlipCommands();
    }

    /// <summary>
    /// Enabled from index 1 upward. At index 0, or at -1 when the array is empty, it is disabled.
    /// </summary>
    private bool CanGoToPrevious() => _selectedAutochartistIndex > ZeroIndex;

    private void GoToPrevious()
    {
      if (!_autochartistsWithSelectedTimeFrame.Any())
      {
        return;
      }

      _selectedAutochartistIndex -= 1;

      _selectedAutochartist = _autochartistsWithSelectedTimeFrame[_selectedAutochartistIndex];
      _autochartistViewModelSwitcher.SwitchTo(_autochartistViewModelFactory(_selectedAutochartist));

      RefreshFlipCommands();
    }

    /// <summary>
    /// Stops if the broker hides Autochartists, then waits until the repository and account
    /// provider are ready, and stops again if the account has no broker name. Otherwise it loads
    /// results for the symbol's Autochartist alias, then rebuilds time frames, filtering and
    /// visibility in that order. Each early return leaves previously loaded results and state
    /// unchanged.
    /// </summary>
    private async Task GetAutochartistsIfNeeded(IPublicCancellationToken
      publicCancellationToken)
    {
      if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.ShowAutochartists)
      {
        return;
      }

      await ReadyStatusAsyncAwaiter.ReadyAsync(publicCancellationToken, _autochartistRepository, _currentTraderAccountProvider);

      var brokerName = _currentTraderAccountProvider.CurrentTraderAccount?.BrokerName;
      if (brokerName == null)
      {
        return;
      }

      var loadingResult = await _autochartistRepository
        .GetAsync(_symbolContext.Value.AutochartistAlias, brokerName, publicCancellationToken);
      _allAutochartists = loadingResult.Autochartists;

      // Must run before the filter, because the filter compares each Interval against the
      // TimeFrame this call sets.
      CalculateTimeFrame();
      FilterAutochartistsByTimeFrame();

      _isVisible.Refresh();
    }

    /// <summary>
    /// With no results it returns at once, so the previous frame list and TimeFrame stay. Otherwise
    /// the list is rebuilt from each result's interval, then sorted and de-duplicated. For example,
    /// five results spread over two intervals give two entries.
    /// </summary>
    private void CalculateTimeFrame()
    {
      if (!_allAutochartists.Any())
      {
        return;
      }

      _timeFramesCollection.Clear();

      var timeFrames = _allAutochartists.Select(autochartist => autochartist.Interval.FromMinutesToTimeFrame())
        .OrderBy(timeFrame => timeFrame)
        .Distinct();
      _timeFramesCollection.AddRange(timeFrames);

      // The persisted default wins only if the new results contain it. Otherwise the first frame
      // in sort order is chosen, which exists because the list was just filled from a non-empty
      // array.
      var defaultTimeFrame = _autochartistPersistenceService.GetDefaultTimeFrameFor(_symbolContext.Value.Name);

      if (defaultTimeFrame != null && _timeFramesCollection.Contains(defaultTimeFrame.Value))
      {
        TimeFrame = defaultTimeFrame.Value;
      }
      else
      {
        TimeFrame = _timeFramesCollection.FirstOrDefault();
      }

      // Raised even when the chosen frame equals the one already set.
      TimeFrameChanged.Raise();
    }

    /// <summary>
    /// Empty results leave the current selection as it is. Otherwise the selection resets to the
    /// first matching result, or to null with index -1 when nothing matches the frame, and the
    /// switcher is called in both cases.
    /// </summary>
    private void FilterAutochartistsByTimeFrame()
    {
      if (!_allAutochartists.Any())
      {
        return;
      }

      _autochartistsWithSelectedTimeFrame = _allAutochartists
        .Where(autochartist => autochartist.Interval == TimeFrame.ToMinutes())
        .ToArray();
      _selectedAutochartist = _autochartistsWithSelectedTimeFrame.FirstOrDefault();
      _autochartistViewModelSwitcher.SwitchTo(_autochartistViewModelFactory(_selectedAutochartist));
      // Set before RefreshFlipCommands so the counter and command states read the new index.
      _selectedAutochartistIndex = _autochartistsWithSelectedTimeFrame.Any() ? ZeroIndex : UnknownIndex;
      RefreshFlipCommands();
    }

    /// <summary>
    /// Shared by every selection change. It refreshes the counter, the multi-screen flag and both
    /// command states, then the trade view model.
    /// </summary>
    private void RefreshFlipCommands()
    {
      _selectedAutochartistAndCountString.Refresh();
      _areMultipleChartScreensPresented.Refresh();
      NextAutochartistCommand.RaiseCanExecuteChanged();
      PreviousAutochartistCommand.RaiseCanExecuteChanged();
      TryToCreateTradeViewModel();
    }

    private void TryToCreateTradeViewModel()
    {
      // The previous trade view model is disposed only when a new one replaces it. If the new
      // selection yields no trade side, the old one stays in place.
      if (_selectedAutochartist != null && _selectedAutochartist.TryToGetTradeSide(out var tradeSide))
      {
        TradeViewModel?.Dispose();
        TradeViewModel = _tradeViewModelFactory.Create(_symbolContext, tradeSide.Value, "autochartistWindow#light");
      }
    }

    /// <summary>
    /// Handlers are detached before the commands, switcher, collection and load operation are
    /// disposed. The trade view model is disposed last, before the base.
    /// </summary>
    public override void Dispose()
    {
      _autochartistViewModelSwitcher.SwitchStarted -= AutochartistViewModelSwitchStarted;
      _autochartistViewModelSwitcher.Switched -= AutochartistViewModelSwitched;
      _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -=
        OnBrokerConfigurationOnCurrentBrokerConfigurationChanged;
      NextAutochartistCommand.Dispose();
      PreviousAutochartistCommand.Dispose();
      ShowDetailsCommand.Dispose();
      _autochartistViewModelSwitcher.Dispose();
      TimeFrames.Dispose();
      _getAutochartistsIfNeededAsyncOperation.Dispose();
      TradeViewModel?.Dispose();
      base.Dispose();
    }
  }
}
