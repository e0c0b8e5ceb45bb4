using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Deals;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.DealDetails;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A copied deal's details page, made by the program's container as a History row's command pushes it: its cards show the
/// closing deal (the symbol and both directions, the volume in lots, the entry and closing prices, the results in the
/// provider's currency; no conversion fee, as a copied deal carries only the conversion rate).
/// </summary>
public class CopyDealDetailsTests
{
    [Fact]
    public async Task The_page_shows_the_cards_of_the_copied_deal()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>();
        var container = new ExportContainer([typeof(CopyDealDetailsPageViewModel).Assembly, typeof(CopyDeal).Assembly]);
        container.RegisterInstance<IPrivateCancellationTokenFactory>(new PrivateCancellationTokenFactory());
        container.RegisterInstance(Stub.Of<INavigationService>());
        container.RegisterInstance(Stub.Of<IMainThreadDispatcher>());
        container.RegisterInstance(Stub.Of<IDealDetailsFieldsVisibilityProvider>());
        container.RegisterInstance(Stub.Of<IUserTimeOffsetService>());
        container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>())));
        var symbol = new CIdSymbolInfo("AUDUSD", "Australian Dollar vs US Dollar", new DigitsInfo(5, 4), "AUD", AssetType.Currency, true);
        var close = new CopyClosePositionDetail(0m, 500m, 500m, 20_000_000m, 0.652m, 0m, 0m, 0m, 1m, new DateTime(2026, 12, 14, 7, 0, 0));
        var deal = new CopyDeal(1080, 1076, DealStatus.Filled, symbol, TradeSide.Sell, 200_000m, 100_000m, 0.65m, 130_000m, 0.6545m, "", close,
            new DateTime(2026, 12, 14, 11, 0, 0), null, new DateTime(2026, 12, 14, 11, 0, 0));
        var page = container.Resolve<CopyDealDetailsPageViewModel>();

        await ((IInitializableViewModel)page).InitializeAsync(new CopyDealDetailsPageViewModelParameter { CopyDeal = deal, ProviderCurrencyInfo = new AssetInfo(1, "USD", 2) });

        Assert.False(page.IsLoading);
        Assert.Equal("AUDUSD|Buy|Sell", $"{page.SymbolCardViewModel.SymbolName}|{page.SymbolCardViewModel.OpeningDirection}|{page.SymbolCardViewModel.ClosingDirection}");
        Assert.StartsWith("2", page.VolumeCardViewModel.FilledSizeValue);
        Assert.Equal("0.65200|0.65450", $"{page.PriceCardViewModel.EntryPrice}|{page.PriceCardViewModel.ClosingPrice}");
        Assert.Contains("500.00", page.ResultsAndFeeCardViewModel.NetRealizedPnL);
        Assert.Equal("–", page.ResultsAndFeeCardViewModel.RealizedCurrencyConversionFee);
        Assert.Contains("1080", page.InfoCardViewModel.DealID);
    }

    /// <summary>
    /// A second strategy's History tab, opened after the first one's page was closed (which disposes its tab's toolbar items),
    /// gets a filter button of its own that still marks a changed saved filter.
    /// </summary>
    [Fact]
    public void The_second_strategy_history_filter_button_follows_the_saved_filter()
    {
        var isDefault = true;
        var listeners = new List<Action>();
        var storage = Stub.Of<IStrategyDetailsFilterSettingStorage>(("IsDefault", (Func<object[], object>)(_ => isDefault)),
            ("add_SortingChanged", (Func<object[], object>)(a => { listeners.Add((Action)a[0]); return null; })),
            ("remove_SortingChanged", (Func<object[], object>)(a => listeners.Remove((Action)a[0]))));
        var container = new ExportContainer([typeof(CopyDealDetailsPageViewModel).Assembly, typeof(CopyDeal).Assembly]);
        container.RegisterInstance(storage);
        container.RegisterInstance(Stub.Of<INavigationService>());
        container.RegisterInstance(Stub.Of<INavigationCommandFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<INavigationCommand>()))));
        var toolbarItems = container.Resolve<Func<IStrategyDetailsHistoryTabViewModelToolbarItemsProvider>>();

        toolbarItems().Dispose();
        var filter = toolbarItems().TabToolbarItemViewModelCollection.Single();
        Assert.Equal(TabToolbarItemKind.Filter, filter.Kind);
        isDefault = false;
        listeners.ToList().ForEach(l => l());

        Assert.Equal(TabToolbarItemKind.FilterActive, filter.Kind);
    }
}
