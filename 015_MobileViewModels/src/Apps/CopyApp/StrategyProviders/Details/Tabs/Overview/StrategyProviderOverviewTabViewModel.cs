using System;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

/// <summary>
/// The strategy's details card and the action that starts copying it; both are made for the provider of the context and
/// disposed with the tab.
/// </summary>
[Export(InstanceKind.Transient, typeof(IStrategyProviderOverviewTabViewModel))]
public sealed class StrategyProviderOverviewTabViewModel : TabViewModel, IStrategyProviderOverviewTabViewModel
{
    public StrategyProviderOverviewTabViewModel(IStrategyProviderContext strategyProviderContext,
        Func<IStrategyProviderContext, IStrategyProviderDetailsCardViewModel> detailsCardFactory,
        Func<IStrategyProvider, IStartCopyingMenuItemViewModel> startCopyingFactory)
    {
        DetailsCard = detailsCardFactory(strategyProviderContext);
        StartCopying = startCopyingFactory(strategyProviderContext.StrategyProvider);
    }

    public IStrategyProviderDetailsCardViewModel DetailsCard { get; }

    public IStartCopyingMenuItemViewModel StartCopying { get; }

    public override string Title => MobileStrings.Overview;

    public override string AnalyticScreenId => "StrategyProviderOverview";

    public override void Dispose()
    {
        DetailsCard.Dispose();
        StartCopying.Dispose();
        base.Dispose();
    }
}
