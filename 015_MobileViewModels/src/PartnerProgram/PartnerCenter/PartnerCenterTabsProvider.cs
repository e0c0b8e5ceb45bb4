/*
 * Builds the four partner-center tab view models once, at construction, from injected factories.
 * It exposes them in a fixed order through Tabs and registers them with the active-tab registry.
 * Dispose hands the same instances back to that registry to unregister and dispose them, so the
 * tabs live exactly as long as this provider, and Tabs never changes after construction.
 */
using Core.Container;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.PartnerProgram.PartnerCenter.History;
using Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab;
using Mobile.ViewModels.PartnerProgram.PartnerCenter.Referrals;
using Mobile.ViewModels.PartnerProgram.PartnerCenter.Transactions;
using Mobile.ViewModels.Services.Navigation.Registry;
using System;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter
{
    [Export(Kind = InstanceKind.SingleInstancePerOwnerContainer, ExportAs = [typeof(IPartnerCenterTabsProvider)])]
    public class PartnerCenterTabsProvider : IPartnerCenterTabsProvider
    {
        private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;

        public PartnerCenterTabsProvider(
            IActiveTabViewModelRegistry activeTabViewModelRegistry,
            Func<IReferTabViewModel> referTabViewModelFactory,
            Func<IReferralCollectionViewModel> referralCollectionViewModelFactory,
            Func<IPartnerHistoryTabViewModel> partnerHistoryViewModelFactory,
            Func<IPartnerTransactionCollectionViewModel> transactionCollectionViewModelFactory
            )
        {
            _activeTabViewModelRegistry = activeTabViewModelRegistry;
            // The factories run in the order refer, referrals, transactions, history, but the
            // array below puts history before transactions, and that array order is what Tabs
            // exposes.
            var referTabViewModel = referTabViewModelFactory.Invoke();
            var referralCollection = referralCollectionViewModelFactory.Invoke();
            var transactionCollectionViewModel = transactionCollectionViewModelFactory.Invoke();
            var historyTabViewModel = partnerHistoryViewModelFactory.Invoke();
            Tabs =
            [
                referTabViewModel,
                referralCollection,
                historyTabViewModel,
                transactionCollectionViewModel,
            ];
            // The same array instance is registered here and passed to UnregisterAndDisposeAll in
            // Dispose, so every registered tab is released.
            _activeTabViewModelRegistry.RegisterAll(Tabs);
        }

        public ITabViewModel[] Tabs { get; }

        public void Dispose()
        {
            // The registry disposes the tabs, and the provider does not dispose them a second
            // time.
            _activeTabViewModelRegistry.UnregisterAndDisposeAll(Tabs);
        }
    }
}
