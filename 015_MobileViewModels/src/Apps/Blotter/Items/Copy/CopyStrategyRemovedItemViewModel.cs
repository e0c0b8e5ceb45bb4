/*
 * Shows a blotter entry for a copy strategy the user deleted, with details drawn from a content
 * view model the injected factory builds from EventInfo. It differs from the other strategy items
 * in its details action. That action opens the copy app at its root rather than at the strategy,
 * and it tracks no analytic event. Its button text reads as going to copy instead of going to the
 * strategy.
 */
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Apps.CopyApp;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy
{
    public class CopyStrategyRemovedItemViewModel : BlotterItemViewModelBase, ICopyStrategyItemViewModel
    {
        private readonly ICopyStrategyRemovedBlotterItem _blotterItem;
        private readonly INavigationService _navigationService;

        public CopyStrategyRemovedItemViewModel(
            ICopyStrategyRemovedBlotterItem blotterItem,
            IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
            Func<ICopyStrategyEventInfo, ICopyStrategyContentViewModel> copyStrategyContentViewModelFactory,
            INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory,
            IAnalyticService analyticService)
            : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
        {
            _blotterItem = blotterItem;
            _navigationService = navigationService;
            // The content view model is created once here and is not disposed by this class.
            ContentViewModel = copyStrategyContentViewModelFactory.Invoke(blotterItem.EventInfo);
            ShowDetailsCommand = navigationCommandFactory.Create(ShowDetails);
        }

        public string Title => string.Format(LocalizedStrings.MobileStrings.YouDeleted_0_Strategy, _blotterItem.EventInfo.StrategyProviderName);
        public ICopyStrategyContentViewModel ContentViewModel { get; }
        public string ShowDetailsText => LocalizedStrings.MobileStrings.GoToCopy;
        public INavigationCommand ShowDetailsCommand { get; }

        private void ShowDetails()
        {
            // The back stack is replaced with the copy app's default configuration, so no strategy
            // id is needed. No tap is tracked before the change.
            _navigationService.SetBackStack(BackStackConfigurationFactory.Create<CopyAppViewModel>());
        }

        public override void Dispose()
        {
            // The command is disposed before the base class releases its resources.
            ShowDetailsCommand.Dispose();
            base.Dispose();
        }
    }
}
