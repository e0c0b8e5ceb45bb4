/*
 * Builds close, confirmed close, double and reverse commands for one open buy position of 10,000,
 * using hand-written fakes for the connection, the symbol status and the trade services. Server
 * raises IsReadyChanged when a test flips readiness. SymbolStatuses invalidates every Source it
 * has handed out whenever the status is set. TradeCommands records each sent command, and a
 * SentCommand only finishes when Complete is called. Commands that share one
 * PositionCommandExecutionContext block one another while any of them is executing, and the tests
 * count CanExecuteChanged to see each switch reach the command.
 */
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Commands.Positions;
using Mobile.ViewModels.Commands.Positions.ClosePosition;
using Mobile.ViewModels.Dialogs.ChangePositionConfirmationDialog;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The close commands of a position row, sharing the row's execution context: they can execute
/// only while the server is ready, the symbol status allows closing and no command of the row is
/// executing.
/// </summary>
public class PositionCommandCanExecuteTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so every test starts with a server that is not ready
    /// and a status that allows closing.
    /// </summary>
    private readonly Server _server = new();
    private readonly SymbolStatuses _statuses = new();
    private readonly TradeCommands _tradeCommands = new();
    private readonly Position _position;

    public PositionCommandCanExecuteTests()
    {
        // Other tests leave a stand-in main-thread dispatcher that runs nothing; the commands here run on the calling thread.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var symbol = TestSymbols.Create(bid: 1.1m, ask: 1.1002m);
        // A buy position with id 7 and 10,000 as its volume, the size the double and reverse test
        // reads back.
        _position = new Position(symbol, 7, TradeSide.Buy, 10_000m, null, Size.FromVolume(10_000m, 100_000m), 0m,
            string.Empty, DateTime.UtcNow, 0m, 1.1m, null, null, 0m, DateTime.UtcNow, string.Empty, string.Empty,
            PositionStatus.Open, 0m, 0m, false, null, new NoExchangers(), false, 0m, Array.Empty<AdditionalChannel>());
    }

    [Fact]
    public void Close_follows_the_connection_and_the_symbol_status()
    {
        using var close = CreateClose(new PositionCommandExecutionContext());
        var changes = 0;
        close.CanExecuteChanged += (_, _) => changes++;

        // The server is not ready yet, so close cannot execute even though the status allows it.
        Assert.False(close.CanExecute());

        // SetReady raises IsReadyChanged, which gives the first CanExecuteChanged.
        _server.SetReady(true);
        Assert.True(close.CanExecute());
        Assert.Equal(1, changes);

        // Setting a status that refuses closing invalidates the command's status source, which
        // gives the second CanExecuteChanged.
        _statuses.Set(new Status(closeAllowed: false, modificationAllowed: true));
        Assert.False(close.CanExecute());
        Assert.Equal(2, changes);
    }

    [Fact]
    public async Task A_command_of_the_row_cannot_execute_while_another_one_executes()
    {
        _server.SetReady(true);
        var rowContext = new PositionCommandExecutionContext();
        using var close = CreateClose(rowContext);
        // The confirmed close shares rowContext with close, which is what lets one block the
        // other.
        using var confirmedClose = new ClosePositionConfirmationCommand(_position, rowContext, "test", VwapCalculationMode.LiveData,
            _tradeCommands, _server, _tradeCommands, _statuses, new Tolerance(), new AlwaysConfirm());
        Assert.True(confirmedClose.CanExecute());

        // Not awaited: the close is sent and then waits for its command's Done, so the test can
        // look at the state meanwhile.
        var closing = close.ExecuteAsync();

        Assert.Single(_tradeCommands.Sent);
        Assert.False(close.CanExecute());
        // The confirmed close is blocked too, since the row context marks a command as executing.
        Assert.False(confirmedClose.CanExecute());

        // Complete sets the state to Done and raises Done, which lets the close finish and frees
        // the row.
        _tradeCommands.Sent[0].Complete();
        await closing;

        Assert.True(close.CanExecute());
        Assert.True(confirmedClose.CanExecute());
    }

    /// <summary>
    /// A row's double and reverse, once confirmed, order at the market for the position: its size
    /// again on its side, or twice its size on the other side.
    /// </summary>
    [Fact]
    public void Double_orders_the_size_again_on_its_side_and_reverse_twice_the_size_on_the_other()
    {
        _server.SetReady(true);
        var ordered = new List<MarketOrderParameterBase>();
        // Both factory entries go through this function, which records the parameters and returns
        // a stub command.
        Func<object[], object> order = args =>
        {
            ordered.Add((MarketOrderParameterBase)args[0]);
            return Stub.Of<IMarketOrderCommand>();
        };
        var trades = Stub.Of<ITradeCommandFactory>(("DoubleMarketOrderCommand", order), ("ReverseMarketOrderCommand", order));
        // The trades stub is wrapped in a real ModifyPositionCommandFactory, so the parameters
        // that factory builds reach the list; the last argument is null.
        var commands = new PositionTradingCommandsFactory(Stub.Of<ITradingCommandService>(), _server, new ModifyPositionCommandFactory(trades), _statuses,
            new Tolerance(), new AlwaysConfirm(), null);

        // AlwaysConfirm answers true at once, so each order is recorded before its task is
        // dropped.
        _ = commands.CreateDoublePositionConfirmationCommand(_position, new PositionCommandExecutionContext(), "test").ExecuteAsync();
        _ = commands.CreateReversePositionConfirmationCommand(_position, new PositionCommandExecutionContext(), "test").ExecuteAsync();

        // Worked: double orders 10,000 on the same side, Buy; reverse orders 2 × 10,000 = 20,000
        // on the other side, Sell.
        Assert.Equal(new[] { (TradeSide.Buy, 10_000m), (TradeSide.Sell, 20_000m) }, ordered.Select(o => (o.TradeSide, o.Size.Volume)));
        Assert.All(ordered, o => Assert.Same(_position.Symbol, o.SymbolModel));
    }

    /// <summary>
    /// _tradeCommands is passed twice, once as the trading command service and once as the
    /// modify-position factory.
    /// </summary>
    private ClosePositionCommand CreateClose(IPositionCommandExecutionContext rowContext) =>
        new(_position, rowContext, "test", VwapCalculationMode.LiveData, _tradeCommands, _server, _tradeCommands, _statuses, new Tolerance());

    /// <summary>
    /// Only IsReadyChanged is ever raised; State maps ready to Authenticated and not ready to
    /// Disconnected.
    /// </summary>
    private sealed class Server : IServerConnectionStatusProvider
    {
        public bool IsReady { get; private set; }
        public event Action IsReadyChanged;
        public event Action Ready;
        public event Action NotReady;
        public IEvent<IIsReadyChangedListener> IsReadyChangedEvent { get; } = new Event<IIsReadyChangedListener>();
        public ServerConnectionState State => IsReady ? ServerConnectionState.Authenticated : ServerConnectionState.Disconnected;
        public event Action<AuthenticatedArgs> Authenticated;
        public event Action<DisconnectReason> Disconnected;
        public event Action AuthenticationTimeoutNeedReconnection;
        public ICIdTraderAccount CurrentTraderAccount => null;
        public ICIdTraderAccount CurrentOrLastTraderAccount => null;
        public event Action CurrentTraderAccountChanged;

        public void SetReady(bool isReady)
        {
            IsReady = isReady;
            IsReadyChanged?.Invoke();
        }
    }

    /// <summary>
    /// closeAllowed drives closing only, while modificationAllowed drives modify and reverse for
    /// both sides; everything else is fixed to allowed or open.
    /// </summary>
    private sealed class Status(bool closeAllowed, bool modificationAllowed) : ISymbolStatus
    {
        public SymbolState SymbolState => SymbolState.TradingEnabledAndMarketOpen;
        public SymbolStatusIcon SymbolStatusIcon => SymbolStatusIcon.Open;
        public bool? IsMarketOpen => true;
        public bool IsPendingOrderCancelAllowed => true;
        public bool IsPendingOrderModificationAllowed => true;
        public bool IsMarketOrderCloseAllowed => closeAllowed;
        public bool IsMarketOrderModificationAllowed(TradeSide tradeSide) => modificationAllowed;
        public bool IsMarketOrderReverseAllowed(TradeSide tradeSide) => modificationAllowed;
        public bool IsMarketOrderCreationAllowed(TradeSide tradeSide) => true;
        public bool IsPendingOrderCreationAllowed(TradeSide tradeSide) => true;
    }

    /// <summary>Symbol status the test switches; every command gets a source that follows it.</summary>
    private sealed class SymbolStatuses : ISymbolStatusValueSourceFactory
    {
        /// <summary>
        /// The default status allows closing, so at the start close depends only on the server.
        /// </summary>
        private ISymbolStatus _status = new Status(closeAllowed: true, modificationAllowed: true);
        private event Action Changed;

        public void Set(ISymbolStatus status)
        {
            _status = status;
            Changed?.Invoke();
        }

        /// <summary>
        /// Both factory methods give back a Source tied to this owner whatever the symbol, so every
        /// command follows Set.
        /// </summary>
        public IValueSourcePerDependency<ISymbolStatus> CreateValueSource(ISymbol symbolModel) => new Source(this);

        public IValueSourcePerDependency<ISymbolStatus> CreateAbsentConstantValueSource() => new Source(this);

        private sealed class Source : ValueSourcePerDependency<ISymbolStatus>
        {
            private readonly SymbolStatuses _owner;

            public Source(SymbolStatuses owner)
            {
                _owner = owner;
                // Invalidate is subscribed so that a Set makes the source recompute its value and
                // notify.
                _owner.Changed += Invalidate;
            }

            protected override ISymbolStatus CalculateValue() => _owner._status;

            public override void Dispose()
            {
                // Unsubscribing before the base dispose keeps a disposed source from being
                // invalidated by a later Set.
                _owner.Changed -= Invalidate;
                base.Dispose();
            }
        }
    }

    /// <summary>Records the trade commands sent; each completes when the test says so.</summary>
    private sealed class TradeCommands : ITradingCommandService, IModifyPositionCommandFactory
    {
        public List<SentCommand> Sent { get; } = new();
        public event Action<ITradeCommand, TradeOperationResult> CommandExecuted;
        public event Action<ITradeCommand> CommandExecuting;

        /// <summary>
        /// Both methods cast to SentCommand, which every method below returns; any other command
        /// type would throw InvalidCastException.
        /// </summary>
        public void ExecuteCommandWithNotification(ITradeCommand tradeCommand) => Sent.Add((SentCommand)tradeCommand);
        public void ExecuteCommandSilently(ITradeCommand tradeCommand) => Sent.Add((SentCommand)tradeCommand);

        public ITradeCommand AddSizeToPositionCommand(IPosition position, string methodName, Size size, VwapCalculationMode vwapCalculationMode, bool? checkTolerance) => new SentCommand(position);
        public ITradeCommand CreatePartialClosePositionCommand(IPosition position, string methodName, Size sizeToClose, bool? checkTolerance, VwapCalculationMode vwapCalculationMode) => new SentCommand(position);
        public ITradeCommand PositionMarketOrderCommand(IPosition position, string methodName, Size desiredSize, TradeSide tradeSide, VwapCalculationMode vwapCalculationMode, bool? checkTolerance) => new SentCommand(position);
        public ITradeCommand DoublePositionCommand(IPosition position, string methodName, VwapCalculationMode vwapCalculationMode, bool? checkTolerance) => new SentCommand(position);
        public ITradeCommand ReversePositionCommand(IPosition position, string methodName, VwapCalculationMode vwapCalculationMode, bool? checkTolerance) => new SentCommand(position);
        public ITradeCommand ClosePositionCommand(IPosition position, string methodName, bool? checkTolerance, VwapCalculationMode vwapCalculationMode) => new SentCommand(position);
    }

    private sealed class SentCommand(IPosition position) : ITradeCommand
    {
        /// <summary>
        /// A command starts as NotExecuted and only Complete moves it to Done.
        /// </summary>
        public TradeCommandState State { get; private set; } = TradeCommandState.NotExecuted;
        public ISymbol Symbol => position.Symbol;
        public string SymbolName => position.SymbolName;
        public event Action<ITradeCommand> Done;
        public event Action<ITradeCommand, OrderErrorEventArgs> Error;
        /// <summary>
        /// Execute does nothing, so a sent command stays pending until the test completes it.
        /// </summary>
        public void Execute() { }
        public ErrorCode? ErrorCode => null;
        public string ServerErrorMessage => null;

        public void Complete()
        {
            State = TradeCommandState.Done;
            Done?.Invoke(this);
        }
    }

    private sealed class AlwaysConfirm : IChangePositionConfirmationDialogService
    {
        /// <summary>
        /// Every confirmation answers yes at once, so the confirmed commands go on without waiting.
        /// </summary>
        public Task<bool> ShowDialogAsync(IPosition position, string title, string messageFormat) => Task.FromResult(true);
    }

    private sealed class Tolerance : IQuickTradeCheckToleranceSettingsService
    {
        /// <summary>
        /// Left null, as nothing in these tests sets it.
        /// </summary>
        public bool? CheckTolerance { get; set; }
    }

    private sealed class NoExchangers : IDepositDeferExchangerWrapperFactory
    {
        /// <summary>
        /// Both methods return null for any asset, so the position is built with no exchangers.
        /// </summary>
        public IDeferExchanger CreateExchangerForFromAsset(IAsset fromAsset) => null;
        public IDeferExchanger CreateExchangerForToAsset(IAsset toAsset) => null;
    }
}
