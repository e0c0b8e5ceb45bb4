/*
 * Overview tab of a strategy provider page. The constructor builds every part from factories: the
 * details card, the followers card and the Share toolbar item from the shared context. The start
 * copying action is built from the provider that the context holds at that moment. The tab owns
 * all four parts and disposes each in Dispose before the base.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

/// <summary>
/// The strategy's details and followers cards and the action that starts copying it, with Share in the toolbar; all are made
/// for the provider of the context and disposed with the tab.
/// </summary>
[Export(InstanceKind.Transient, typeof(IStrategyProviderOverviewTabViewModel))]
public sealed class StrategyProviderOverviewTabViewModel : TabViewModel, IStrategyProviderOverviewTabViewModel
{
    public StrategyProviderOverviewTabViewModel(IStrategyProviderContext strategyProviderContext,
        Func<IStrategyProviderContext, IStrategyProviderDetailsCardViewModel> detailsCardFactory,
        Func<IStrategyProvider, IStartCopyingMenuItemViewModel> startCopyingFactory,
        Func<IStrategyProviderContext, IStrategyProviderFollowersCardViewModel> followersCardFactory,
        Func<IStrategyProviderContext, IStrategyProvidersShareToolbarItemViewModel> shareToolbarItemFactory)
    {
        DetailsCard = detailsCardFactory(strategyProviderContext);
        FollowersCard = followersCardFactory(strategyProviderContext);
        // Unlike the other parts, this receives the provider itself, the one the context holds at
        // construction, not the context.
        StartCopying = startCopyingFactory(strategyProviderContext.StrategyProvider);
        // A one-element collection expression: Share is the tab's only toolbar item.
        TabToolbarItemViewModelCollection = [shareToolbarItemFactory(strategyProviderContext)];
    }

    public IStrategyProviderDetailsCardViewModel DetailsCard { get; }

    public IStrategyProviderFollowersCardViewModel FollowersCard { get; }

    public override IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }

    public IStartCopyingMenuItemViewModel StartCopying { get; }

    public override string Title => MobileStrings.Overview;

    public override string AnalyticScreenId => "StrategyProviderOverview";

    public override void Dispose()
    {
        DetailsCard.Dispose();
        FollowersCard.Dispose();
        StartCopying.Dispose();
        // The toolbar collection is iterated too, since its item was created here as well.
        foreach (var item in TabToolbarItemViewModelCollection) item.Dispose();
        base.Dispose();
    }
}
