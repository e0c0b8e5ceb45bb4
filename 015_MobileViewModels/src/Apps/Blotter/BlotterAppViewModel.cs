/*
 * Wires up the blotter screen. The item factory turns each blotter item in the repository into an
 * item view model, exposed as a UI-thread collection. The error view model, the repository's
 * readiness and its item list drive two calculated visibility flags. The view sets the index of
 * the lowest fully shown item through a mutable field. Each change of that index asks the
 * repository for more history when the list is near its end, and marks every item up to that index
 * as shown. Retry and the error-invalidation handler refresh the repositories, and Dispose
 * detaches the event handlers before disposing the owned child view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.Filter;
using Mobile.ViewModels.Apps.Blotter.Items;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.ViewModels.Apps.Blotter
{
    [Export(InstanceKind.Singleton, typeof(BlotterAppViewModel))]
    public class BlotterAppViewModel :
        PageViewModel<BlotterAppViewModelParameters>, IAppViewModel, IPageViewModelWithoutBackStack, Controls.ActionBar.IAccountSelectorProvider,
        IPageViewModelWithoutTradeTabsBelow, IDroidSpecificCustomBackPressedHandlerViewModel, IScreenWithToolbar
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterAppViewModel));
        
        private readonly ICalculatedField<bool> _areItemsVisibleField;
        private readonly IBlotterFilterRepository _blotterFilterRepository;
        private readonly IBlotterItemRepository _blotterItemRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICalculatedField<bool> _isNoEventsFoundTextVisibleField;
        private readonly IViewModelCollection<IBlotterItemViewModel> _itemViewModels;
        /// <summary>
        /// Starts at -1, meaning no item is shown yet, since Take(-1 + 1) selects nothing. The same
        /// field is handed to the loading-more view model, so both read one value.
        /// </summary>
        private readonly IThreadSafeField<int> _lastShownItemIndexMutable;
        private readonly IMultiAppNavigationService _multiAppNavigationService;
        private bool _isRefreshing;

        public BlotterAppViewModel(
            IBuildConfiguration buildConfiguration,
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IBlotterFilterRepository blotterFilterRepository,
            IBlotterItemRepository blotterItemRepository,
            IBlotterItemViewModelFactory viewModelFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            Func<IBlotterErrorViewModel> blotterErrorViewModelFactory,
            IMultiAppNavigationService multiAppNavigationService,
            Func<IBlotterFilterToolbarItemViewModel> filterToolbarItemViewModelFactory,
            Func<IThreadSafeField<int>, IBlotterLoadingMoreViewModel> blotterLoadingMoreViewModelFactory,
            IAnalyticService analyticService,
            ILinkedAccountsSelectorViewModelFactory linkedAccountsSelectorViewModelFactory,
            IValidationAdapterFactory validationAdapterFactory
        ) : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {
            _buildConfiguration = buildConfiguration;
            _blotterFilterRepository = blotterFilterRepository;
            _blotterItemRepository = blotterItemRepository;
            _multiAppNavigationService = multiAppNavigationService;
            // The view model factory maps every repository item to an item view model. Items wraps
            // that same collection for UI-thread consumers, and it is Items that Dispose releases.
            _itemViewModels = viewModelCollectionFactory.Create(_blotterItemRepository.Items, viewModelFactory.Create);
            Items = _itemViewModels.AsUIThreadCollection();
            LoadingStatusViewModel = loadingStatusViewModelFactory(_blotterItemRepository);
            HasNewEventsViewModel = _blotterItemRepository.HasUpdates.ToThreadSafeViewModel();
            ErrorViewModel = blotterErrorViewModelFactory();
            ToolbarItems = filterToolbarItemViewModelFactory().AsArray();
            ShowNewEventsCommand = new MobileRelayCommand(
                () =>
                {
                    // Asks the repository for pending updates, then clears IsRefreshing, whose
                    // setter raises the property change.
                    _blotterItemRepository.RequestUpdates();
                    IsRefreshing = false;
                });
            // Retry can execute only while an error code is present. OnBlotterErrorInvalidated
            // re-raises CanExecuteChanged whenever that code changes.
            RetryCommand = new MobileRelayCommand(Retry, AnyError);
            // Created before LoadingMoreViewModel because that view model receives this exact
            // field. Every change of the index goes to OnLastShownItemIndexChanged.
            _lastShownItemIndexMutable = this.CreateMutable(-1, OnLastShownItemIndexChanged);
            _areItemsVisibleField = this.CreateCalculatedField(nameof(AreItemsVisible), () => NoError);
            // True only when there is no error, the repository is ready and the list is empty. For
            // example, ready, empty and no error gives true, while a repository that is not yet
            // ready gives false even with no items, so the text stays hidden during loading.
            _isNoEventsFoundTextVisibleField = this.CreateCalculatedField(nameof(IsNoEventsFoundTextVisible), () => NoError && _blotterItemRepository.IsReady && _blotterItemRepository.Items.IsEmpty());
            // Handlers are attached only after both calculated fields exist, because each of these
            // handlers refreshes one of them.
            _blotterItemRepository.IsReadyChanged += OnBlotterItemRepositoryIsReadyChanged;
            _blotterItemRepository.Items.Changed += OnRepositoryItemsChanged;
            ErrorViewModel.ErrorCodeValueSource.Invalidated += OnBlotterErrorInvalidated;
            LoadingMoreViewModel = blotterLoadingMoreViewModelFactory(_lastShownItemIndexMutable);
            LinkedAccountsSelectorViewModel = linkedAccountsSelectorViewModelFactory.Create(AccountSelectorFilterType.AllAccounts);
            // A blotter-opened analytic event is tracked each time this view model is constructed.
            analyticService.Track(new BlotterOpenedAnalyticEvent());
        }
        
        public bool IsRefreshing
        {
            get => _isRefreshing;
            private set
            {
                _isRefreshing = value;
                RaisePropertyChanged();
            }
        }
        
        /// <summary>
        /// True when the error view model's code value is null.
        /// </summary>
        private bool NoError => !AnyError();
        public IBlotterLoadingMoreViewModel LoadingMoreViewModel { get; }
        public IBlotterErrorViewModel ErrorViewModel { get; }
        public IThreadSafeValueSourceViewModel<bool> HasNewEventsViewModel { get; }
        public IUIThreadCollection<IBlotterItemViewModel> Items { get; }
        public ILoadingStatusViewModel LoadingStatusViewModel { get; }
        public IMobileCommand ShowNewEventsCommand { get; }

        /// <summary>
        /// Индекс самого нижнего <see cref="IBlotterItem"/>-а, полностью отображенного
        /// на экране.
        /// </summary>
        public int LastShownItemIndex
        {
            get => _lastShownItemIndexMutable.Get();
            set => _lastShownItemIndexMutable.Set(value);
        }

        public MobileRelayCommand RetryCommand { get; }

        /// <summary>
        /// Возвращает значение, показывающее, должен ли список событий быть отображен.
        /// </summary>
        public bool AreItemsVisible => _areItemsVisibleField.Value;

        public bool IsNoEventsFoundTextVisible => _isNoEventsFoundTextVisibleField.Value;

        public ILinkedAccountsSelectorViewModel LinkedAccountsSelectorViewModel { get; }

        public override string Title => string.Empty;

        /// <summary>
        /// A back press does not pop a back stack; it always navigates to the trade terminal app,
        /// passing PublicCancellationToken.None.
        /// </summary>
        public void HandleBackPressed() => _multiAppNavigationService.NavigateTo(AppKind.TradeTerminal, cancellationToken: PublicCancellationToken.None);

        public override string AnalyticScreenId => "BlotterApp";

        public IReadOnlyCollection<IToolbarItemViewModel> ToolbarItems { get; }

        private void Retry()
        {
            // When the item repository is not ready, the filter repository is refreshed first.
            // Items are refreshed in every case, so a ready repository gets only the item refresh.
            if (_blotterItemRepository.IsNotReady())
                _blotterFilterRepository.Refresh();

            _blotterItemRepository.Refresh();
        }

        private bool AnyError() => ErrorViewModel.ErrorCodeValueSource.Value != null;

        /// <summary>
        /// Runs whenever the error code changes. It logs the state, updates Retry's availability
        /// and recalculates both visibility flags from the new code.
        /// </summary>
        private void OnBlotterErrorInvalidated()
        {
            LogErrorState();
            RetryCommand.RaiseCanExecuteChanged();
            _areItemsVisibleField.Refresh();
            _isNoEventsFoundTextVisibleField.Refresh();

            // A new error while the repository already reports ready triggers an item refresh.
            // While the repository is not ready, nothing is refreshed here.
            if (AnyError() && _blotterItemRepository.IsReady)
                _blotterItemRepository.Refresh();
        }

        private void LogErrorState()
        {
            // Missing values are written as the literal "null", so each of the three info lines
            // always has content.
            string errorCodeOrNull = ErrorViewModel.ErrorCodeValueSource.Value == null ? "null" : ErrorViewModel.ErrorCodeValueSource.Value.ToString();
            string? errorMessage = ErrorViewModel.ErrorMessage ?? "null";
            _logger.Info(
                $"Current blotter error is {errorCodeOrNull}." +
                $"NoError returns {NoError}." +
                $"ErrorViewModel.ErrorMessage is {errorMessage}.");
            _logger.Info(
                $"_blotterItemRepository: IsLoading returns {_blotterItemRepository.IsLoading}," +
                $"IsReady returns {_blotterItemRepository.IsReady}." +
                $"Items.IsEmpty() returns {_blotterItemRepository.Items.IsEmpty()}." +
                $"Items.Count is {_blotterItemRepository.Items.Count}.");
            _logger.Info($"LoadingStatusViewModel.IsLoading returns {LoadingStatusViewModel.IsLoading}.");
        }

        /// <summary>
        /// Both the item list and readiness feed the no-events flag, so a change in either one
        /// recalculates it.
        /// </summary>
        private void OnRepositoryItemsChanged() => _isNoEventsFoundTextVisibleField.Refresh();

        private void OnBlotterItemRepositoryIsReadyChanged() => _isNoEventsFoundTextVisibleField.Refresh();

        private void OnLastShownItemIndexChanged(int lastShownItemIndex)
        {
            // More history is requested before items are marked as shown, on every index change.
            StartLoadingMoreItemsIfNeeded(lastShownItemIndex);
            RaiseItemsOnShown(lastShownItemIndex);
        }

        /// <summary>
        /// Marks the first index + 1 item view models as shown. For example, index 3 calls OnShown
        /// on items 0 to 3, and -1 calls it on none. Items shown by an earlier index receive
        /// OnShown again.
        /// </summary>
        private void RaiseItemsOnShown(int lastShownItemIndex)
        => _itemViewModels
            .Take(lastShownItemIndex + 1)
            .ForEach(viewModel => viewModel.OnShown());

        private void StartLoadingMoreItemsIfNeeded(int lastShownItemIndex)
        {
            int itemsLeftCountToLoadMore = _buildConfiguration.BlotterItemsLeftCountToLoadMore;
            // The threshold is Count - 1 - itemsLeftCountToLoadMore. With 50 items and a setting
            // of 5, the threshold is 44, so index 44 or higher requests more history and 43 does
            // not. With an empty list the threshold is -6, so even -1 triggers a request.
            bool isNearLastListElement =
                lastShownItemIndex >= _blotterItemRepository.Items.Count - 1 - itemsLeftCountToLoadMore;
            if (isNearLastListElement)
                _blotterItemRepository.RequestMoreHistory();
        }

        public override void Dispose()
        {
            // Handlers are detached first, so events that arrive during teardown cannot reach the
            // child view models disposed below.
            _blotterItemRepository.IsReadyChanged -= OnBlotterItemRepositoryIsReadyChanged;
            _blotterItemRepository.Items.Changed -= OnRepositoryItemsChanged;
            ErrorViewModel.ErrorCodeValueSource.Invalidated -= OnBlotterErrorInvalidated;
            
            ToolbarItems.DisposeAll();
            _lastShownItemIndexMutable.Dispose();
            HasNewEventsViewModel.Dispose();
            Items.Dispose();
            LoadingStatusViewModel.Dispose();
            ShowNewEventsCommand.Dispose();
            RetryCommand.Dispose();
            ErrorViewModel.Dispose();

            LoadingMoreViewModel.Dispose();
            LinkedAccountsSelectorViewModel.Dispose();

            base.Dispose();
        }
    }
}
