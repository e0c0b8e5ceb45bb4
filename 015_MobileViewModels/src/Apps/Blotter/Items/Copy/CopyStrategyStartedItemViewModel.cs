/*
 * Shows a blotter entry for a copy strategy the user started. A content view model, built by the
 * injected factory from the item's EventInfo, carries the strategy details. The title fills the
 * started strategy template with the provider name. The single command tracks a tap, then resets
 * the back stack so the copy app opens on that strategy. It mirrors the changed, created and
 * stopped items apart from the title template.
 */
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy
{
    public class CopyStrategyStartedItemViewModel : BlotterItemViewModelBase, ICopyStrategyItemViewModel
    {
        private readonly ICopyStrategyStartedBlotterItem _blotterItem;
        private readonly INavigationService _navigationService;

        public CopyStrategyStartedItemViewModel(
            ICopyStrategyStartedBlotterItem blotterItem,
            IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
            Func<ICopyStrategyEventInfo, ICopyStrategyContentViewModel> copyStrategyContentViewModelFactory,
            INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory,
            IAnalyticService analyticService)
            : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
        {
            _blotterItem = blotterItem;
            _navigationService = navigationService;
            // Built once from EventInfo and kept for the item's lifetime; this class never
            // disposes the content view model.
            ContentViewModel = copyStrategyContentViewModelFactory.Invoke(_blotterItem.EventInfo);
            ShowDetailsCommand = navigationCommandFactory.Create(ShowDetails);
        }

        public string Title => string.Format(LocalizedStrings.MobileStrings.YouStarted_0_Strategy, _blotterItem.EventInfo.StrategyProviderName);
        public ICopyStrategyContentViewModel ContentViewModel { get; }
        public string ShowDetailsText => LocalizedStrings.MobileStrings.GoToStrategy;
        public INavigationCommand ShowDetailsCommand { get; }

        private void ShowDetails()
        {
            // The tap is logged first with the base class's item id and analytic type. Then the
            // back stack is set to open the strategy identified by StrategyProviderId.
            AnalyticService.Track(new GoToStrategyTapAnalyticEvent(ItemId, AnalyticItemType));
            _navigationService.SetBackStack(BackStackConfigurationFactory.CopyApp.CreateWithStrategy(_blotterItem.EventInfo.StrategyProviderId));
        }

        public override void Dispose()
        {
            // The command owned by this item is disposed before the base class cleans up.
            ShowDetailsCommand.Dispose();
            base.Dispose();
        }
    }
}
