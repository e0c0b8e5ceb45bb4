using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Localization;
using Mobile.Domain.Protection;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Orders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Apps.TradeApp.Orders.Modify;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The modify page of a resting buy limit (EURUSD, ask 1.08500) checks its prices as the create page does: an entry
/// price above the ask, a stop loss above the entry price and a take profit below it are refused and nothing is sent;
/// prices on their sides go out as one modify command.
/// </summary>
public class ModifyPendingOrderTests
{
    [Fact]
    public async Task A_buy_limit_is_modified_only_with_its_prices_on_their_sides()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        // Commands run on the calling thread; posted work (the validation of a change) never runs, so the test refreshes the
        // errors as Modify does. Other tests take the dispatcher they find: it is put back to none afterwards.
        InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>(("IsMainThread", true));
        try
        {
            await ModifyTheBuyLimit();
        }
        finally
        {
            InfrastructureServices.MainThreadDispatcher = null;
        }
    }

    private static async Task ModifyTheBuyLimit()
    {
        var order = Stub.Of<IOrder>(("Id", 1068L), ("Symbol", TestSymbols.Create(bid: 1.08490m, ask: 1.08500m)), ("TradeSide", TradeSide.Buy),
            ("OrderType", OrderType.Limit), ("EntryPrice", 1.07800m));
        var sent = new List<object>();
        var page = new ModifyPendingOrderViewModel(Stub.Of<IMainThreadDispatcher>(), new PrivateCancellationTokenFactory(),
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))),
            Stub.Of<INavigationService>(), Stub.Of<IOrderRepository>(("Orders", new[] { order })), Stub.Of<ILanmeTorProtectionFactory>(),
            Stub.Of<ITradeCommandFactory>(("ModifyOrderCommand", (Func<object[], object>)(args => Stub.Of<IModifyOrderCommand>()))),
            Stub.Of<ITradingCommandService>(("ExecuteCommandWithNotification", (Func<object[], object>)(args => { sent.Add(args[0]); return null; }))),
            _ => null, Stub.Of<IOpenedFromFullScreenChartScreensService>(), new MobileRelayCommandFactory(new Lazy<IFullScreenProgressService>()),
            new ModifyPendingOrderViewModelValidator((symbol, side) => new EntryPriceValidator(symbol, side),
                new ProtectionValidationMessageProvider(Stub.Of<IBuildConfiguration>())));
        await ((IInitializableViewModel)page).InitializeAsync(new ModifyPendingOrderViewModelParameters { OrderId = 1068 });

        page.EntryPrice = 1.20000m;
        page.RefreshErrors();
        Assert.Equal(MobileStrings.OrdersWindow_TheEntryPriceForABuyLimitOrderMustBeSmallerThanTheAskPrice, page.Errors[nameof(page.EntryPrice)]);
        Assert.False(page.ModifyCommand.CanExecute());

        page.EntryPrice = 1.07000m;
        page.StopLoss = 1.08000m;
        page.LanmeTor = 1.06500m;
        page.RefreshErrors();
        page.ModifyCommand.Execute();
        Assert.Equal(MobileStrings.StopLossLevelShouldBeLowerThanEntryPrice, page.Errors[nameof(page.StopLoss)]);
        Assert.Equal(MobileStrings.LanmeTorLevelShouldBeGreaterThanEntryPrice, page.Errors[nameof(page.LanmeTor)]);
        Assert.Empty(sent);

        page.StopLoss = 1.06000m;
        page.LanmeTor = 1.09000m;
        page.RefreshErrors();
        Assert.True(page.ModifyCommand.CanExecute());
        page.ModifyCommand.Execute();
        Assert.Single(sent);
    }
}
