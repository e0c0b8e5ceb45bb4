/*
 * Turns one of three copy-following feed items into a card. A switch in the constructor picks the
 * event info, a title template and whether the chart shows, and it rejects any other item type
 * with an ArgumentException. The title is that template formatted with the strategy provider's
 * name, and the content view model is built from the same event info. The details command tracks
 * an analytics event, then sets the back stack to the copy app's follower details for the event's
 * follower.
 */
using System;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy;

/// <summary>
/// Activity-feed card of the user's own copying of a strategy: created (it carries no ROI, so the card shows no chart),
/// started again or stopped. The body comes from the event info, and the details command opens the follower's page in the
/// copy app.
/// </summary>
public sealed class CopyFollowingItemViewModel : BlotterItemViewModelBase, ICopyFollowingViewModel
{
    public CopyFollowingItemViewModel(
        IBlotterItem blotterItem,
        IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
        Func<ICopyInvestmentEventInfo, ICopyFollowingContentViewModel> copyFollowingContentViewModelFactory,
        INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory,
        IAnalyticService analyticService)
        : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
    {
        // Created and started items share the started-copying template and differ only in the
        // chart flag. For example, a started item gets that text and a visible chart, while a
        // stopped item gets the stopped template and also a visible chart.
        var (eventInfo, title, isChartVisible) = blotterItem switch
        {
            ICopyFollowingCreatedBlotterItem item => (item.EventInfo, MobileStrings.Copy_YouHaveSuccessfullyStartedCopying_0_Strategy, false),
            ICopyFollowingStartedBlotterItem item => (item.EventInfo, MobileStrings.Copy_YouHaveSuccessfullyStartedCopying_0_Strategy, true),
            ICopyFollowingStoppedBlotterItem item => (item.EventInfo, MobileStrings.Copy_CopyingStopped_0_Template, true),
            _ => throw new ArgumentException($"Not a copy following item: {blotterItem.ItemType}", nameof(blotterItem)),
        };
        // The template's single argument is StrategyProviderName.
        Title = string.Format(title, eventInfo.StrategyProviderName);
        IsChartVisible = isChartVisible;
        ContentViewModel = copyFollowingContentViewModelFactory.Invoke(eventInfo);
        ShowDetailsCommand = navigationCommandFactory.Create(() =>
        {
            AnalyticService.Track(new GoToInvestmentTapAnalyticEvent(ItemId, AnalyticItemType));
            // The lambda captures the event info chosen by the switch, so the follower id stays
            // fixed for the card's whole life.
            navigationService.SetBackStack(BackStackConfigurationFactory.CopyApp.CreateWithFollowerDetails(eventInfo.FollowerId));
        });
    }

    public string Title { get; }
    public ICopyFollowingContentViewModel ContentViewModel { get; }
    public bool IsChartVisible { get; }
    public string ShowDetailsText => MobileStrings.GoToInvestment;
    public INavigationCommand ShowDetailsCommand { get; }

    public override void Dispose()
    {
        ShowDetailsCommand.Dispose();
        base.Dispose();
    }
}
