/*
 * One test drives the Modify tab of a sell position through four states by changing its size and
 * side contexts. At each state it checks the sticky button's state and title, and the parameter
 * that each executed command is built from. Commands come from a real ModifyPositionCommandFactory
 * over a trade command factory that records every parameter. Sends and screen closes are counted.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Apps.TradeApp.Positions;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Orders.Modify.Position;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The Modify tab of a sell position of 2,000 (EURUSD-like symbol): the size and side it is given pick the modify
/// action, whose command the tab sends through the first commit's action service and command factory.
/// </summary>
public class ModifyPositionTabTests
{
    [Fact]
    public void The_modify_tab_sends_the_action_that_its_size_and_side_pick()
    {
        // Other tests leave a stand-in main-thread dispatcher that runs nothing; the commands here run on the calling thread.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var symbol = TestSymbols.Create(bid: 1.10000m, ask: 1.10020m);
        Size Volume(decimal volume) => Size.FromVolume(volume, symbol.LotSize);
        var position = Stub.Of<IPosition>(("Symbol", symbol), ("TradeSide", TradeSide.Sell), ("Size", Volume(2_000m)), ("Id", 7L));
        var built = new List<object>();
        // Build records the first argument, the command parameter, in built and answers with a
        // command of the requested type, so built[^1] is always the latest parameter.
        Func<object[], object> Build<TCommand>() where TCommand : class => args => { built.Add(args[0]); return Stub.Of<TCommand>(); };
        var commandFactory = new ModifyPositionCommandFactory(Stub.Of<ITradeCommandFactory>(
            ("PartialClosePositionCommand", Build<IClosePositionCommand>()), ("CreateMarketOrderCommand", Build<IMarketOrderCommand>())));
        // sent counts calls to the command service; closed counts calls to the close-screen
        // service.
        var sent = 0;
        var size = new SizeContext(Volume(2_000m), DefaultOrderSizeGroup.None);
        var side = new Context<TradeSide>(TradeSide.Sell);
        var closed = 0;
        // The state provider formats a size as its whole volume with no decimals and a side by its
        // enum name. This is why the titles read "1000" and "Buy".
        using var tab = new ModifyPositionModifyTabViewModel(Stub.Of<ICloseScreenService>(("Close", (Func<object[], object>)(_ => closed++))),
            new PositionContext(position), size, side, new SymbolContext(symbol), Stub.Of<IPositionContextViewModel>(),
            (_, _) => Stub.Of<ISizeViewModelWithDescription>(),
            new ModifyPositionActionService([new NoneModifyAction(), new CloseModifyAction(commandFactory), new PartialCloseModifyAction(commandFactory),
                new IncreaseSizeModifyAction(commandFactory), new ReverseDirectionModifyAction(commandFactory)]),
            new ModifyPositionStateProvider(Stub.Of<ISizeFormatter>(("Format", (Func<object[], object>)(a => $"{((Size)a[0]).Volume:0}"))),
                Stub.Of<ITradeSideLocalizationService>(("ToLocalizedString", (Func<object[], object>)(a => a[0].ToString())))),
            Stub.Of<ITradingCommandService>(("ExecuteCommandWithNotification", (Func<object[], object>)(_ => sent++))),
            Stub.Of<IQuickTradeCheckToleranceSettingsService>(), new MobileRelayCommandFactory(null));

        // As the position is, there is nothing to send.
        Assert.Equal((StickyButtonState.Disabled, "No Amendments"), (tab.StickyButtonState, tab.StickyButtonTitle));
        Assert.False(tab.ModifyCommand.CanExecute());

        // Halved: 1,000 of the 2,000 closed.
        size.Value = Volume(1_000m);
        // 1,000 on the same side is below the 2,000 held, so the partial-close action is picked
        // and the button takes the sell state.
        Assert.Equal((StickyButtonState.EnabledSell, "Close 1000 of 2000"), (tab.StickyButtonState, tab.StickyButtonTitle));
        tab.ModifyCommand.Execute();
        // The size to close is the 2,000 held minus the 1,000 wanted, which is 1,000.
        Assert.Equal(1_000m, Assert.IsType<PartialClosePositionParameter>(built[^1]).SizeToClose.Volume);

        // Doubled: 2,000 more sold onto the position.
        size.Value = Volume(4_000m);
        // 4,000 on the same side is above the 2,000 held, so the increase action adds the 2,000
        // difference as a sell.
        Assert.Equal("Add 2000 to Position", tab.StickyButtonTitle);
        tab.ModifyCommand.Execute();
        var added = Assert.IsType<PositionMarketOrderParameter>(built[^1]);
        Assert.Equal((TradeSide.Sell, 2_000m), (added.TradeSide, added.Size.Volume));

        // Reversed to a buy of 2,000: one buy of the 2,000 held and the 2,000 wanted.
        size.Value = Volume(2_000m);
        side.Value = TradeSide.Buy;
        Assert.Equal((StickyButtonState.EnabledBuy, "Change Direction to Buy 2000"), (tab.StickyButtonState, tab.StickyButtonTitle));
        tab.ModifyCommand.Execute();
        var reversed = Assert.IsType<PositionMarketOrderParameter>(built[^1]);
        // Reversal keeps the position on the parameter and buys the 2,000 held plus the 2,000
        // wanted, 4,000 in one order.
        Assert.Equal((TradeSide.Buy, 4_000m, position), (reversed.TradeSide, reversed.Size.Volume, reversed.Position));
        // Each of the three executions sent one command and closed the screen once.
        Assert.Equal((3, 3), (sent, closed));
    }
}
