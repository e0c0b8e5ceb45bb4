/*
 * Serves as the base for the price alerts tab: it creates the list view model through a factory
 * and derives the tab's badge, action button, toolbar items and info message from it. The badge is
 * the list's alert count as text, recomputed on each CountChanged. The info message appears only
 * for a shared-with-me account once loading has finished, and is re-evaluated on culture,
 * shared-state and loading-state changes. The tab owns the list view model and disposes it after
 * detaching its own handlers.
 */
using System;
using System.Collections.Generic;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Localization;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.ParametersFactory;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
    public interface IPriceAlertsTabViewModel : ITabViewModel, IActionButtonOwner, ITitleAndBadgeProvider
    {
        IPriceAlertsListViewModel ListViewModel { get; }
    }

    /// <summary>
    /// Lets a subclass decide which list view model the tab wraps.
    /// </summary>
    public interface IPriceAlertListViewModelFactory
    {
        public IPriceAlertsListViewModel Create();
    }

    public abstract class PriceAlertsTabViewModelBase : TabViewModel, IPriceAlertsTabViewModel, IActionButtonOwner, ITitleAndBadgeProvider, ICurrentCultureChangedListener
    {
        private readonly ICurrentAccountIsSharedWithMeValueSource _currentAccountIsSharedWithMeValueSource;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly ICalculatedField<string> _isSharedWithMeAccountMessageField;
        /// <summary>
        /// Holds the badge text; null while the list has no alerts.
        /// </summary>
        private readonly IThreadSafeField<string> _priceAlertsCount;

        protected PriceAlertsTabViewModelBase(
            IPriceAlertListViewModelFactory priceAlertListViewModelFactory,
            Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory,
            ICurrentCultureService currentCultureService)
        {
            _currentCultureService = currentCultureService;
            // Created first because the badge, action button, toolbar items and info message all
            // read from the list.
            ListViewModel = priceAlertListViewModelFactory.Create();
            ListViewModel.CountChanged += ListOnCountChanged;
            // This tab gets its own value source from the factory, separate from the one the list
            // creates, and disposes it itself.
            _currentAccountIsSharedWithMeValueSource = currentAccountIsSharedWithMeValueSourceFactory();
            _currentAccountIsSharedWithMeValueSource.Invalidated += OnSharedWithMeChanged;
            _isSharedWithMeAccountMessageField = CalculatedFields.CreateCalculatedField(this, nameof(TabInfoMessage),
                GetSharedWithMeMessage);
            // Seeded from the list's count at construction and updated by ListOnCountChanged
            // afterwards.
            _priceAlertsCount = ThreadSafeFields.CreateMutable(this, CalculateBadgeText());

            _currentCultureService.CurrentCultureChangedEvent.AddListener(this, notifyIfCurrent: true);
            ListViewModel.LoadingStatusViewModel.IsLoadingChanged += IsLoadingChanged;
        }

        /// <summary>
        /// Re-evaluates the message so the localized text is read again for the new culture.
        /// </summary>
        public void OnCurrentCultureChanged()
        {
            _isSharedWithMeAccountMessageField.Refresh();
        }

        public override string AnalyticScreenId => "PriceAlerts";
        public string BadgeText
        {
            get => _priceAlertsCount.Get();
            private set => _priceAlertsCount.Set(value, nameof(BadgeText));
        }

        public override string Title => MobileStrings.PriceAlerts;
        public IActionButtonViewModel ActionButtonViewModel => ListViewModel.ActionViewModel;
        public override string TabInfoMessage => _isSharedWithMeAccountMessageField.Value;
        public override IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => ListViewModel.ToolbarItems;
        public IPriceAlertsListViewModel ListViewModel { get; }

        /// <summary>
        /// Returns the count as text, or null for an empty list; for example 3 alerts give "3" and
        /// 0 alerts give null.
        /// </summary>
        private string CalculateBadgeText()
        {
            return ListViewModel.Count != 0 ? ListViewModel.Count.ToString() : null;
        }

        private void ListOnCountChanged()
        {
            BadgeText = CalculateBadgeText();
        }

        private void OnSharedWithMeChanged()
        {
            _isSharedWithMeAccountMessageField.Refresh();
        }
        
        private void IsLoadingChanged()
        {
            _isSharedWithMeAccountMessageField.Refresh();
        }
        
        /// <summary>
        /// Returns the message only when the shared value is exactly true and the list is not
        /// loading; for example shared true while loading gives null, shared true after loading
        /// gives the message, and null or false gives null.
        /// </summary>
        private string GetSharedWithMeMessage()
        {
            if (_currentAccountIsSharedWithMeValueSource.Value is not true 
                || ListViewModel.LoadingStatusViewModel.IsLoading) 
            {
                return null;
            }
            return MobileStrings.YouCantEditPriceAlertsForSharedAccount;
        }

        /// <summary>
        /// Detaches from the culture service, the value source and both list events before
        /// disposing the list, so no handler runs on this tab while its fields are disposed.
        /// </summary>
        public override void Dispose()
        {
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
            _currentAccountIsSharedWithMeValueSource.Invalidated -= OnSharedWithMeChanged;
            _currentAccountIsSharedWithMeValueSource.Dispose();
            _priceAlertsCount.Dispose();
            ListViewModel.CountChanged -= ListOnCountChanged;
            ListViewModel.LoadingStatusViewModel.IsLoadingChanged -= IsLoadingChanged;
            ListViewModel.Dispose();
            base.Dispose();
        }
    }
}
