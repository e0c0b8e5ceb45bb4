/*
 * The bonuses tab combines a loading-status view model bound to the bonus transaction repository,
 * the bonuses summary page, toolbar items from a provider, and a sorted list of per-transaction
 * view models. The list is built from the repository items, sorted by date, and exposed as a
 * UI-thread collection. The tab creates each of these parts itself, and Dispose disposes all of
 * them before the base.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    [Export(InstanceKind.Instance, typeof(IMainBonusesTabViewModel), typeof(BonusesTabViewModel))]
    public sealed class BonusesTabViewModel : TabViewModel, IMainBonusesTabViewModel
    {
        private readonly IBonusesTabViewModelToolbarItemsProvider _tabToolbarItemsProvider;

        public BonusesTabViewModel(
            IBonusTransactionRepository bonusTransactionRepository,
            Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
            IBonusViewModelFactory bonusViewModelFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            Func<IBonusesPageViewModel> bonusesPageViewModelFactory,
            Func<IBonusesTabViewModelToolbarItemsProvider> bonusesTabViewModelToolbarItemsProvider
        )
        {
            // The repository is passed in as the loading status source, so loading indicators
            // follow that repository.
            LoadingStatusViewModel = loadingStatusViewModelFactory(bonusTransactionRepository);
            BonusesPageViewModel = bonusesPageViewModelFactory();

            _tabToolbarItemsProvider = bonusesTabViewModelToolbarItemsProvider();

            // The factory lambda creates one IBonusViewModel for each transaction, and the sort
            // uses CompareDate.
            var sortedViewModelCollection =
                viewModelCollectionFactory.CreateSorted<IBonusTransaction, IBonusViewModel>(
                    bonusTransactionRepository.Items,
                    bonusTransaction => bonusViewModelFactory.Create(bonusTransaction),
                    new ItemsRelayComparer<IBonusViewModel>(CompareDate)
                );

            Items = sortedViewModelCollection.AsUIThreadCollection();
        }

        public IBonusesPageViewModel BonusesPageViewModel { get; }

        public override string Title => MobileStrings.Bonuses;

        public override string AnalyticScreenId => "Bonuses";

        public ILoadingStatusViewModel LoadingStatusViewModel { get; }

        public UIThreadCollection<IBonusViewModel> Items { get; }

        public override IReadOnlyCollection<Base.TabToolbarItems.IToolbarItemViewModel>
            TabToolbarItemViewModelCollection => _tabToolbarItemsProvider.TabToolbarItemViewModelCollection;

        /// <summary>
        /// Two undated items compare equal. An undated item sorts before a dated one (undated vs
        /// dated gives -1, dated vs undated gives 1). Two dated items compare by date, so the
        /// earlier date comes first.
        /// </summary>
        private int CompareDate(IBonusViewModel first, IBonusViewModel second)
        {
            var firstDate = first.Date.Value;
            var secondDate = second.Date.Value;

            if (!firstDate.HasValue && !secondDate.HasValue)
            {
                return 0;
            }

            if (firstDate.HasValue && !secondDate.HasValue)
            {
                return 1;
            }

            if (!firstDate.HasValue)
            {
                return -1;
            }

            return firstDate.Value.CompareTo(secondDate.Value);
        }

        public override void Dispose()
        {
            LoadingStatusViewModel.Dispose();
            Items.Dispose();
            BonusesPageViewModel.Dispose();
            _tabToolbarItemsProvider.Dispose();
            base.Dispose();
        }
    }
}
