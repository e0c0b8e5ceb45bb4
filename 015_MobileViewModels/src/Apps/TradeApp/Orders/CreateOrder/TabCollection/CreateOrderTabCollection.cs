using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market.Elronex;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.TabCollection;

[Export(InstanceKind.Singleton, As = typeof(ICreateOrderTabCollection))]
public sealed class CreateOrderTabCollection : ICreateOrderTabCollection
{
    private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;

    public CreateOrderTabCollection(
        CreateOrderContext createOrderContext,
        IActiveTabViewModelRegistry activeTabViewModelRegistry,
        ICreateOrderTabFactory createOrderTabFactory,
        IBuildConfiguration buildConfiguration)
    {
        _activeTabViewModelRegistry = activeTabViewModelRegistry;

        // All four tabs get the same context instance. On a Elronex broker build, the deal ticket
        // takes the first slot in place of the market tab, so the array always holds four tabs.
        AvailableTabs =
        [
            buildConfiguration.IsElronexBroker ? createOrderTabFactory.CreateElronexDealTicketTab(createOrderContext): createOrderTabFactory.CreateMarketTab(createOrderContext),
            createOrderTabFactory.CreateLimitTab(createOrderContext),
            createOrderTabFactory.CreateStopTab(createOrderContext),
            createOrderTabFactory.CreateStopLimitTab(createOrderContext)
        ];

        // Registration here pairs with UnregisterAndDisposeAll in Dispose. The collection owns the
        // tabs' lifetime, and nothing else should dispose them.
        _activeTabViewModelRegistry.RegisterAll(AvailableTabs);
    }

    public ITabViewModel[] AvailableTabs { get; }

    public void Dispose()
    {
        _activeTabViewModelRegistry.UnregisterAndDisposeAll(AvailableTabs);
    }
}
