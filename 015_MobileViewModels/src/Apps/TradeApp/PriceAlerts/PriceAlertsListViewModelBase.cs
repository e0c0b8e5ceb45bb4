/*
 * Serves as the base for a price alert list: the subclass-supplied filter picks alerts from the
 * repository's notifications, each one becomes a row view model, and the rows are sorted by most
 * recent update and exposed as a UI thread collection. Every change to the row collection
 * refreshes the empty and cancel-all flags and the Count, whose field callback raises CountChanged
 * for the owning tab. A shared-with-me value source decides whether the create-alert action button
 * is visible. Commands either remove every alert after confirmation or navigate to the
 * create-alert screen, and Dispose detaches the handlers and disposes what the constructor built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.ParametersFactory;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
    public abstract class PriceAlertsListViewModelBase : ViewModel, IPriceAlertsListViewModel
    {
        private readonly IAnalyticService _analyticService;
        /// <summary>
        /// Backs Count; OnCountChanged is its change callback and raises CountChanged.
        /// </summary>
        private readonly IThreadSafeField<int> _count;
        private readonly ICreateNewAlertViewModelParametersFactory _createNewAlertViewModelParametersFactory;
        private readonly ICurrentAccountIsSharedWithMeValueSource _currentAccountIsSharedWithMeValueSource;
        private readonly IDialogService _dialogService;
        private readonly ICalculatedField<bool> _isCancelAllVisible;
        private readonly ICalculatedField<bool> _isListEmpty;
        private readonly INavigationService _navigationService;
        private readonly IPriceAlertService _priceAlertService;
        /// <summary>
        /// Builds one row view model per alert, used by the view model collection as alerts enter
        /// the filtered set.
        /// </summary>
        private readonly Func<IPriceAlert, IPriceAlertViewModel> _priceAlertViewModelFactory;
        private readonly IViewModelCollection<IPriceAlertViewModel> _priceAlertViewModels;
        private readonly IPriceAlertsTabViewModelToolbarItemsProvider _toolbarItemsProvider;

        /// <summary>
        /// Protected so subclasses can work with the same filtered alerts the rows are built from.
        /// </summary>
        protected readonly IFilteredRepositoryItemsCollection<IPriceAlert> FilteredPriceAlertSubscriptions;
        /// <summary>
        /// Cached copy of the value source's Value, re-read on Invalidated; null is treated like
        /// false by the action button's visibility check.
        /// </summary>
        private bool? _isCurrentAccountIsSharedWithMe;

        protected PriceAlertsListViewModelBase(IRepositoryItemsFilter<IPriceAlert> itemsFilter,
                                               ICreateNewAlertViewModelParametersFactory createNewAlertViewModelParametersFactory,
                                               ICIdPriceAlertsRepository alertsRepository,
                                               IDialogService dialogService,
                                               Func<IPriceAlert, IPriceAlertViewModel> priceAlertViewModelFactory,
                                               Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
                                               IViewModelCollectionFactory viewModelCollectionFactory,
                                               IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
                                               INavigationService navigationService,
                                               IMobileRelayCommandFactory mobileRelayCommandFactory,
                                               IAnalyticService analyticService,
                                               Func<IPriceAlertsTabViewModelToolbarItemsProvider> priceAlertsTabViewModelToolbarItemsProviderFactory,
                                               IPriceAlertService priceAlertService,
                                               Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory)
        {
            _createNewAlertViewModelParametersFactory = createNewAlertViewModelParametersFactory;
            _dialogService = dialogService;
            _priceAlertViewModelFactory = priceAlertViewModelFactory;
            _navigationService = navigationService;
            _analyticService = analyticService;
            _priceAlertService = priceAlertService;
            _currentAccountIsSharedWithMeValueSource = currentAccountIsSharedWithMeValueSourceFactory();

            _isCurrentAccountIsSharedWithMe = _currentAccountIsSharedWithMeValueSource.Value;

            LoadingStatusViewModel = loadingStatusViewModelFactory(alertsRepository);
            // Pipeline: repository notifications, then filtered alerts, then row view models, then
            // a sorted copy wrapped for the UI thread as Items.
            FilteredPriceAlertSubscriptions = filteredRepositoryItemsCollectionFactory.Create(alertsRepository.Notifications, itemsFilter);
            _priceAlertViewModels = viewModelCollectionFactory.Create<IPriceAlert, IPriceAlertViewModel>(FilteredPriceAlertSubscriptions, 
                CreatePriceAlertViewModel);
            // Compares second to first, which sorts descending: if alert A was updated before
            // alert B, B's time compared to A's is positive, so A sorts after B and newer alerts
            // come first.
            var receiveTimeComparer = new ItemsRelayComparer<IPriceAlertViewModel>((firstDeal, secondDeal) =>
                secondDeal.PriceAlert.UtcLastUpdateTime.CompareTo(firstDeal.PriceAlert.UtcLastUpdateTime));
            var sortedAlertsCollection = viewModelCollectionFactory.CreateSorted(_priceAlertViewModels, receiveTimeComparer);
            Items = sortedAlertsCollection.AsUIThreadCollection();
            // Reads the unsorted row collection, which holds the same rows as Items;
            // OnItemsChanged refreshes this flag.
            _isListEmpty = CalculatedFields.CreateCalculatedField(this, "IsListEmpty", () => _priceAlertViewModels.Count == 0);
            _priceAlertViewModels.Changed += OnItemsChanged;
            _currentAccountIsSharedWithMeValueSource.Invalidated += OnSharedWithMeChanged;

            CancelAllCommand = mobileRelayCommandFactory.Create(CancelAll);
            ActionViewModel = new ActionButtonViewModel(
                mobileRelayCommandFactory.Create(SetAlert),
                ActionButtonType.SetPriceAlert, 
                () => MobileStrings.CreatePriceAlert,
                () => _isCurrentAccountIsSharedWithMe is not true);
            // Needs more than one row, so with a single alert only that row's own cancel command
            // removes it.
            _isCancelAllVisible = CalculatedFields.CreateCalculatedField(this, "IsCancelAllVisible", () => _priceAlertViewModels.Count > 1);
            // Seeded with the current row count so Count is correct before the first Changed
            // event.
            _count = ThreadSafeFields.CreateMutable(this, _priceAlertViewModels.Count, OnCountChanged);
            _toolbarItemsProvider = priceAlertsTabViewModelToolbarItemsProviderFactory.Invoke();
        }

        public string AnalyticScreenId => "PriceAlerts";
        public ILoadingStatusViewModel LoadingStatusViewModel { get; }
        public UIThreadCollection<IPriceAlertViewModel> Items { get; }
        public bool IsCancelAllVisible => _isCancelAllVisible.Value;
        public IMobileCommand CancelAllCommand { get; }
        public string Title => MobileStrings.PriceAlerts;
        public IActionButtonViewModel ActionViewModel { get; }
        public IReadOnlyCollection<Base.TabToolbarItems.IToolbarItemViewModel> ToolbarItems =>
            _toolbarItemsProvider.TabToolbarItemViewModelCollection;

        public event Action CountChanged;

        public bool IsListEmpty => _isListEmpty.Value;

        public int Count
        {
            get => _count.Get();
            private set => _count.Set(value, nameof(Count));
        }

        private void OnSharedWithMeChanged()
        {
            _isCurrentAccountIsSharedWithMe = _currentAccountIsSharedWithMeValueSource.Value;
            ActionViewModel.RefreshIsVisible();
        }

        /// <summary>
        /// Async void because it is bound as a relay command; nothing is removed unless the user
        /// confirms.
        /// </summary>
        private async void CancelAll()
        {
            var dialogResult = await _dialogService.ShowConfirmationAsync(MobileStrings.PriceAlerts_CancelAllConfirmationTitle,
                MobileStrings.PriceAlerts_CancelAllConfirmationText,
                MobileStrings.Yes,
                MobileStrings.No);
            // Any result other than success carrying true ends the command without removing
            // anything.
            if (!dialogResult.SucceededWith(true))
            {
                return;
            }

            // Takes a snapshot because removals can change the row collection while it is being
            // walked.
            var alertsViewModels =_priceAlertViewModels.ToArray();

            foreach (var priceAlertViewModel in alertsViewModels)
            {
                // Removals are started one after another and not awaited, so the analytic event
                // below is tracked without waiting for them to finish.
                _priceAlertService.RemovePriceAlertAsync(priceAlertViewModel.PriceAlert, PublicCancellationToken.None);
            }
            _analyticService.Track(new PriceAlertClosedAnalyticEvent("all"));
        }

        /// <summary>
        /// Runs on each change to the row collection and keeps both flags and Count in step with
        /// the row count.
        /// </summary>
        private void OnItemsChanged()
        {
            _isCancelAllVisible.Refresh();
            _isListEmpty.Refresh();
            Count = _priceAlertViewModels.Count;
        }

        private void OnCountChanged()
        {
            CountChanged.Raise();
        }

        private IPriceAlertViewModel CreatePriceAlertViewModel(IPriceAlert priceAlert)
        {
            return _priceAlertViewModelFactory(priceAlert);
        }

        private void SetAlert()
        {
            var navigationParameters = _createNewAlertViewModelParametersFactory.Create();
            _navigationService.Push(typeof(CreateNewAlertViewModel), navigationParameters);
        }

        /// <summary>
        /// Event handlers are detached first so no callback reaches fields that are being disposed;
        /// Items and the filtered collection are disposed here as well.
        /// </summary>
        public override void Dispose()
        {
            _priceAlertViewModels.Changed -= OnItemsChanged;
            _currentAccountIsSharedWithMeValueSource.Invalidated -= OnSharedWithMeChanged;
            _currentAccountIsSharedWithMeValueSource.Dispose();
            _count.Dispose();
            CancelAllCommand.Dispose();
            ActionViewModel.Dispose();
            Items.Dispose();
            LoadingStatusViewModel.Dispose();
            FilteredPriceAlertSubscriptions.Dispose();
            _toolbarItemsProvider.Dispose();
            base.Dispose();
        }
    }
}
